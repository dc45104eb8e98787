/*
 * Makes this object deal damage to enemies on contact. While it touches anything tagged Enemy, it
 * lowers that enemy's Health by a formula picked by the MenuData class. The formula is scaled by
 * the LevelManager's level and by the damage_stat read at start. Depending on class, type and the
 * boss names, the object may also be sent far off the map, and type 2 sets the enemy's poison
 * state.
 */
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    public float damage_stats_end;
    public GameObject LevelManager;
    public int type;
    private void Start()
    {

        LevelManager = GameObject.Find("LevelManager");
        // damage_stat is read only once here, so later changes to it don't reach this object's
        // damage.
        damage_stats_end = LevelManager.GetComponent<LevelPlayer>().damage_stat;
        gameObject.GetComponent<Rigidbody2D>().mass = 10;
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.tag == "Enemy")
        {
            if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class != 4 || collision.collider.name == "boss1" || collision.collider.name == "boss2" || collision.collider.name == "boss3")
            {
                if (type != 1 || collision.collider.name == "boss1" || collision.collider.name == "boss2" || collision.collider.name == "boss3")
                {
                    // Moving the object to (1000, 1000) takes it out of play without destroying
                    // it. This happens on every enemy contact unless the class is 4 or type is 1,
                    // and always for the names boss1 to boss3.
                    GetComponent<Transform>().position = new Vector3(1000, 1000, 0);
                }

            }
            // Objects named enemy_bullet(Clone) lose 1 Health on BulletMovesEnemy instead of
            // taking the class damage.
            if (collision.collider.name == "enemy_bullet(Clone)")
            {
                collision.gameObject.GetComponent<BulletMovesEnemy>().Health -= 1;
            }
            else
            {
                if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 1)
                {
                    // Example for class 1 at level 6 with damage_stat 7: 1 + (6/3)×(7/7) = 3
                    // damage per contact frame.
                    collision.gameObject.GetComponent<EnemyMoves>().Health += -(1 + (LevelManager.GetComponent<LevelPlayer>().level / 3f) * (damage_stats_end / 7));
                }
                if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 2)
                {
                    collision.gameObject.GetComponent<EnemyMoves>().Health += -(0.8f + (LevelManager.GetComponent<LevelPlayer>().level / 3f) * (damage_stats_end / 5));
                }
                if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 3)
                {
                    if (type == 1)
                    {
                        collision.gameObject.GetComponent<EnemyMoves>().Health += -(1 + (LevelManager.GetComponent<LevelPlayer>().level / 10f) * (damage_stats_end / 5));
                    }
                    // For type 1 this hit is added on top of the one above. At level 10 with
                    // damage_stat 5 that gives 2 + 1.5 = 3.5.
                    collision.gameObject.GetComponent<EnemyMoves>().Health += -(0.5f + (LevelManager.GetComponent<LevelPlayer>().level / 10f) * (damage_stats_end / 5));
                }

                if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 4)
                {
                    // Here level / 3 is integer division, so level 5 counts as 1. With damage_stat
                    // 6 that gives 5 + 1×1 = 6.
                    collision.gameObject.GetComponent<EnemyMoves>().Health += -(5 + (LevelManager.GetComponent<LevelPlayer>().level / 3) * (damage_stats_end / 6));
                }
            }
            if (type == 2)
            {
                // state_status 1 starts the enemy's once-per-second poison damage in EnemyMoves.
                collision.gameObject.GetComponent<EnemyMoves>().state_status = 1;
            }
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
