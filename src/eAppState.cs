/*
 * Forwards app lifecycle events to the cAppState singleton: Awake destroys every GameObject named
 * with a "(singleton)" prefix, Start reports launch, and pausing reports Paused or Resumed. Escape
 * peeks the view stack outside tutorial mode, and each pause change resets cChest's current time.
 */
using UnityEngine;
using System;
using AppState = Singleton<cAppState>;


public class eAppState : MonoBehaviour {
    /// <summary>
    /// Static, so it is shared across instances; pausing clears it, so unpausing calls Resumed
    /// unless an Awake ran in between.
    /// </summary>
    static bool awakeCalled = false;

    void Awake() {
        this.PreLaunched();
        awakeCalled = true;
    }

    void Start() {
        AppState.Instance.Launched();
    }

    public void PreLaunched() {
        GameObject[] singletons = UnityEngine.Object.FindObjectsOfType<GameObject>();
        for (int i = 0; i < singletons.Length; i++) {
            if (singletons[i].name.StartsWith("(singleton)")) {
                // DestroyImmediate removes them within this frame, before Start touches
                // AppState.Instance.
                DestroyImmediate(singletons[i]);
            }
        }    
    }   
    
    void Update() {
        if (Input.GetKeyDown(KeyCode.Escape) && !Singleton<cTutorial>.Instance.isTutorialMode) {
            Singleton<cViewStack>.Instance.PeekView();
        }
    }
    
    void OnApplicationPause(bool paused) {
        if (paused) {
            awakeCalled = false;
            AppState.Instance.Paused();
        } else {
            if (!awakeCalled) {
                AppState.Instance.Resumed();
            }    
            
        }
        // Runs on both pause and unpause.
        Singleton<cChest>.Instance.InitialiazeCurrentTime ();
    }
    
    void OnDisable() {}
    
    void OnEnable() {}
}
