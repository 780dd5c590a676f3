using UnityEngine;

/// <summary>
/// Vibrates the device when the vibration setting is on.
/// </summary>
public class cVibarator : Singleton<cVibarator>
{
    public void Vibration()
    {
        if (Singleton<cMasterPrefs>.Instance.Vibration)
        {
            Handheld.Vibrate();
        }
    }
}
