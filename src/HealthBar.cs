/*
 * Holds a player's health, mana and score and drives their UI. While the player touches an
 * Enemy-tagged object outside the invincibility window, contact damage is taken from a formula
 * picked by the enemy's name and health_stat, scaled by level. The owning client also kills
 * non-boss enemies it touches. On the owner, Update regenerates health and mana, advances the
 * invincibility timer and writes the sliders and score text. On the first frame with health at or
 * below zero, it leaves the Photon room, destroys MenuData and loads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

using Photon;
using Photon.Pun;
using Photon.Realtime;
using TMPro;
public class HealthBar : MonoBehaviour
{


    public Slider Manaslider;

    /// <summary>
    /// Starts at 1 and refills by 0.1 per second while below 1.
    /// </summary>
    public float mana;
    float mana_charge;
    public TMP_Text ScoreText;


    public Slider slider;
    /// <summary>
    /// Kept between 0 and 1 by regeneration and level-ups, matching the slider; Awake sets it to 1.
    /// </summary>
    public float health = 0;
    public float score;

    PhotonView photonView;
    /// <summary>
    /// Seconds since the last contact damage. Damage needs it above invincible_cooldown, and
    /// regeneration needs it above 5 or 8.
    /// </summary>
    float invincible_time;
    float health_regen;
    public float health_stat;

    /// <summary>
    /// Defaults to 0.5 and is raised to 1 after a hit when health_stat is 3 or less. Nothing in
    /// this class lowers it again.
    /// </summary>
    float invincible_cooldown;
    bool leaving;

    void Awake()
    {
        mana = 1f;
        health = 1;
        photonView = GetComponent<PhotonView>();
        invincible_cooldown = 0.5f;

    }

    void OnCollisionStay2D(Collision2D collision)
    {
        // invincible_time only grows on the owner, so on other clients this check stays false and
        // they apply no contact damage.
        if (collision.collider.tag == "Enemy" && invincible_time > invincible_cooldown && GetComponent<PlayerController>().movement_set)
        {
            if (collision.collider.name == "boss1(Clone)" || collision.collider.name == "boss2(Clone)" || collision.collider.name == "boss3(Clone)")
            {
                if (health_stat < 5)
                {
                    // Example with health_stat 2 at level 10: 0.5 − (10/50)(2/4) − 2/30 ≈ 0.333
                    // damage, never less than 0.04.
                    health -= Mathf.Max(0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 50f) * (health_stat / 4) - health_stat / 30, 0.04f);
                    if (health_stat <= 3)
                    {
                        invincible_cooldown = 1f;
                    }
                }
                else if (0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 70f) * (health_stat / 5) - health_stat / 30 > 0.04f)
                {
                    // This is the same 0.04 floor, written as an explicit check. With health_stat
                    // 6 at level 14: 0.5 − 0.2×1.2 − 0.2 = 0.06.
                    health -= 0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 70f) * (health_stat / 5) - health_stat / 30;
                }
                else
                {
                    health -= 0.04f;
                }
            }
            else if (collision.collider.name == "enemy4(Clone)" || collision.collider.name == "enemy6(Clone)")
            {
                if (health_stat < 5)
                {
                    health -= Mathf.Max(0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 50f) * (health_stat / 4) - health_stat / 30, 0.04f);
                    if (health_stat <= 3)
                    {
                        invincible_cooldown = 1f;
                    }
                }
                else if (0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 70f) * (health_stat / 5) - health_stat / 30 > 0.04f)
                {
                    health -= 0.5f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 70f) * (health_stat / 5) - health_stat / 30;
                }
                else
                {
                    health -= 0.04f;
                }
            }
            else
            {
                if (health_stat < 5)
                {
                    // This branch applies no minimum. With health_stat 4 at level 20: 0.2 −
                    // (20/130)×1 − 0.04 ≈ 0.006.
                    health -= 0.2f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 130f) * (health_stat / 4) - health_stat / 100;
                    if (health_stat <= 3)
                    {
                        invincible_cooldown = 1f;
                    }
                }
                else if (0.2f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 170f) * (health_stat / 5) - health_stat / 100 > 0.02f)
                {
                    // Above health_stat 5, ordinary enemies deal at least 0.02.
                    health -= 0.2f - (GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level / 170f) * (health_stat / 5) - health_stat / 100;
                }
                else
                {
                    health -= 0.02f;
                }
            }
            // Only the owning client sets a touched non-boss enemy's Health to −1, which makes
            // EnemyMoves run its death step.
            if (collision.gameObject.GetComponent<EnemyMoves>() != null && photonView.IsMine && !(collision.collider.name == "boss1(Clone)") && !(collision.collider.name == "boss2(Clone)") && !(collision.collider.name == "boss3(Clone)"))
            {
                collision.gameObject.GetComponent<EnemyMoves>().Health = -1;
            }
            // Resetting the timer gives at least invincible_cooldown seconds before the next
            // contact damage and also delays regeneration.
            invincible_time = 0;
        }

    }
    void Update()
    {
        if (photonView.IsMine)
        {
            health_regen += Time.deltaTime;
            if (mana < 1)
            {
                mana += Time.deltaTime / 10;
            }
            invincible_time += Time.deltaTime;
            if (health_stat < 5)
            {
                // Below health_stat 5, health regains 0.2 every 2 s once 5 s have passed without
                // damage. Otherwise it regains 0.1 every 3 s after 8 s. Both are capped at 1.
                if (health_regen > 2 && health < 5 && invincible_time > 5)
                {
                    health += 0.2f;
                    if (health > 1)
                    {
                        health = 1;
                    }
                    health_regen = 0;
                }
            }
            else
            {
                if (health_regen > 3 && health < 5 && invincible_time > 8)
                {
                    health += 0.1f;
                    if (health > 1)
                    {
                        health = 1;
                    }
                    health_regen = 0;
                }
            }

            if (ScoreText != null)
            {
                ScoreText.text = "" + score;
            }


            if (Manaslider != null)
            {
                Manaslider.value = mana;
            }
            if (slider != null)
            {
                slider.value = health;
            }
            // Health stays at 0 or below while the room is left, so only the first such frame
            // starts DisconnectAndLoad.
            if (health <= 0 && !leaving)
            {
                Debug.Log("Dead");
                if (photonView.IsMine)
                {
                    leaving = true;
                    StartCoroutine(DisconnectAndLoad());
                }
            }
        }
    }

    IEnumerator DisconnectAndLoad()
    {
        // LeaveRoom completes asynchronously, so the loop waits frame by frame until InRoom is
        // false.
        PhotonNetwork.LeaveRoom();

        //Wait for this to complete.
        while (PhotonNetwork.InRoom)
            yield return null;
        // MenuData is kept across scene loads by DontDestroyOnLoad, so it has to be destroyed
        // explicitly before scene 0 loads.
        Object.Destroy(GameObject.Find("MenuData"));
        SceneManager.LoadScene(0);
    }
}
