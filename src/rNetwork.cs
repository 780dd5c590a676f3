using UnityEngine;

/// <summary>
/// Inspector-assigned network components of the scene object tagged "PhotonView".
/// </summary>
public class rNetwork : MonoBehaviour
{
	public cPhoton photonRef;
	public cPhotonPlayer photonPlayerRef;
	public PhotonView photonViewRef;
}
