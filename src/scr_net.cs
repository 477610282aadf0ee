/// <summary>
/// On start, spawns the networked "monsterprefab" at the world origin through Photon; the other two
/// handlers do nothing.
/// </summary>
[System.Serializable]
public class scr_net : UnityEngine.MonoBehaviour
{
	public virtual void Start()
	{
		PhotonNetwork.Instantiate("monsterprefab", UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity, 0);
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void OnPhotonPlayerDisconnected(object PhotonPlayer, object player)
	{
	}
	
}
