using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

// This file connect to photon
public class NetworkController : MonoBehaviourPunCallbacks
{
    /// <summary>
    /// ConnectUsingSettings uses the project's Photon server settings.
    /// </summary>
    void Start()
    {
        // We must first and always connect to Photon Online Server.
        PhotonNetwork.ConnectUsingSettings();
    }

    // Callback functions
    // the function will automatically be called by Photon when the game is connected to Photon Server
    public override void OnConnectedToMaster()
    {
        // CloudRegion is only known once this callback fires.
        Debug.Log("We are now connected to the " + PhotonNetwork.CloudRegion + " server!");
    }
}
