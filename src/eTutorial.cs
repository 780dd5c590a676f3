/*
 * Relays the tutorial's UI click events to the cTutorial singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class eTutorial : MonoBehaviour
{
    public void WelcomeColliderClicked()
    {
        cTutorial.Instance.WelcomeColliderClicked();
    }

	public void FiendSpeechBubbleClicked()
	{
		cTutorial.Instance.FiendSpeechBubbleClicked();
	}
}
