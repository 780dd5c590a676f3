/*
 * Scene component holding UI references for cLoadingView, which also runs its loading bar
 * coroutine on it.
 */
using UnityEngine;
using UnityEngine.UI;

public class rLoading : MonoBehaviour 
{
	public Image loadingSprite;
	public Text loadingText;
	public Text loadingTipsText;
	public GameObject loadingBar;

	public Image logo;

	public Image Bg;
	public Image ExtendedSplash;
	public Image velvomexLogo;
}
