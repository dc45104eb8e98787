using UnityEngine;
using Photon.Pun;

// This file joins a room and loads the game (what the menu's Play button calls)
public class LobbyController : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// Joins a random room, or creates one when there is none.
    /// </summary>
    public void Play()
    {
        PhotonNetwork.JoinRandomOrCreateRoom();
    }

    // Called by Photon once this client is in the room; every player loads the game scene.
    public override void OnJoinedRoom()
    {
        PhotonNetwork.LoadLevel(1);
    }
}
