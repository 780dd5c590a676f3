/*
 * Inspector links for background images, room background sprites and two cached prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

public class rBackground : MonoBehaviour
{
    public Image newBackground;
    public Image background;
    public Sprite[] roomBackgroundsSprite;
    public GameObject marketCachedPrefab;
    public GameObject cardsCachedPrefab;
}
