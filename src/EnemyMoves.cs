/*
 * Tracks an enemy's Health, which the owning client sends to the others over Photon, and handles
 * the enemy's death. Each frame, poison damage is applied while state_status is 1. The owner
 * destroys the enemy for the room when it has no target or is more than 30 units away on either
 * axis, and flags it dead when Health reaches zero. The death step uses Added: value 1 spawns
 * blood, adds score, shakes the local camera and grants experience by prefab name, then Added
 * becomes 2. After that the owner hides the object and network-destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

using Pathfinding;

using Photon;
using Photon.Pun;
using Photon.Realtime;
public class EnemyMoves : MonoBehaviour, IPunObservable
{
    PhotonView photonView;
    public float Health = 0;
    GameObject LevelManager;
    /// <summary>
    /// Added means 0 alive, 1 death step due this frame, and 2 death step done. Non-owners only
    /// move it from 0 or 1 to 1, so on them a finished death step never replays.
    /// </summary>
    int Added;
    public GameObject particle_blood;
    GameObject[] player_array_enemy;
    private void Awake()
    {
        player_array_enemy = GameObject.FindGameObjectsWithTag("Player");
        if (name == "boss1(Clone)")
        {
            Debug.Log(player_array_enemy.Length);
            // Boss1's Health, as set on the prefab, is multiplied by the number of Player-tagged
            // objects found now, so two players double it.
            Health *= player_array_enemy.Length;
        }
        Added = 0;

        LevelManager = GameObject.Find("LevelManager");
        photonView = GetComponent<PhotonView>();
        // Registering this component makes Photon call OnPhotonSerializeView for it, which keeps
        // Health in sync.
        photonView.ObservedComponents.Add(this);
    }

    public int state_status;
    float poison_tick;
    // Update is called once per frame
    void Update()

    {
        if (state_status == 1)
        {
            GetComponent<SpriteRenderer>().color = Color.green;
            poison_tick += Time.deltaTime;
            if (poison_tick > 1)
            {
                // level / 20 is integer division, so poison deals 0.5 per tick for levels 0–19 and
                // 1.5 at level 20.
                Health -= (0.5f + GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 20);
                poison_tick = 0;
            }
        }

        if (photonView.IsMine == false && Health <= 0)
        {
            if (Added == 0 || Added == 1)
            {
                Added = 1;
            }
        }

        if (photonView.IsMine)
        {
            // Only the owner removes the enemy for the whole room. It does so when the path target
            // is gone, or when the enemy strays more than 30 units from it on x or y.
            if (gameObject.GetComponent<AIDestinationSetter>().target == null)
            {
                if (this.gameObject != null)
                {
                    PhotonNetwork.Destroy(this.gameObject);
                }
            }
            else
          if (Mathf.Abs(GetComponent<Transform>().position.x - gameObject.GetComponent<AIDestinationSetter>().target.position.x) > 30 || Mathf.Abs(GetComponent<Transform>().position.y - gameObject.GetComponent<AIDestinationSetter>().target.position.y) > 30)
            {
                PhotonNetwork.Destroy(this.gameObject);
            }
            else if (Health <= 0)
            {
                // This is reached only while the target exists and is in range. The death step
                // below then runs in this same frame.
                Added = 1;
            }
        }
        if (Added == 1)
        {
            GameObject spawnedParticle = Instantiate(particle_blood, GetComponent<Transform>().position, Quaternion.identity);
            Destroy(spawnedParticle, 0.5f);
            // Adds score to this client's own player, the one the camera follows.
            Camera.main.GetComponent<CameraMove>().playerTransform.GetComponent<HealthBar>().score += 1;
            Camera.main.GetComponent<CameraShake>().ShakeCamera();


            // Experience goes to this client's LevelManager, chosen by clone name. A name not
            // listed here gives no experience.
            if (name == "enemy1(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 3;
            }
            if (name == "enemy2(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 6;
            }
            if (name == "enemy3(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 6;
            }
            if (name == "enemy4(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 20;
            }
            if (name == "enemy5(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 10;
            }
            if (name == "enemy6(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 35;
            }
            if (name == "enemy7(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 30;
            }
            if (name == "boss1(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 700;
            }
            if (name == "boss2(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 1000;
            }
            if (name == "boss3(Clone)")
            {
                LevelManager.GetComponent<LevelPlayer>().experience += 2000;
            }

            // Setting 2 stops non-owners from repeating this block. On the owner, the move below
            // takes the enemy out of range of a target not near that point, so on the next frame
            // the range check network-destroys it.
            Added = 2;
            if (photonView.IsMine)
            {
                GetComponent<Transform>().position = new Vector3(-1000, 1000, 0);

                // The delayed network destroy is a fallback to the range check. DelayDestroy
                // checks for null in case the object is already gone.
                StartCoroutine(DelayDestroy(this.gameObject, 1));
            }

        }
    }

    IEnumerator Destroy_particle(GameObject objectToDestroy, float delay)
    {

        //Wait for the specified delay time before continuing.
        yield return new WaitForSeconds(delay);
        if (objectToDestroy != null)
        {
            Object.Destroy(objectToDestroy);
        }
    }

    IEnumerator DelayDestroy(GameObject objectToDestroy, float delay)
    {

        //Wait for the specified delay time before continuing.
        yield return new WaitForSeconds(delay);
        if (objectToDestroy != null)
        {
            PhotonNetwork.Destroy(objectToDestroy);
        }
    }

    /// <summary>
    /// The owner writes Health and every other client overwrites its own copy with that value.
    /// Damage applied locally on a non-owner is therefore replaced at the next update.
    /// </summary>
    void IPunObservable.OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            // We own this player: send the others our data


            stream.SendNext(Health);

        }
        else
        {
            // Network player, receive data
            Health = (float)stream.ReceiveNext();
        }
    }
}
