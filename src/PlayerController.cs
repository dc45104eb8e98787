/*
 * Drives one networked 2D player: the owning client turns mouse and keyboard input into movement,
 * attacks, teleports and mana-paid abilities, while every other client's copy is disabled and only
 * follows the position and rotation sent through OnPhotonSerializeView. Each frame Update first
 * calls reset, which recomputes speed and cooldown_shoot from LevelPlayer.level and the stat
 * fields, then picks an attack by my_shoot_class or an ability by the three-digit ability code.
 * Every projectile is spawned with PhotonNetwork.Instantiate and removed later by a DelayDestroy
 * coroutine. Update and Charge share movement_set, which switches between steering with the axes
 * and a fixed dash toward the cursor.
 */
using UnityEngine;
using Photon.Pun;
using System.Collections;
using UnityEngine.UI;
public class PlayerController : MonoBehaviour, IPunObservable
{
    /// <summary>
    /// Start gives this a per-class value, but reset overwrites it on every owned frame, so the
    /// Start value never lasts past the first Update.
    /// </summary>
    public float speed = 0f;
    /// <summary>
    /// Chooses the left-click attack in Update: 1 fires CmdShootRogue, 2 Melee, 3 CmdShootShotgun
    /// and 4 CmdShoot; any other value fires nothing.
    /// </summary>
    public float my_shoot_class = 0f;
    private PhotonView photonView;
    /// <summary>
    /// Minimum seconds between accepted clicks, compared against time_shot. It is derived from
    /// MenuData.main_player_class, not from my_shoot_class, and a zero or negative value means no
    /// wait at all.
    /// </summary>
    private float cooldown_shoot = 0f;
    /// <summary>
    /// Refilled on each accepted teleport press; it holds every object tagged Player, this one
    /// included.
    /// </summary>
    private GameObject [] player_array;
    private int player_random;
    /// <summary>
    /// The last plain melee hit this player spawned, kept so the next swing can remove it first;
    /// the shield from Melee(1) is never stored here.
    /// </summary>
    private GameObject melee_attack;
    private float time_shot = 0f;
    /// <summary>
    /// Starts at 10 in Awake and must exceed 10 before T works, so the first teleport is possible
    /// once a single frame has added its deltaTime.
    /// </summary>
    private float teleport_cooldown = 0f;
    public float speed_stat = 0f;
    public float bullet_cooldown_stat = 0f;
    /// <summary>
    /// Three-digit code read by abilities, Start and the shot methods; only 102, 202, 302, 402,
    /// 203, 303 and 403 trigger an ability, while 103 and 301 only change shots.
    /// </summary>
    public float ability = 0f;
    /// <summary>
    /// Numerator of the mana cost; Update divides it by a level-based value before comparing with
    /// mana.
    /// </summary>
    public float time_needed_ablity = 0f;
    public Sprite skin_daggers;
    public Sprite fireball;
    /// <summary>
    /// True means normal axis movement that faces the mouse; false means Update keeps pushing the
    /// body toward the cursor, as Charge uses it.
    /// </summary>
    public bool movement_set;
    void Awake() {
        teleport_cooldown = 10f;
        photonView=GetComponent<PhotonView>();
        // Registers this component with the PhotonView so its OnPhotonSerializeView takes part in
        // state sync.
        photonView.ObservedComponents.Add(this);
        //if this object != of who is playing
        if(!photonView.IsMine){//is enabled becomes false of the specific object
        // Disabling a copy owned by another client stops its Update and, because it happens in
        // Awake, its Start too, so only the owner reads input and moves.
        this.enabled=false;
        }
    }
    //at the start of the game
    void Start()
    {   
        // Set on every copy before the ownership check, but only the enabled owner's Update reads
        // it.
        movement_set=true;
        if(photonView.IsMine){
        // Per-class starting speed; reset replaces these numbers on the first owned frame.
        if(my_shoot_class == 1f)
        {
            speed=7f;
        }
         if(my_shoot_class == 2f)
        {
            speed=3f;
        }
        if(my_shoot_class == 3f)
        {
            speed=5f;
        }
         if(my_shoot_class == 4f)
        {
            speed=5f;
        }
         // This chain keys on MenuData's class, found by name each time, so a scene without an
         // object named MenuData throws here.
         if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==1)
         {
            cooldown_shoot=0.2f;
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==2)
         {
            cooldown_shoot=0.2f;
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==3)
         {
            cooldown_shoot=0.5f;
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==4)
         {
             // Class 4 gets a wider orthographic view, and a still wider one of 9 when its ability
             // code is 403.
             Camera.main.GetComponent<Camera>().orthographicSize=6;
            if(ability==403f)
            {
                Camera.main.GetComponent<Camera>().orthographicSize=9;
            }
            cooldown_shoot=0.3f;
         }
        
        // Hooks the owner's camera follow and the scene's health, mana and score UI onto this
        // player; each GameObject.Find needs an object with that exact name, or the chained call
        // throws.
        Camera.main.GetComponent<CameraMove>().setTarget(this.gameObject.transform);
        GetComponent<HealthBar>().slider=GameObject.Find("HealthSlider").GetComponent<Slider>();
        GetComponent<HealthBar>().Manaslider = GameObject.Find("ManaSlider").GetComponent<Slider>();
        GetComponent<HealthBar>().ScoreText = GameObject.Find("Enemies_killed").GetComponent<TMPro.TMP_Text>();
        }
        Debug.Log("Done setting up");
    }

    // Update is called once per frame
    void Update()
    {
        // Only the owner acts; the enabled check in Awake already makes this true for every copy
        // that reaches here.
        if (photonView.IsMine)
        {
            // Runs before anything reads speed or cooldown_shoot, so level-ups take effect the
            // same frame.
            reset();
            //cooldown for using other players as teleportation device
            teleport_cooldown+=Time.deltaTime;
            //to make sure they dont slide
        this.GetComponent<Rigidbody2D>().velocity=new Vector3(0,0,0);
        // Keeps counting while the button is up, so a click after a long pause fires at once.
        time_shot+=Time.deltaTime;
        // GetMouseButtonDown is true only on the press frame, so holding the button fires a single
        // shot. time_shot resets whenever this passes, even for a class that fires nothing.
        if(Input.GetMouseButtonDown(0) && time_shot>cooldown_shoot)
        {
            if(my_shoot_class==1f)
            {
            CmdShootRogue();
            }
            if(my_shoot_class==2f)
            {
            Melee(0);
            }
            if(my_shoot_class==3f)
            {
            CmdShootShotgun(0);
            }
             if(my_shoot_class==4f)
            {
            CmdShoot(0);
            }
            time_shot=0f;

        }
        // Teleport acts on key release and lands this player on a random Player-tagged object's
        // position.
        if(Input.GetKeyUp(KeyCode.T))
        {
            if(teleport_cooldown>10f)
            {
            player_array=GameObject.FindGameObjectsWithTag("Player");
            // With only this player in the list there is no target, so the cooldown is kept as it
            // was; with an empty list this is also skipped.
            if(player_array.Length != 1)
            {
            teleport_cooldown=0f;
            // Random.Range on floats includes both ends and the result is rounded: with 3 players,
            // Range(0,2) gives 0, 1 or 2, with the end indexes about half as likely as 1. This
            // player itself can be picked, which moves it nowhere.
            player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length-1));
            GetComponent<Transform>().position=player_array[player_random].transform.position;
            }
            }
        }
        // Ability cost is time_needed_ablity / (7 + level/3): with 30 and level 6 the divisor is 9
        // and the cost is about 3.33. Mana must be strictly above it, and it is deducted after
        // abilities runs, even when the code matches no ability.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            if(GetComponent<HealthBar>().mana>time_needed_ablity/(7+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/3))
            {
                abilities();
                GetComponent<HealthBar>().mana-=time_needed_ablity/(7+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/3);
            }
        }
        //making sure you dont slide when the movement is set
        if(movement_set==true)
        {
            //also making you face the mouse
        FaceMouse();
        //just your regular movemnt
        Vector3 movement_x = new Vector3(Input.GetAxis("Horizontal"), 0, 0);
        // The two axes are applied as separate steps, so a diagonal moves at up to about 1.41
        // times speed.
        Vector3 movement_y = new Vector3(0,Input.GetAxis("Vertical"), 0);
        transform.position += movement_x * Time.deltaTime * speed;
        transform.position += movement_y * Time.deltaTime * speed;
        }
        //for parts where you fall in a directlon and cant move
        else
        {
            // Dash branch: turns the player toward the cursor and sets a velocity along it each
            // frame, after the zeroing at the top of Update, so the dash keeps going until Charge
            // restores movement.
            Vector3 mousePos = Input.mousePosition;
                mousePos.z = 0f;
                //Transform the mouse poisitions from screen to world
                mousePos = Camera.main.ScreenToWorldPoint(mousePos);

                mousePos -= transform.position;
                // Atan2 gives the cursor's angle from the x axis; subtracting 90 degrees makes the
                // local up axis, the facing direction used by every shot, point at the cursor.
                transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(mousePos.y, mousePos.x) * Mathf.Rad2Deg - 90);
                movement_set=false;
                //charge with the rotation
                this.GetComponent<Rigidbody2D>().velocity=transform.up*(10+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level);
        }
    }
    }
    //shooting for shotgun and assasin
    void CmdShoot(int skin)
    {
                // instantiationData[0] stays null unless skin is 1. Photon passes it on, so other
                // clients receive the skin flag.
                object[] instantiationData = new object[1];
                //additional info for abilities that just change color
                if(skin==1)
                {
                // 2 is the value sent to other clients for the skin 1 fireball.
                instantiationData[0]=2;
                }
                // Prefabs load from Resources under PhotonPrefabs; the rotation is identity, so
                // direction comes only from the velocity set below.
                GameObject projectile1=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0, instantiationData);  
                //different scaling based on if skin or not
                if(skin==0)
                {
                // Speed grows with level and bullet stat: level 9 and bullet_cooldown_stat 10 give
                // 25 + 3 × 2 = 31 units per second, along the player's facing.
                projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * (25+ GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/3f*(bullet_cooldown_stat/5));
                StartCoroutine(DelayDestroy(projectile1,0.7f));
                }
                if(skin==1)
                {
                    // Fireball, from ability 302: slower, smaller, with sprite and color set on
                    // this client and marked through SyncBullet and EnemyAI type 1.
                    projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * 15;
                    projectile1.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                    projectile1.GetComponent<SpriteRenderer>().color=Color.white;
                    projectile1.GetComponent<SyncBullet>().bullet_sprite=2;
                    projectile1.GetComponent<SpriteRenderer>().sprite=fireball;
                    projectile1.GetComponent<EnemyAI>().type=1;
                    StartCoroutine(DelayDestroy(projectile1,0.4f));
                }
                if(skin==2)
                {
                     // Long-range shot from ability 403: fast and kept for 3 seconds instead of
                     // 0.7.
                     projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * 30;
                     projectile1.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,0.1f);
                    StartCoroutine(DelayDestroy(projectile1,3f));
                }
    }
    //like cmdshoot but spawn two different bullets
    void CmdShootRogue()
    {
                //2 diferent projectiles
                GameObject projectile1=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-0.5f,transform.position.y-0.5f,transform.position.z), Quaternion.identity, 0);
                // The two bullets sit half a unit down-left and up-right of the player and fly in
                // parallel along its facing.
                GameObject projectile2=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x+0.5f,transform.position.y+0.5f,transform.position.z), Quaternion.identity, 0);
                // Bonus is level/4 × stat/5: level 8 and stat 10 give 25 + 2 × 2 = 29.
                projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * (25+ GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile2.GetComponent<Rigidbody2D>().velocity = transform.up * (25+ GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                //skin implementation
                if(ability==103f)
                {
                    // With ability 103 only the first bullet is changed.
                    projectile1.GetComponent<EnemyAI>().type=2;  
                }
                StartCoroutine(DelayDestroy(projectile2,0.4f));     
                StartCoroutine(DelayDestroy(projectile1,0.4f));    

    }
    /// <summary>
    /// Spawns a hit object a third of the way from the player toward the cursor: a cursor 3 units
    /// right puts it 1 unit right. Skin 0 is the normal attack and skin 1 the shield ability.
    /// </summary>
    void Melee(int skin)
    {
            // Only x and y of this vector are used later for placement, after the z reset below.
            Vector3 mousePos = Input.mousePosition;
                mousePos.z = 0f;
                //Transform the mouse poisitions from screen to world
                mousePos = Camera.main.ScreenToWorldPoint(mousePos);

                mousePos -= transform.position;
                
                // Only one melee hit of this player exists at a time. The last one it spawned is
                // destroyed before a new one spawns.
                if(melee_attack!=null)
                {
                // A fresh swing removes the previous plain hit before its 0.4 seconds run out, so
                // rapid clicks never stack hits.
                PhotonNetwork.Destroy(melee_attack);
                }
                //different sprites for skins
                if(skin==0)
                {
                GameObject projectile1 = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","Melee_attack"), transform.position+mousePos/3, this.transform.rotation, 0);
                // Flattens the spawn onto z = 0.
                projectile1.GetComponent<Transform>().position= new Vector3(projectile1.GetComponent<Transform>().position.x,projectile1.GetComponent<Transform>().position.y,0);
                // Size grows additively with level and stat: level 20 and stat 10 add 0.1 × 2 =
                // 0.2 to x and y.
                projectile1.GetComponent<Transform>().localScale+= new Vector3(GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/200f*(bullet_cooldown_stat/5),GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/200f*(bullet_cooldown_stat/5),0);
                // Stored only after spawning, so the check above always sees the previous swing.
                melee_attack=projectile1;
                StartCoroutine(DelayDestroy(projectile1,0.4f));
                }
                if(skin==1)
                {
                // The shield is not stored in melee_attack, so later swings do not remove it; it
                // lasts 2 seconds and is turned to face the cursor.
                GameObject projectile1 = PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","knight_shield"), transform.position+mousePos/3, this.transform.rotation, 0);
                projectile1.GetComponent<Transform>().position= new Vector3(projectile1.GetComponent<Transform>().position.x,projectile1.GetComponent<Transform>().position.y,0);
                Vector3 mousePos1 = Input.mousePosition;
                mousePos1 = Camera.main.ScreenToWorldPoint(mousePos1);
                Vector2 direction = new Vector2(mousePos1.x - transform.position.x, mousePos1.y - transform.position.y);
                projectile1.transform.up=direction;
                projectile1.GetComponent<Transform>().localScale= new Vector3(0.5f,0.5f,1);
                StartCoroutine(DelayDestroy(projectile1,2f));
                }
    }
    //for shotgun
   void CmdShootShotgun(int skin)
    {
             //additional sprite change
             object[] instantiationData = new object[1];
             //depending on what skin shotgun ablities will have
            if(ability==302f && skin!=1)
             {
                // instantiationData carries the variant to other clients: 302 gives 1, 301 gives
                // 0, 303 gives 4 and skin 1 gives 3; any other code leaves it null.
                instantiationData[0]=1;
             }
            if(skin==1)
             {
                // Skin 1 comes from ability 102 and takes priority, since the ability checks all
                // exclude skin 1.
                instantiationData[0]=3;
             }
             if(ability==301f && skin!=1)
             {
                instantiationData[0]=0;
             }
             if(ability==303f && skin!=1)
             {
                instantiationData[0]=4;
             }
                //7 different bulelts with different velocities and offsets
                GameObject projectile1=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-Random.Range(0,1f),transform.position.y-Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile2=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-Random.Range(0.2f,1),transform.position.y-Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile3=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-Random.Range(0.1f,1.01f),transform.position.y-Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile4=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-Random.Range(0.02f,1),transform.position.y-Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile5=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x-Random.Range(0.03f,1),transform.position.y-Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile6=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x+Random.Range(0.04f,1),transform.position.y+Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                GameObject projectile7=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), new Vector3(transform.position.x+Random.Range(0.05f,1),transform.position.y+Random.Range(0,1f),transform.position.z), Quaternion.identity, 0,instantiationData);
                // Only projectile1's speed lacks the level bonus.
                projectile1.GetComponent<Rigidbody2D>().velocity = projectile1.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.01f,3));
                // Each pellet gets 15 plus a random spread of about ±3 plus the level bonus, all
                // along the player's facing, so pellets differ in reach, not direction.
                projectile2.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.02f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile3.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.03f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile4.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.04f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile5.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.05f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile6.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.06f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                projectile7.GetComponent<Rigidbody2D>().velocity = transform.up*(15+Random.Range(-3.07f,3)+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/4f*(bullet_cooldown_stat/5));
                //additional math for one of the ablities
                if(ability==302f && skin!=1)
                {
                 // Turning the pellets afterwards only rotates their sprites; the velocity already
                 // set above is not changed by setting transform.up.
                 Vector3 mousePos1 = Input.mousePosition;
                mousePos1 = Camera.main.ScreenToWorldPoint(mousePos1);
                Vector2 direction = new Vector2(mousePos1.x - transform.position.x, mousePos1.y - transform.position.y);
                projectile1.transform.up=direction;
                projectile2.transform.up=direction;
                projectile3.transform.up=direction;
                projectile4.transform.up=direction;
                projectile5.transform.up=direction;
                projectile6.transform.up=direction;
                projectile7.transform.up=direction;
                // 1 matches the instantiationData value this ability sent.
                projectile1.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile2.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile3.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile4.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile5.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile6.GetComponent<SyncBullet>().bullet_sprite=1;
                projectile7.GetComponent<SyncBullet>().bullet_sprite=1;
                }
                if(ability==303f && skin!=1)
                {
                // Same marking for 303, matching the value 4 sent at spawn.
                projectile1.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile2.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile3.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile4.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile5.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile6.GetComponent<SyncBullet>().bullet_sprite=4;
                projectile7.GetComponent<SyncBullet>().bullet_sprite=4;
                }
                //rewriting a lot of sprites for skin
                if(skin==1)
                {
                // Dagger skin: pellets face the cursor and carry the dagger sprite; all but the
                // first are shrunk to 0.1, and the first keeps the prefab scale.
                Vector3 mousePos1 = Input.mousePosition;
                mousePos1 = Camera.main.ScreenToWorldPoint(mousePos1);
                Vector2 direction = new Vector2(mousePos1.x - transform.position.x, mousePos1.y - transform.position.y);
                projectile1.transform.up=direction;
                projectile2.transform.up=direction;
                projectile3.transform.up=direction;
                projectile4.transform.up=direction;
                projectile5.transform.up=direction;
                projectile6.transform.up=direction;
                projectile7.transform.up=direction;
                projectile2.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                projectile3.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                projectile4.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                projectile5.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                projectile6.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);
                projectile7.GetComponent<Transform>().localScale= new Vector3(0.1f,0.1f,1);

                projectile1.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile2.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile3.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile4.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile5.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile6.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile7.GetComponent<SpriteRenderer>().sprite=skin_daggers;
                projectile1.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile2.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile3.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile4.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile5.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile6.GetComponent<SyncBullet>().bullet_sprite=3;
                projectile7.GetComponent<SyncBullet>().bullet_sprite=3;
                // Daggers last 1 second against 0.4 for normal pellets, so they fly farther.
                StartCoroutine(DelayDestroy(projectile1,1f));
                StartCoroutine(DelayDestroy(projectile2,1f));
                StartCoroutine(DelayDestroy(projectile3,1f));
                StartCoroutine(DelayDestroy(projectile4,1f));
                StartCoroutine(DelayDestroy(projectile5,1f));
                StartCoroutine(DelayDestroy(projectile6,1f));
                StartCoroutine(DelayDestroy(projectile7,1f));
                }
                else
                {
                StartCoroutine(DelayDestroy(projectile1,0.4f));
                StartCoroutine(DelayDestroy(projectile2,0.4f));
                StartCoroutine(DelayDestroy(projectile3,0.4f));
                StartCoroutine(DelayDestroy(projectile4,0.4f));
                StartCoroutine(DelayDestroy(projectile5,0.4f));
                StartCoroutine(DelayDestroy(projectile6,0.4f));
                StartCoroutine(DelayDestroy(projectile7,0.4f));
                }
    }
    //feature used in shooting thta deletes object after a delay
     public IEnumerator DelayDestroy(GameObject objectToDestroy, float delay)
    {
        // Waits in scaled game time.
        yield return new WaitForSeconds(delay);
        //added some error handling
        if(objectToDestroy!=null)
        {
        // The null check relies on Unity's overloaded comparison, which also treats an object
        // destroyed earlier, for example a melee hit replaced by a new swing, as null.
        PhotonNetwork.Destroy(objectToDestroy);
        }

    }
    //face mouse used in movement
     void FaceMouse()
     {
          // The mouse z stays 0, which suits the orthographic camera set up in Start.
          Vector3 mousePos = Input.mousePosition;
                //Transform the mouse poisitions from screen to world
                mousePos = Camera.main.ScreenToWorldPoint(mousePos);
                //the up or -y position will now face the mouse
                Vector2 direction = new Vector2(mousePos.x - transform.position.x, mousePos.y - transform.position.y);
                // Setting up rotates the player about z so its facing points at the cursor.
                transform.up = direction;
     }
     //for after assasin,that demonstrates a quick way to shoot
    IEnumerator CmdQuickShoot()
    {
                // Ability 402: five bullets 0.2 seconds apart, so the burst spans 0.8 seconds;
                // each reads the position and facing at its own spawn, so the stream follows the
                // player as it turns and moves.
                GameObject projectile=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                projectile.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                StartCoroutine(DelayDestroy(projectile,0.4f));
                yield return new WaitForSeconds(0.2f);
                GameObject projectile1=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                StartCoroutine(DelayDestroy(projectile1,0.4f));
                yield return new WaitForSeconds(0.2f);
                GameObject projectile2=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                projectile2.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                StartCoroutine(DelayDestroy(projectile2,0.4f));
                yield return new WaitForSeconds(0.2f);
                GameObject projectile3=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                projectile3.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                StartCoroutine(DelayDestroy(projectile3,0.4f));
                yield return new WaitForSeconds(0.2f);
                GameObject projectile4=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                projectile4.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                StartCoroutine(DelayDestroy(projectile4,0.4f));

    }
    //recomputing stats from the level every frame
    void reset()
    {
        //adding additional stat
        if(my_shoot_class == 1f)
        {
            // Speed scales with level: speed_stat 5 at level 10 gives 5 + 2 × 1 = 7.
            speed=speed_stat+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/5f*(speed_stat/5);
        }
         if(my_shoot_class == 2f)
        {
             speed=speed_stat+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/5f*(speed_stat/5);
        }
        if(my_shoot_class == 3f)
        {
             speed=speed_stat+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/5f*(speed_stat/5);
        }
         if(my_shoot_class == 4f)
        {
            // Class 4 has a base of 5 and half the level scaling: speed_stat 5 at level 10 gives 5
            // + 1 × 1 = 6.
            speed=5f+GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/10f*(speed_stat/5);
        }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==1)
         {
            // Class 1 cooldown shrinks with both level and stat: level 15 and stat 5 give 0.4 −
            // 0.1 − 0.1 = 0.2 seconds.
            cooldown_shoot=0.4f-GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/150f-(bullet_cooldown_stat/50);
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==2)
         {
            // The brackets subtract the stat inside, so it adds to the cooldown here: level 15 and
            // stat 5 give 0.4 − (0.1 − 0.1) = 0.4 seconds. Classes 3 and 4 use the same form.
            cooldown_shoot=0.4f-(GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/150f-(bullet_cooldown_stat/50));
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==3)
         {
            cooldown_shoot=0.7f-(GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/90f-(bullet_cooldown_stat/50));
         }
        if(GameObject.Find("MenuData").GetComponent<MenuData>().main_player_class==4)
         {
            cooldown_shoot=0.5f-(GameObject.Find("LevelManager").GetComponent<LevelPlayer>().level/200f-(bullet_cooldown_stat/50));
         }

    }
    //used for assassin ability, where you jump towards a direction and cant move
    IEnumerator Charge(float delay)
    {
        // For the delay Update runs its dash branch, pushing along the cursor direction at 10 +
        // level each frame.
        movement_set=false;
        yield return new WaitForSeconds(delay);
        // Zeroes the dash speed before axis movement resumes.
        this.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
        movement_set=true;
    }
    void Explosion()
    {
                 // Ability 303: twelve blue bullets from the player's centre. The first four go
                 // up, right, left and down at 10; bullets 5 to 8 and 9 to 12 each repeat those
                 // directions at 7, so pairs overlap.
                 GameObject projectile1=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile1.GetComponent<Rigidbody2D>().velocity = transform.up * 10;
                 projectile1.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile1,0.4f));
                GameObject projectile2=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile2.GetComponent<Rigidbody2D>().velocity = transform.right * 10;
                 projectile2.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile2,0.4f));
                GameObject projectile3=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile3.GetComponent<Rigidbody2D>().velocity = -transform.right * 10;
                 projectile3.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile3,0.4f));
                GameObject projectile4=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile4.GetComponent<Rigidbody2D>().velocity = -transform.up * 10;
                 projectile4.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile4,0.4f));
                GameObject projectile5=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile5.GetComponent<SpriteRenderer>().color=Color.blue;
                 projectile5.GetComponent<Rigidbody2D>().velocity = transform.up * 7;
                StartCoroutine(DelayDestroy(projectile5,0.4f));
                GameObject projectile6=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile6.GetComponent<SpriteRenderer>().color=Color.blue;
                 projectile6.GetComponent<Rigidbody2D>().velocity = transform.right * 7;
                StartCoroutine(DelayDestroy(projectile6,0.4f));
                GameObject projectile7=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile7.GetComponent<Rigidbody2D>().velocity = -transform.right * 7;
                 projectile7.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile7,0.4f));
                GameObject projectile8=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile8.GetComponent<Rigidbody2D>().velocity = -transform.up * 7;
                 projectile8.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile8,0.4f));
                GameObject projectile9=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile9.GetComponent<SpriteRenderer>().color=Color.blue;
                 projectile9.GetComponent<Rigidbody2D>().velocity = transform.up * 7;
                StartCoroutine(DelayDestroy(projectile9,0.4f));
                GameObject projectile10=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile10.GetComponent<SpriteRenderer>().color=Color.blue;
                 projectile10.GetComponent<Rigidbody2D>().velocity = transform.right * 7;
                StartCoroutine(DelayDestroy(projectile10,0.4f));
                GameObject projectile11=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile11.GetComponent<Rigidbody2D>().velocity = -transform.right * 7;
                 projectile11.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile11,0.4f));
                GameObject projectile12=PhotonNetwork.Instantiate(System.IO.Path.Combine("PhotonPrefabs","bullet"), transform.position, Quaternion.identity, 0);
                 projectile12.GetComponent<Rigidbody2D>().velocity = -transform.up * 7;
                 projectile12.GetComponent<SpriteRenderer>().color=Color.blue;
                StartCoroutine(DelayDestroy(projectile12,0.4f));
                // All twelve get EnemyAI type 1, which CmdShoot also sets on the fireball.
                projectile1.GetComponent<EnemyAI>().type=1;  
                projectile2.GetComponent<EnemyAI>().type=1;  
                projectile3.GetComponent<EnemyAI>().type=1;  
                projectile4.GetComponent<EnemyAI>().type=1;  
                projectile5.GetComponent<EnemyAI>().type=1;  
                projectile6.GetComponent<EnemyAI>().type=1;  
                projectile7.GetComponent<EnemyAI>().type=1;  
                projectile8.GetComponent<EnemyAI>().type=1;  
                projectile9.GetComponent<EnemyAI>().type=1;  
                projectile10.GetComponent<EnemyAI>().type=1;  
                projectile11.GetComponent<EnemyAI>().type=1;  
                projectile12.GetComponent<EnemyAI>().type=1;  
    }
    /// <summary>
    /// Maps each code to one ability; several codes can share a method with different skins, and
    /// unmatched codes do nothing.
    /// </summary>
    void abilities()
    {
        if(ability==102f)
        {
            CmdShootShotgun(1);
        }
        if(ability==202f)
        {
            Melee(1);
        }
        if(ability==302f)
        {
            CmdShoot(1);
        }
        if(ability==402f)
        {
            StartCoroutine(CmdQuickShoot());
        }
        if(ability==203f)
        {
              StartCoroutine(Charge(1f));
        }
        if(ability==303f)
        {
            Explosion();
        }
        if(ability==403f)
        {
            CmdShoot(2);
        }
    }
/// <summary>
/// The owner writes position then rotation; readers must take them in that same order and types, or
/// the casts fail.
/// </summary>
public void OnPhotonSerializeView(PhotonStream stream,PhotonMessageInfo info){
        if(stream.IsWriting){
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }else{
            transform.position = (Vector3)stream.ReceiveNext();
            transform.rotation = (Quaternion)stream.ReceiveNext();
        }
    }

}
