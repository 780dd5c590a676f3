// Stand-in for Photon PUN's PhotonView, PhotonTargets and PunRPC: an RPC runs here only for targets that include this player, since no one else is in the room.
using System;
using System.Reflection;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    /// <summary>Runs the [PunRPC] method of that name on this GameObject's components when the target includes this player.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.Others || target == PhotonTargets.OthersBuffered) return;
        if (target == PhotonTargets.MasterClient && !PhotonNetwork.isMasterClient) return;
        foreach (MonoBehaviour behaviour in FindObjectsOfType<MonoBehaviour>())
            if (behaviour.gameObject == gameObject)
                foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (method.Name == methodName && method.IsDefined(typeof(PunRPC), true))
                        method.Invoke(behaviour, parameters);
    }
}

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}
