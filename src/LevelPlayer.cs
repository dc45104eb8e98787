/*
 * Keeps the level and experience that EnemyMoves adds to and that EnemyAI and HealthBar read, and
 * shows level, soul count and experience progress. Each frame it refreshes the texts and the
 * slider, then levels up at most once if experience has reached the threshold.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Photon;
using Photon.Pun;
using Photon.Realtime;
public class LevelPlayer : MonoBehaviour
{
    public TMP_Text LevelText;

    public Slider experience_slider;

    public int level;
    public float experience;
    public float experienceToNextLevel;
    public float damage_stat;
    public float souls;
    GameObject[] player_array;
    public GameObject particle_level;

    public int soul;

    public TMP_Text SoulText;
    void Start()
    {
        souls = 0;
        level = 0;
        experience = 0;
        experienceToNextLevel = 40;
    }

    // Update is called once per frame
    void Update()
    {
        setSoul();
        setExp();
        ComputeExp();
    }
    void setSoul()
    {
        if (SoulText != null)
        {
            SoulText.text = "" + soul;
        }
    }
    void ComputeExp()
    {
        // Levelling stops at 20. Each level-up fully heals every Player-tagged object, and
        // leftover experience carries over.
        if (experience >= experienceToNextLevel && level < 20)
        {
            player_array = GameObject.FindGameObjectsWithTag("Player");
            for (int j = 0; j < player_array.Length; j++)
            {
                player_array[j].GetComponent<HealthBar>().health = 1;
                GameObject spawnedParticle = Instantiate(particle_level, player_array[j].GetComponent<Transform>().position, Quaternion.identity);
                Destroy(spawnedParticle, 4);
            }
            level++;
            experience -= experienceToNextLevel;
            // Thresholds grow by 28% per level: 40, then 51.2, then 65.536, and so on.
            experienceToNextLevel *= 1.28f;
        }
    }

    void setExp()
    {
        if (LevelText != null)
        {
            LevelText.text = "" + level;
            if (level > 19)
            {
                LevelText.text = "Max";
            }
        }
        if (experience_slider != null)
        {
            // The slider shows the fraction of the current threshold earned, e.g. 20 of 40 gives
            // 0.5.
            experience_slider.value = experience / experienceToNextLevel;
        }

    }
}
