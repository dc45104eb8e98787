/*
 * Fills a shared stats panel with fixed text for one subclass while the mouse is over this
 * object's collider, and hides the panel when the mouse leaves. Start looks up the MenuData object
 * once. Unity then calls OnMouseOver on each frame the pointer stays over the collider, so the six
 * texts are rewritten and Stats is set active every frame. The main_player_class from MenuData,
 * together with this instance's sub_classes_display, picks one of twelve fixed rows of stat
 * strings. OnMouseExit only deactivates Stats, so several hover targets can share one panel and
 * its texts.
 */
using UnityEngine;
using TMPro;
public class OnHover : MonoBehaviour
{
    // GameObject that holds all the stats
    public GameObject Stats;

    // stat text variables
    public TMP_Text health_text;
    public TMP_Text DamageStat_text;
    public TMP_Text AttackSpeed_text;
    /// <summary>
    /// Start replaces this with a lookup of the scene object named MenuData, so any value assigned
    /// in the Inspector is overwritten. OnMouseOver reads that object's MenuData component on every
    /// call.
    /// </summary>
    public GameObject maindata;
    public TMP_Text Speed_text;
    public TMP_Text Ability_text;
    /// <summary>
    /// Set per instance to choose which subclass row (1, 2 or 3) this hover target shows within the
    /// current main class. Any other value leaves the texts unchanged.
    /// </summary>
    public int sub_classes_display;
    public TMP_Text Ability_type_text;


    // Start is called before the first frame update
    public void Start()
    {
        //reference to MenuData GameObject
        maindata = GameObject.Find("MenuData");
    }

    // Once you hover over stat Symbol it will run this code
    private void OnMouseOver()
    {
        
        // Rogue Subclasses
        if (maindata.GetComponent<MenuData>().main_player_class == 1)
        {
            // Rogue
            if (sub_classes_display == 1)
            {
                // Stats are written as fixed strings, not numbers, so values such as "1.5" or
                // "6.5" appear exactly as typed and nothing is computed.
                health_text.text = "2";
                DamageStat_text.text = "6";
                AttackSpeed_text.text = "7";
                Speed_text.text = "8";
                Ability_text.text = "Agility";
                Ability_type_text.text = "Passive:";
            }

            // Ninja
            if (sub_classes_display == 2)
            {
                // Each branch sets all six texts. The order of assignments differs between
                // branches, which has no effect on what is displayed.
                health_text.text = "1.5";
                DamageStat_text.text = "7";
                Ability_text.text = "Multi Daggers";
                Ability_type_text.text = "Ability:";
                AttackSpeed_text.text = "5";
                Speed_text.text = "5";
            }

            // Assassin
            if (sub_classes_display == 3)
            {
                health_text.text = "0.5";
                DamageStat_text.text = "8";
                Ability_text.text = "Poison";
                Ability_type_text.text = "Passive:";
                AttackSpeed_text.text = "6";
                Speed_text.text = "8";
            }
        }

        // Knight Subclasses
        if (maindata.GetComponent<MenuData>().main_player_class == 2)
        {
            // Knight
            if (sub_classes_display == 1)
            {
                // For example, main_player_class 2 with sub_classes_display 1 lands here and shows
                // health 7, damage 4, attack speed 7, speed 4 and the passive Healthy.
                health_text.text = "7";
                DamageStat_text.text = "4";
                AttackSpeed_text.text = "7";
                Speed_text.text = "4";
                Ability_text.text = "Healthy";
                Ability_type_text.text = "Passive:";
            }

            // Templar
            if(sub_classes_display == 2)
            {
                health_text.text = "9";
                DamageStat_text.text = "3";
                Ability_text.text = "Barrier";
                Ability_type_text.text = "Ability:";
                AttackSpeed_text.text = "7";
                Speed_text.text = "2";
            }

            // Crusader
            if (sub_classes_display == 3)
            {
                health_text.text = "5";
                DamageStat_text.text = "6";
                Ability_text.text = "Charge!";
                Ability_type_text.text = "Ability:";
                AttackSpeed_text.text = "7";
                Speed_text.text = "5";
            }
        }

        // Wizard Subclasses
        if (maindata.GetComponent<MenuData>().main_player_class == 3)
        {
            // Wizzard
            if (sub_classes_display == 1)
            {
                // The class and subclass checks are separate if statements rather than else-if.
                // Each value is a single integer per call, so at most one branch matches.
                health_text.text = "7";
                DamageStat_text.text = "8";
                AttackSpeed_text.text = "2";
                Speed_text.text = "5";
                Ability_text.text = "Slow and Steady";
                Ability_type_text.text = "Passive:";
            }

            //Pyromancer
            if (sub_classes_display == 2)
            {
                health_text.text = "4";
                DamageStat_text.text = "8";
                AttackSpeed_text.text = "7";
                Speed_text.text = "4";
                Ability_text.text = "Fireball";
                Ability_type_text.text = "Ability:";
            }

            // Galactic Wizzard
            if (sub_classes_display == 3)
            {
                health_text.text = "6";
                DamageStat_text.text = "7";
                AttackSpeed_text.text = "5";
                Speed_text.text = "4";
                Ability_text.text = "Explosion";
                Ability_type_text.text = "Ability:";
            }
        }

        // Archer subclasses
        if (maindata.GetComponent<MenuData>().main_player_class == 4)
        {
            // Archer
            if(sub_classes_display == 1)
            {
                health_text.text = "5";
                DamageStat_text.text = "8";
                AttackSpeed_text.text = "4";
                Speed_text.text = "5";
                Ability_text.text = "Steady Aim";
                Ability_type_text.text = "Passive:";
            }

            // Hunter
            if (sub_classes_display == 2)
            {
                health_text.text = "6";
                DamageStat_text.text = "4";
                AttackSpeed_text.text = "5";
                Speed_text.text = "6.5";
                Ability_text.text = "Quickshot";
                Ability_type_text.text = "Ability:";

            }

            // Sniper
            if (sub_classes_display == 3)
            {
                // If main_player_class is outside 1 to 4, or sub_classes_display is outside 1 to
                // 3, no branch runs. Stats is still activated below and shows whatever texts were
                // last written.
                health_text.text = "3";
                DamageStat_text.text = "8";
                AttackSpeed_text.text = "4";
                Speed_text.text = "6";
                Ability_text.text = "One shot";
                Ability_type_text.text = "Ability:";
            }
        }

        // make the stats Gameobject visible
        Stats.SetActive(true);
    }

    // once you move your mouse away it will make Stats gameObject invisible
    private void OnMouseExit()
    {
        // Hiding only toggles visibility. The texts keep their last values until the next hover
        // overwrites them.
        Stats.SetActive(false);
    }
}
