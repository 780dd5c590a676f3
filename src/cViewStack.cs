using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places every view under its layer and keeps two stacks: the views in the order they were
/// opened, for the back key, and the game states of the screens, for going back to a screen.
/// </summary>
public class cViewStack : Singleton<cViewStack>
{
    /// <summary>
    /// One opened view and what the back key does while it is the newest.
    /// </summary>
    private class ViewEntry
    {
        public GameObject view;
        public System.Action onBack;
        public bool persistent;
    }

    public Transform lowerLayer;
    public Transform mediumLayer;
    public Transform topLayer;

    private List<ViewEntry> views = new List<ViewEntry>();
    private List<GameState> states = new List<GameState>();

    public void Open()
    {
        lowerLayer = GameObject.Find("LowerLayer").transform;
        mediumLayer = GameObject.Find("MediumLayer").transform;
        topLayer = GameObject.Find("TopLayer").transform;
        views.Clear();
        states.Clear();
    }

    /// <summary>
    /// Builds the prefab of that name under its layer. A full screen also records the game state
    /// it opens in, once: reopening the screen on top leaves the stack as it is. The persistent
    /// views (backgrounds, main hud) record none and stay through CleanStack.
    /// </summary>
    public GameObject CreateView(string name, System.Action onBack, ViewScreenType type, Layer layer, bool persistent = false)
    {
        Transform parent = layer == Layer.Lower ? lowerLayer : (layer == Layer.Medium ? mediumLayer : topLayer);
        GameObject view = (GameObject)Object.Instantiate(Resources.Load<GameObject>(name), parent);
        view.transform.localPosition = Vector3.zero;
        view.transform.localScale = Vector3.one;

        ViewEntry entry = new ViewEntry();
        entry.view = view;
        entry.onBack = onBack;
        entry.persistent = persistent;
        views.Add(entry);

        GameState state = Singleton<cGame>.Instance.gameState;
        if (type == ViewScreenType.FullScreenMenu && !persistent && (states.Count == 0 || states[states.Count - 1] != state))
        {
            states.Add(state);
        }
        return view;
    }

    /// <summary>
    /// Back key: runs the back action of the newest view still alive, and leaves it on the stack,
    /// since the action may keep the view open. Views destroyed without a PopView are dropped
    /// here. A view with no action swallows the key.
    /// </summary>
    public void PeekView()
    {
        for (int i = views.Count - 1; i >= 0; i--)
        {
            if (views[i].view == null)
            {
                views.RemoveAt(i);
                continue;
            }
            if (views[i].onBack != null)
            {
                views[i].onBack();
            }
            return;
        }
    }

    /// <summary>
    /// Takes the view off the stack without destroying it. The view may already be destroyed or
    /// popped.
    /// </summary>
    public void PopView(GameObject view)
    {
        // Destroyed views compare equal to null, so they all go too.
        views.RemoveAll(entry => entry.view == view || entry.view == null);
    }

    public void PushGameState(GameState state)
    {
        states.Add(state);
    }

    public void RemoveLastState()
    {
        if (states.Count > 0)
        {
            states.RemoveAt(states.Count - 1);
        }
    }

    /// <summary>
    /// Drops the states above the given one and opens that screen again.
    /// </summary>
    public void PopTillState(GameState state)
    {
        while (states.Count > 0 && states[states.Count - 1] != state)
        {
            states.RemoveAt(states.Count - 1);
        }
        Singleton<cGame>.Instance.LoadRespectiveGameobject(state);
    }

    /// <summary>
    /// Drops the current screen's state and opens the screen under it, if any.
    /// </summary>
    public void OpenPreviousScreen()
    {
        RemoveLastState();
        if (states.Count > 0)
        {
            Singleton<cGame>.Instance.LoadRespectiveGameobject(states[states.Count - 1]);
        }
    }

    /// <summary>
    /// Forgets every view except the persistent ones, and every state. No view is destroyed.
    /// </summary>
    public void CleanStack()
    {
        views.RemoveAll(entry => !entry.persistent);
        states.Clear();
    }
}
