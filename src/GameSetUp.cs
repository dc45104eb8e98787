/*
 * Spawns the local player's networked objects when the scene starts and applies class stats from
 * the menu selection. Start calls CreatePlayer, which spawns the player, its name label and its
 * minimap marker through Photon and links them. It then reads main_player_class from the MenuData
 * object to pick a shooting class and one of four stat setters, and each setter reads
 * sub_player_class to pick one of three stat rows. Every step looks up MenuData, Canvas and
 * LevelManager by name, so those objects must be in the scene or the lookup ends in a null
 * reference.
 */
using UnityEngine;
using Photon.Pun;
using System.IO;
// This file spawns the player and sets some stat from the chosen profile

public class GameSetUp : MonoBehaviour
{
    public Sprite skin1;
    public Sprite skin2;
    public Sprite skin3;
    public Sprite skin4;
    public Sprite wizard_arcane;
    public Sprite wizard_fire;

    /// <summary>
    /// Runs once, before the first frame, so every client running this scene spawns its own set of
    /// objects a single time.
    /// </summary>
    void Start()
    {
        CreatePlayer(); //Create a there own gameobjects
    }

    

    /// <summary>
    /// Order matters: the player must exist before the minimap gets its Transform and before the
    /// stat setters write to its components.
    /// </summary>
    private void CreatePlayer() //Create a there own gameobjects
    {
        {
        Debug.Log("Creating Player");
        // Instantiation data travels with the Photon spawn, so remote copies of the player can
        // read total_player_class without access to this client's MenuData.
        object[] myCustomInitData = new object[] //For other people(profile)
        {
            GameObject.Find("MenuData").GetComponent<MenuData>().total_player_class,
        };
        // PhotonNetwork.Instantiate loads the prefab by its path under a Resources folder, creates
        // it for every client in the room and makes this client its owner; group 0 is the default
        // interest group.
        GameObject player = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "PhotonPlayer"), new Vector3(15.6f, 19.7f, 0), Quaternion.identity , 0 , myCustomInitData);
        // The name label is a separate networked object, not a child of the player, spawned at a
        // fixed point near the player spawn.
        GameObject name_TO_SPAWN = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "name_text"), new Vector3(18f, 21f, 0f), Quaternion.identity, 0 , null);

        var mini_map = PhotonNetwork.Instantiate(Path.Combine("PhotonPrefabs", "Player_minimap"), new Vector3(18f, 21f, 0f), Quaternion.identity, 0 , null);
            // Only this client's copy of the minimap gets the reference, since assigning a field
            // is not sent over the network.
            mini_map.GetComponent<MiniMap>().player =  player.GetComponent<Transform>();
            // Setting parent keeps the label's world position by default; the next line then
            // forces its scale to 1, 1, 0 under the Canvas.
            name_TO_SPAWN.GetComponent<Transform>().parent = GameObject.Find("Canvas").transform;
            name_TO_SPAWN.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 0f);
            Debug.Log(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class);
            // ability receives the same total_player_class value that was sent as instantiation
            // data.
            player.GetComponent<PlayerController>().ability = GameObject.Find("MenuData").GetComponent<MenuData>().total_player_class;
            // Reset to 0 before any stat setter runs, so sub-classes whose row does not set it
            // keep 0, while rows that do set it overwrite this value.
            player.GetComponent<PlayerController>().time_needed_ablity = 0;
            // Values 1 to 4 each pick a shooting class and a stat setter; any other value leaves
            // my_shoot_class and all stats at their prefab defaults, with no error.
            if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 1)    // Check profile
            {
                player.GetComponent<PlayerController>().my_shoot_class = 1;
                SetRogueStat(player);
            }
            if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 2)    // Check profile
            {
                player.GetComponent<PlayerController>().my_shoot_class = 2;
                SetMeleeStat(player);
            }
            if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 3)    // Check profile
            {
                player.GetComponent<PlayerController>().my_shoot_class = 3;
                SetShotgunStat(player);
            }
            if (GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class == 4)    // Check profile
            {
                player.GetComponent<PlayerController>().my_shoot_class = 4;
                SetSniperStat(player);
            }
            Debug.Log("Done");
        }
    }

    /// <summary>
    /// A sub_player_class outside 1 to 3 changes nothing here. damage_stat is written to the
    /// LevelPlayer on the scene's LevelManager rather than to the player, so it is scene-wide state
    /// and not a per-player component value. Rows 1 and 3 keep time_needed_ablity at 0.
    /// </summary>
    void SetRogueStat(GameObject player)
    {
        if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 1)
            {
                player.GetComponent<HealthBar>().health_stat = 2;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 6;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 7;
                player.GetComponent<PlayerController>().speed_stat = 7;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 2)
            {
                player.GetComponent<HealthBar>().health_stat = 1.5f;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 7;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 5;
                player.GetComponent<PlayerController>().time_needed_ablity = 2;
                player.GetComponent<PlayerController>().speed_stat = 5;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 3)
            {
                player.GetComponent<HealthBar>().health_stat = 0.5f;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 8;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 6;
                player.GetComponent<PlayerController>().speed_stat = 8;
            }
    }   // Set Status Of Rogue (Archer)
 
    /// <summary>
    /// Same three-row layout as SetRogueStat; only row 1 keeps time_needed_ablity at 0, while rows
    /// 2 and 3 set it to 3 and 5.
    /// </summary>
    void SetMeleeStat(GameObject player)
    {
        if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 1)
            {
                player.GetComponent<HealthBar>().health_stat = 7;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 4;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 7;
                player.GetComponent<PlayerController>().speed_stat = 4;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 2)
            {
                player.GetComponent<HealthBar>().health_stat = 9;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 3;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 7;
                player.GetComponent<PlayerController>().time_needed_ablity = 3;
                player.GetComponent<PlayerController>().speed_stat = 2;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 3)
            {
                player.GetComponent<HealthBar>().health_stat = 2;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 6;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 7;
                player.GetComponent<PlayerController>().time_needed_ablity = 5;
                player.GetComponent<PlayerController>().speed_stat = 5;
            }
    }   // Set Status Of Melee (Warrior/ Wizard) (Melee class)

    /// <summary>
    /// Example: main_player_class 3 with sub_player_class 2 gives my_shoot_class 3, health_stat 4,
    /// damage_stat 8, bullet_cooldown_stat 8, time_needed_ablity 3 and speed_stat 4.
    /// </summary>
    void SetShotgunStat(GameObject player)
    {
        if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 1)
            {
                player.GetComponent<HealthBar>().health_stat = 7;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 8;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 2;
                player.GetComponent<PlayerController>().speed_stat = 5;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 2)
            {
                player.GetComponent<HealthBar>().health_stat = 4;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 8;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 8;
                player.GetComponent<PlayerController>().time_needed_ablity = 3;
                player.GetComponent<PlayerController>().speed_stat = 4;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 3)
            {
                player.GetComponent<HealthBar>().health_stat = 6;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 7;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 5;
                player.GetComponent<PlayerController>().time_needed_ablity = 2;
                player.GetComponent<PlayerController>().speed_stat = 4;
            }
    }   // Set Status Of Shotgun (Short range type) (Warrior/ Rogue) (Shotgun Class)

        /// <summary>
        /// Row 1 again keeps time_needed_ablity at 0; row 2 is the only row in the four setters
        /// with a fractional speed, 6.5.
        /// </summary>
        void SetSniperStat(GameObject player)
    {
        if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 1)
            {
                player.GetComponent<HealthBar>().health_stat = 5;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 8;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 4;
                player.GetComponent<PlayerController>().speed_stat = 5;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 2)
            {
                player.GetComponent<HealthBar>().health_stat = 6;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 4;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 5;
                player.GetComponent<PlayerController>().time_needed_ablity = 3;
                player.GetComponent<PlayerController>().speed_stat = 6.5f;
            }

            if (GameObject.Find("MenuData").GetComponent<MenuData>().sub_player_class == 3)
            {
                player.GetComponent<HealthBar>().health_stat = 3;
                GameObject.Find("LevelManager").GetComponent<LevelPlayer>().damage_stat = 8;
                player.GetComponent<PlayerController>().bullet_cooldown_stat = 4;
                player.GetComponent<PlayerController>().time_needed_ablity = 5;
                player.GetComponent<PlayerController>().speed_stat = 6;
            }
    }   // Set Status Of Sniper (Long range type) (Mages) (Sniper Class)
}
