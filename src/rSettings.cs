using UnityEngine;
using UnityEngine.UI;

/// <summary> This class holds references to the UI objects the settings window. Place an instance on the prefab. </summary>
public class rSettings : MonoBehaviour
{
    /// <summary>
    /// The transform that the open and close animations scale.
    /// </summary>
    public Transform parent;
    /// <summary>
    /// These OFF objects are shown while the matching setting is off.
    /// </summary>
    public GameObject musicOFF;
    public GameObject sfxOFF;
    public GameObject vibrationOFF;
    public GameObject  notificationOFF;
    public Text version;
    /// <summary>
    /// Not filled in by the settings view.
    /// </summary>
    public Text userId;
    public Text musicText;
    public Text vibrationText;
    public Text sfxText;
    public Text notificationText;

}
