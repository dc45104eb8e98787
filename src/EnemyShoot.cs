/*
 * Makes an enemy shoot at its path target, but only on the owning client. While a target exists, a
 * timer runs. When the target is within 6 units on both axes and the timer passes
 * bullet_real_cooldown, the enemy turns toward the target and network-spawns an enemy_bullet
 * moving at bullet_speed. The bullet is network-destroyed two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using Photon;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using System.IO;

public class EnemyShoot : MonoBehaviour
{
    PhotonView photonView;
    float cooldown_bullet;
    public float bullet_speed;
    public float bullet_real_cooldown;
    void Awake()
    {
        photonView = GetComponent<PhotonView>();
    }
    void Update()
    {

        if (photonView.IsMine)
        {
            if (gameObject.GetComponent<AIDestinationSetter>().target != null)
            {

                // The timer keeps growing while the target is out of range, so the first shot
                // comes as soon as the target steps into range.
                cooldown_bullet += Time.deltaTime;

                if (Mathf.Abs(gameObject.GetComponent<AIDestinationSetter>().target.GetComponent<Transform>().position.x - GetComponent<Transform>().position.x) < 6 && Mathf.Abs(gameObject.GetComponent<AIDestinationSetter>().target.GetComponent<Transform>().position.y - GetComponent<Transform>().position.y) < 6 && cooldown_bullet > bullet_real_cooldown)
                {
                    CmdShoot();
                    cooldown_bullet = 0;
                }
            }
        }
    }
    void CmdShoot()
    {
        Vector3 relative = gameObject.GetComponent<AIDestinationSetter>().target.GetComponent<Transform>().position;
        relative.z = 0; // make it only get angles in 2d
        relative -= transform.position;

        // Atan2 gives the angle from +x, and subtracting 90° points the up axis at the target. For
        // example, a target straight above gives 90 − 90 = 0.
        transform.rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(relative.y, relative.x) * Mathf.Rad2Deg - 90);
        GameObject instance = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "enemy_bullet"), transform.position, transform.rotation, 0);
        instance.GetComponent<Rigidbody2D>().velocity = transform.up * bullet_speed;
        StartCoroutine(DelayDestroy(instance, 2));

    }
    IEnumerator DelayDestroy(GameObject objectToDestroy, float delay)
    {

        //Wait for the specified delay time before continuing.
        yield return new WaitForSeconds(delay);
        // The null check skips a bullet that is already gone.
        if (objectToDestroy != null)
        {
            PhotonNetwork.Destroy(objectToDestroy);
        }
    }
}
