using UnityEngine;
using Photon.Pun;
using Pathfinding;

/// <summary>
/// Holds an enemy's health, syncs it from the owner to the other clients, and removes the enemy at
/// zero.
/// </summary>
public class BulletMovesEnemy : MonoBehaviour, IPunObservable
{
	PhotonView photonView;
	public float Health;
	bool scored;
	private void Awake()
	{
		photonView = GetComponent<PhotonView>();
		photonView.ObservedComponents.Add(this);
	}
	// Update is called once per frame
	void Update()
	{
		
		
		// The check runs every frame on every client, including clients that received the health
		// value through sync. Each client scores once; only the owner can network-destroy it.
		if (Health <= 0 && !scored)
		{
			scored = true;
			if (photonView.IsMine)
			{
				PhotonNetwork.Destroy(gameObject);
			}
			// The score goes to this client's own player, the one the camera follows.
			Camera.main.GetComponent<CameraMove>().playerTransform.GetComponent<HealthBar>().score++;
		}
		
		

	}
	void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.IsWriting)
		{
			// The owner sends health, and the other clients overwrite their local value with it.
			// Hits applied on a client that does not own the enemy are replaced by the next
			// update.
			stream.SendNext(Health);
		}
		else
		{
			Health= (float)stream.ReceiveNext();
		}
	}
}
