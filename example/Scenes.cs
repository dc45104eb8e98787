/*
 * Builds the game's content in code: Register creates the prefabs once and hands the engine a
 * builder for scene 0, the menu, and scene 1, the game. Each builder creates its objects directly
 * and wires their fields. Because it runs while the engine is loading, Awake waits until the whole
 * scene exists. Prefabs are held in Resources, outside the scene, and enter it only as clones,
 * named "(Clone)" after the prefab. Enemies, bullets and the player share the Body helper, which
 * gives each one a PhotonView, a Rigidbody2D, a circle collider and a sprite renderer.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Pathfinding;
using Photon.Pun;
using TMPro;

// The engine's part that the editor would hold: the menu (scene 0), the game (scene 1) and the
// prefabs, built in code. The art is blank Sprite placeholders.
public static class Scenes
{
    public static void Register()
    {
        // Prefabs come first because the builders load particle_level and the enemies load
        // particle_blood from Resources, and Load returns null for a path that is not there.
        BuildPrefabs();
        Engine.scenes[0] = BuildMenu;
        Engine.scenes[1] = BuildGame;
    }

    static void BuildMenu()
    {
        MainCamera();
        MenuData menuData = new GameObject("MenuData").AddComponent<MenuData>();
        // The "type" command writes the player's name into this field through MenuData.name_input.
        menuData.name_input = new GameObject("NameInput").AddComponent<TMP_InputField>();

        // The three subclass icons share one Stats panel and its six texts.
        GameObject stats = new GameObject("Stats");
        TMP_Text health = Text("HealthText"), damage = Text("DamageText"), attackSpeed = Text("AttackSpeedText");
        TMP_Text speed = Text("SpeedText"), ability = Text("AbilityText"), abilityType = Text("AbilityTypeText");
        // Icons sit at x = -2, 0, 2 and y = -2. With the camera at the origin, one world unit is
        // 60 pixels (800x600 screen, size 5), so "mouse 280 180" puts the pointer on Subclass1 and
        // its OnMouseOver runs.
        for (int i = 1; i <= 3; i++)
        {
            GameObject icon = new GameObject("Subclass" + i);
            icon.transform.position = new Vector3(2 * i - 4, -2f, 0f);
            icon.AddComponent<CircleCollider2D>().radius = 0.5f;
            OnHover hover = icon.AddComponent<OnHover>();
            hover.sub_classes_display = i;
            hover.Stats = stats;
            hover.health_text = health;
            hover.DamageStat_text = damage;
            hover.AttackSpeed_text = attackSpeed;
            hover.Speed_text = speed;
            hover.Ability_text = ability;
            hover.Ability_type_text = abilityType;
        }
        // Once inactive, Stats is skipped by GameObject.Find and by the frame's updates until it
        // is set active again.
        stats.SetActive(false);

        press_space panels = new GameObject("PressSpace").AddComponent<press_space>();
        panels.Deactive_thing = new GameObject("TitlePanel");
        panels.setActive_thing = new GameObject("ClassPanel");
        // The title panel starts shown and the class panel hidden.
        panels.setActive_thing.SetActive(false);

        new GameObject("NetworkController").AddComponent<NetworkController>();
        // "button PlayButton Play" joins a room on the next frame, and OnJoinedRoom then loads
        // scene 1.
        new GameObject("PlayButton").AddComponent<LobbyController>();
    }

    static void BuildGame()
    {
        GameObject camera = MainCamera();
        // The camera moves and shakes only in the game scene; the menu camera is a bare one.
        camera.AddComponent<CameraMove>().depth = -10;
        camera.AddComponent<CameraShake>();

        GameSetUp setUp = new GameObject("NetworkManager").AddComponent<GameSetUp>();
        setUp.skin1 = Art("skin1");
        setUp.skin2 = Art("skin2");
        setUp.skin3 = Art("skin3");
        setUp.skin4 = Art("skin4");
        setUp.wizard_arcane = Art("wizard_arcane");
        setUp.wizard_fire = Art("wizard_fire");

        LevelPlayer level = new GameObject("LevelManager").AddComponent<LevelPlayer>();
        level.LevelText = Text("LevelText");
        level.SoulText = Text("SoulText");
        level.experience_slider = new GameObject("ExperienceSlider").AddComponent<Slider>();
        level.particle_level = Resources.Load("Prefabs/particle_level");

        // No reference to these objects is kept here; they are only created.
        new GameObject("Canvas");
        new GameObject("HealthSlider").AddComponent<Slider>();
        new GameObject("ManaSlider").AddComponent<Slider>();
        Text("Enemies_killed");

        // One spawner for each enemy_number, inside the x range that SpawnEnemyPhoton gives its kind;
        // the zone 1 spawner is within reach of the player's spawn point (15.6, 19.7).
        Spawner("enemy1", 1f, 20f, 3f);
        Spawner("enemy2", 2f, 110f, 3f);
        Spawner("enemy2_zone3", 2.1f, 210f, 3f);
        Spawner("enemy3", 3f, 120f, 3f);
        Spawner("enemy4", 4f, 215f, 3f);
        Spawner("enemy5", 5f, 225f, 3f);
        Spawner("enemy6", 6f, 310f, 3f);
        Spawner("enemy7", 7f, 320f, 3f);
        Spawner("boss1", 100f, 150f, 10f);
        Spawner("boss2", 101f, 250f, 10f);
        Spawner("boss3", 102f, 350f, 10f);

        // The section map gets type 1 and the zone map type 3; type 2 belongs to the per-player
        // minimap prefab.
        new GameObject("MiniMapSection").AddComponent<MiniMap>().type = 1;
        GameObject zones = new GameObject("MiniMapZones");
        zones.AddComponent<ParticleSystem>();
        zones.AddComponent<MiniMap>().type = 3;
    }

    static void BuildPrefabs()
    {
        GameObject blood = Resources.Add("Prefabs/particle_blood");
        blood.AddComponent<ParticleSystem>();
        Resources.Add("Prefabs/particle_level").AddComponent<ParticleSystem>();
        GameObject echo = Resources.Add("Prefabs/echo");
        echo.AddComponent<SpriteRenderer>();
        GameObject echoSquare = Resources.Add("Prefabs/echo_square");
        echoSquare.AddComponent<SpriteRenderer>();

        // Instances of the player are named "PhotonPlayer(Clone)", because Clone appends that to
        // the prefab's name.
        GameObject player = Body("PhotonPlayer", "Player", 0.5f);
        PlayerController controller = player.AddComponent<PlayerController>();
        controller.skin_daggers = Art("skin_daggers");
        controller.fireball = Art("fireball");
        player.AddComponent<HealthBar>();
        player.AddComponent<CostumePlayer>().echo_square = echoSquare;
        EchoEffect trail = player.AddComponent<EchoEffect>();
        trail.echo = echo;
        trail.startTimeBtwSpawns = 0.1f;

        // Path.Combine uses the platform's separator, so a lookup only matches if it builds its
        // path the same way.
        GameObject nameText = Resources.Add(Path.Combine("PhotonPrefabs", "name_text"));
        nameText.AddComponent<PhotonView>();
        nameText.AddComponent<TMP_Text>();
        nameText.AddComponent<NameText>();
        GameObject miniMap = Resources.Add(Path.Combine("PhotonPrefabs", "Player_minimap"));
        miniMap.AddComponent<PhotonView>();
        miniMap.AddComponent<MiniMap>().type = 2;

        GameObject bullet = Body("bullet", "Untagged", 0.2f);
        bullet.AddComponent<EnemyAI>();
        SyncBullet look = bullet.AddComponent<SyncBullet>();
        // The bullet shares the very Sprite object that the player controller holds.
        look.fireball = controller.fireball;
        look.knives = Art("knives");
        look.fireballs_basic = Art("fireballs_basic");
        bullet.AddComponent<DestroyThis>();
        Body("Melee_attack", "Untagged", 0.6f).AddComponent<EnemyAI>();
        Body("knight_shield", "Untagged", 0.6f).AddComponent<EnemyAI>().type = 1;

        // The arguments are health, move speed, collider radius and whether the enemy shoots:
        // enemy3 has 5 health, moves at 2 and fires.
        Enemy("enemy1", 3f, 2f, 0.5f, false);
        Enemy("enemy2", 5f, 2.5f, 0.5f, false);
        Enemy("enemy3", 5f, 2f, 0.5f, true);
        Enemy("enemy4", 15f, 1.5f, 0.7f, false);
        Enemy("enemy5", 8f, 2.5f, 0.5f, true);
        Enemy("enemy6", 25f, 1.5f, 0.7f, false);
        Enemy("enemy7", 20f, 2f, 0.5f, true);
        Enemy("boss1", 60f, 1f, 1.5f, true);
        Enemy("boss2", 120f, 1f, 1.5f, true);
        Enemy("boss3", 250f, 1f, 1.5f, true);

        GameObject enemyBullet = Body("enemy_bullet", "Enemy", 0.2f);
        // One hit's worth of health, so the enemy bullet is a body that can be struck and removed.
        enemyBullet.AddComponent<BulletMovesEnemy>().Health = 1f;
        enemyBullet.AddComponent<DestroyEnemy>();
    }

    static void Enemy(string name, float health, float speed, float radius, bool shoots)
    {
        GameObject enemy = Body(name, "Enemy", radius);
        EnemyMoves moves = enemy.AddComponent<EnemyMoves>();
        moves.Health = health;
        moves.particle_blood = Resources.Load("Prefabs/particle_blood");
        // Target stays null, and AIDestinationSetter does nothing until something assigns one.
        enemy.AddComponent<AIDestinationSetter>().speed = speed;
        if (shoots)
        {
            // Every shooter gets the same bullet speed of 6 and a cooldown of 1.5.
            EnemyShoot shoot = enemy.AddComponent<EnemyShoot>();
            shoot.bullet_speed = 6f;
            shoot.bullet_real_cooldown = 1.5f;
        }
    }

    /// <summary>A network prefab with a body that moves and touches.</summary>
    static GameObject Body(string name, string tag, float radius)
    {
        GameObject body = Resources.Add(Path.Combine("PhotonPrefabs", name));
        body.tag = tag;
        // PhotonNetwork.Spawn sets fields on this view without checking for null, so every network
        // prefab needs one.
        body.AddComponent<PhotonView>();
        // The engine moves each body by velocity × 0.02 every frame, and reports touching circles
        // through OnCollisionStay2D.
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<CircleCollider2D>().radius = radius;
        body.AddComponent<SpriteRenderer>();
        return body;
    }

    static void Spawner(string kind, float enemyNumber, float x, float interval)
    {
        GameObject spawner = new GameObject("Spawner_" + kind);
        spawner.transform.position = new Vector3(x, 20f, 0f);
        // The spawner is built into the scene rather than network-instantiated, so
        // PhotonNetwork.Destroy refuses to remove it.
        spawner.AddComponent<PhotonView>();
        SpawnEnemyPhoton spawn = spawner.AddComponent<SpawnEnemyPhoton>();
        spawn.enemy_number = enemyNumber;
        spawn.spawnInterval = interval;
        spawner.AddComponent<OwnershipTransfer>();
    }

    static GameObject MainCamera()
    {
        // Camera.main finds the camera by this tag, and mouse hover depends on it.
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        return camera;
    }

    static TMP_Text Text(string name) => new GameObject(name).AddComponent<TMP_Text>();

    /// <summary>
    /// Sprites carry only a name, and show prints them by that name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
}
