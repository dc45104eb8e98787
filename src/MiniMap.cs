/*
 * Follows a player transform in one of three modes chosen by type. If no player is assigned, the
 * first object named PhotonPlayer(Clone) is used. Type 1 snaps x to one of five fixed values
 * depending on which x band the player is in. Type 2 tracks the player directly and disables
 * itself on non-owners. Type 3 changes a particle system's colour and size by band.
 */
using UnityEngine;
using Photon;
using Photon.Pun;
using Photon.Realtime;
public class MiniMap : MonoBehaviour
{
    public Transform player;
    public int type;
    PhotonView photonView;

    public void Start()
    {

        if (type == 2)
        {

            photonView = GetComponent<PhotonView>();
            // Turning off the component stops LateUpdate, so only the owner's copy follows the
            // player.
            if (!photonView.IsMine)
            {
                enabled = false;
            }
        }

        // Find returns one matching object, which need not be this client's player when several
        // share the name.
        if (GameObject.Find("PhotonPlayer(Clone)") != null && player == null)
        {
            player = GameObject.Find("PhotonPlayer(Clone)").GetComponent<Transform>();
        }

    }

    private void LateUpdate()
    {
        if (player != null)
        {
            if (type == 1)
            {
                // The bands use strict bounds, so an x of exactly 64, 165, 264 or 365 matches none
                // of them and leaves the position unchanged.
                if (player.transform.position.x < 64)
                {
                    GetComponent<Transform>().position = new Vector3(13.9f, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z);
                }
                if (player.transform.position.x > 64 && player.transform.position.x < 165)
                {

                    GetComponent<Transform>().position = new Vector3(113.2f, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z);
                }
                if (player.transform.position.x > 165 && player.transform.position.x < 264)
                {

                    GetComponent<Transform>().position = new Vector3(213.5f, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z);
                }
                if (player.transform.position.x > 264 && player.transform.position.x < 365)
                {
                    GetComponent<Transform>().position = new Vector3(314.8f, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z);
                }
                if (player.transform.position.x > 365)
                {

                    GetComponent<Transform>().position = new Vector3(413.8f, GetComponent<Transform>().position.y, GetComponent<Transform>().position.z);
                }
            }
            if (type == 2)
            {
                // z is fixed at 0 rather than copied from the player.
                GetComponent<Transform>().position = new Vector3(player.position.x, player.position.y, 0);
            }
            if (type == 3)
            {
                // main is a handle whose setters write straight to the particle system, so it
                // needs no reassignment.
                var main = GetComponent<ParticleSystem>().main;
                if (player.transform.position.x < 64)
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(new Color32(88, 255, 61, 255), new Color32(221, 202, 5, 255));
                }
                if (player.transform.position.x > 64 && player.transform.position.x < 165)
                {
                    // Size is 0.2 only in the 64–165 band; everywhere else the else branch sets
                    // 0.1.
                    main.startSize = 0.2f;
                    main.startColor = new ParticleSystem.MinMaxGradient(new Color32(155, 135, 12, 255), new Color32(255, 215, 0, 255));
                }
                else
                {
                    main.startSize = 0.1f;
                }
                // The 264–365 band sets no colour, so it keeps whatever colour was applied last.
                if (player.transform.position.x > 165 && player.transform.position.x < 264)
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(new Color32(139, 0, 0, 255), new Color32(255, 65, 0, 255));
                }

                if (player.transform.position.x > 365)
                {
                    main.startColor = new ParticleSystem.MinMaxGradient(new Color32(139, 0, 0, 255), new Color32(255, 65, 0, 255));
                }
            }
        }
    }
}
