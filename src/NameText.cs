using UnityEngine;
using Photon.Pun;
using TMPro;

// This code is mean to set name and location of the name text (worldspace)
public class NameText :  MonoBehaviour, IPunObservable
{

    PhotonView photonView;
    public TMP_Text Name_Text;
    string playerNameBox;
    void Awake()
    {
        Name_Text = GetComponent<TMP_Text>(); 
        // Every copy reads its own local MenuData, but only the owner's value is ever shown.
        // Remote copies take their text from the stream.
        playerNameBox = GameObject.Find("MenuData").GetComponent<MenuData>().playerName; // Set Name = Player Profile Input
        photonView = GetComponent<PhotonView>();
        Name_Text.GetComponent<Transform>().parent = GameObject.Find("Canvas").transform;
        Name_Text.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 0f);

        // Registering here makes PUN call OnPhotonSerializeView for this component.
        photonView.ObservedComponents.Add(this);

        // Remote copies stop running Update, so they never overwrite the received name.
        if (!photonView.IsMine) // If not your account
        {
            enabled = false; // Disable script
        }
    }
    void Update()
    {
        if (photonView.IsMine && Name_Text != null) // If my acc & target != null 
        {
            Name_Text.text = playerNameBox ?? "";
        }   
    }
    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) // Send message and info
    {
        if (stream.IsWriting) // Send Message
        {
            // Writes and reads must stay in the same order and type. The reader casts the value to
            // string.
            stream.SendNext(Name_Text.text);
        } 
        else // Gets Info
        {
            Name_Text.text = (string)stream.ReceiveNext();
        }
    }
}
