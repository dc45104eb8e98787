/*
 * Fires a networked bullet toward the mouse cursor when the owning player clicks, and syncs this
 * object's position and rotation through Photon. Awake disables the component on non-owners, so
 * only the owner's Update polls the mouse. CmdShoot then spawns the bullet prefab at the player
 * and sets its velocity.
 */
using UnityEngine;
using Photon.Pun;
using System.IO;

public class PlayerShootPhoton : MonoBehaviour, IPunObservable
{
	private float bulletSpeed;
	private PhotonView photonView;
	private void Awake()
	{
		bulletSpeed = 10;
		photonView = GetComponent<PhotonView>();
		photonView.ObservedComponents.Add(this);
		if (!photonView.IsMine)
		{
			enabled = false;
		}
	}

	void Update()
	{
		if (photonView.IsMine && Input.GetMouseButtonDown(0))
		{
			Debug.Log("NICK" + PhotonNetwork.NickName);
			CmdShoot();
		}
	}
	void CmdShoot()
	{
		Vector3 mouse = Input.mousePosition;
		mouse.z = 0;
		mouse = Camera.main.ScreenToWorldPoint(mouse);
		// The direction is normalized in the plane below, so every bullet flies at bulletSpeed.
		// For example, a cursor 2 units right gives a velocity of (10, 0).
		mouse = mouse - transform.position;

		GameObject bullet = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "bullet"), this.transform.position, Quaternion.identity);
		bullet.GetComponent<Rigidbody2D>().velocity = new Vector2(mouse.x, mouse.y).normalized * bulletSpeed;
	}


	void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
	{
		if (stream.IsWriting)
		{
			// The reading side must take values in the order they are sent here: position, then
			// rotation.
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);

		}
		else
		{
			transform.position = (Vector3)stream.ReceiveNext();
			transform.rotation = (Quaternion)stream.ReceiveNext();

		}
	}
}
