/*
 * Sets a player's look from a costume code. OnPhotonInstantiate stores the object's Photon
 * instantiation data, and Start takes its first element as the code. Start then applies the
 * sprite, tint, scale or echo object listed for that exact code, taking sprites from the GameSetUp
 * component on the object named NetworkManager. Codes group by hundreds: 2xx use skin2 at 0.05
 * scale with echo_square, 4xx use skin4, and the last digit picks a variant.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

public class CostumePlayer : MonoBehaviour, IPunInstantiateMagicCallback
{
    /// <summary>
    /// Costume code. It is used as set on the prefab when no instantiation data arrived.
    /// </summary>
    public int costume;
    PhotonView photonView;
    /// <summary>
    /// Filled by OnPhotonInstantiate and read once in Start.
    /// </summary>
    object[] instantiationData;
    /// <summary>
    /// Handed to EchoEffect for the 2xx costumes.
    /// </summary>
    public GameObject echo_square;
    private void Awake()
    {
        photonView = GetComponent<PhotonView>();
        photonView.ObservedComponents.Add(this);
    }

    public void OnPhotonInstantiate(PhotonMessageInfo info)
    {
        instantiationData = info.photonView.InstantiationData;
    }
    void Start()
    {
        photonView = GetComponent<PhotonView>();

        // The first element must be a boxed int; the cast throws for any other type.
        if (instantiationData != null)
        {
            costume = (int)instantiationData[0];
        }


        // Each code has its own exact check and the codes differ, so at most one block runs. An
        // unknown code leaves the prefab's look unchanged.
        if (costume == 101)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin1;
        }
        if (costume == 201)
        {
           GetComponent<EchoEffect>().echo = echo_square;
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin2;
            GetComponent<SpriteRenderer>().color = new Color32(192, 214, 13, 255);
            GetComponent<Transform>().localScale = new Vector3(0.05f, 0.05f, 1f);
        }
        if (costume == 301)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin3;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (costume == 401)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin4;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        // Codes 102 and 103 keep the current sprite and change only the tint.
        if (costume == 102)
        {
            GetComponent<SpriteRenderer>().color = new Color32(255, 96, 6, 255);
        }
        if (costume == 202)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin2;
            GetComponent<SpriteRenderer>().color = new Color32(100, 100, 100, 255);
            GetComponent<Transform>().localScale = new Vector3(0.05f, 0.05f, 1f);
            GetComponent<EchoEffect>().echo = echo_square;
        }
        if (costume == 302)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().wizard_fire;
            GetComponent<SpriteRenderer>().color = Color.white;
        }
        if (costume == 402)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin4;
            GetComponent<SpriteRenderer>().color = new Color32(192, 214, 43, 255);
        }
        if (costume == 103)
        {
            GetComponent<SpriteRenderer>().color = new Color32(197, 25, 6, 255);
        }
        if (costume == 203)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin2;
            GetComponent<SpriteRenderer>().color = new Color32(164, 42, 42, 255);
            GetComponent<Transform>().localScale = new Vector3(0.05f, 0.05f, 1f);
            GetComponent<EchoEffect>().echo = echo_square;
        }
        if (costume == 303)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().wizard_arcane;
            GetComponent<SpriteRenderer>().color = new Color32(235, 255, 255, 255);
        }
        if (costume == 403)
        {
            GetComponent<SpriteRenderer>().sprite = GameObject.Find("NetworkManager").GetComponent<GameSetUp>().skin4;
            GetComponent<SpriteRenderer>().color = new Color32(192, 214, 13, 255);
        }
    }
}
