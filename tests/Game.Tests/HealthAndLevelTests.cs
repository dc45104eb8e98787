/*
 * Checks the player's health, mana and level rules through the Play helpers: experience turning
 * into levels that heal every player, the cap at level 20, contact damage by enemy kind, health
 * stat and level, the window after a hit, mana refill, health regeneration, and the return to the
 * menu on death. The rows and waits carry the game's numbers, so a change to a rate or delay in
 * the game shows up here.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class HealthAndLevelTests
{
    [Fact]
    public void ExperienceRaisesTheLevelAndHealsEveryPlayer()
    {
        Quiet(1, 1);
        GameObject other = PhotonView.InstantiateRemote("PhotonPrefabs/PhotonPlayer", new Vector3(0f, 0f), Quaternion.identity, new object[] { 101 });
        other.GetComponent<HealthBar>().health = 0.3f;
        Health.health = 0.5f;
        // 45 experience is expected to buy level 1 at 40, leaving 5, with 51.2 needed for the next
        // level and the slider at 5 / 51.2. Both players heal to full, and each gets a level
        // particle.
        Level.experience = 45f;
        Do("wait 0.04");
        Assert.Equal(1, Level.level);
        Near(5, Level.experience);
        Near(51.2, Level.experienceToNextLevel);
        Assert.Equal((1f, 1f), (Health.health, other.GetComponent<HealthBar>().health));
        Assert.Equal(2, Count("particle_level(Clone)"));
        Assert.Equal("1", Level.LevelText.text);
        Near(5 / 51.2, Level.experience_slider.value);
    }

    [Fact]
    public void LevelsComeOneAFrameUpToTwentyWhichShowsMax()
    {
        Quiet(1, 1);
        // 100 experience is spent one level a frame: 100 - 40 = 60 after the first step and 60 -
        // 51.2 = 8.8 after the second. The third step adds no level, since 8.8 falls short.
        Level.experience = 100f;
        Engine.Step();
        Assert.Equal(1, Level.level);
        Engine.Step();
        Assert.Equal(2, Level.level);
        Near(8.8, Level.experience, 0.01);
        Engine.Step();
        Assert.Equal(2, Level.level);
        Level.level = 19;
        Engine.Step();
        Assert.Equal("19", Level.LevelText.text);
        // Even a huge amount stops at level 20, where the text reads Max instead of a number.
        Level.experience = 1e9f;
        Do("wait 0.1");
        Assert.Equal(20, Level.level);
        Assert.Equal("Max", Level.LevelText.text);
    }

    [Fact]
    public void ContactHurtsManaRefillsAndDeathReturnsToTheMenu()
    {
        Quiet(1, 3);
        Do("wait 0.5");
        Health.mana = 0.5f;
        // Touching enemy1 costs 0.195 health and leaves the enemy at -1 health. A second later
        // mana is up by 51 × 0.002, and both sliders show the new values.
        GameObject enemy = Enemy("enemy1", 0f, 0f);
        Engine.Step();
        Near(1 - 0.195, Health.health);
        Assert.Equal(-1f, enemy.GetComponent<EnemyMoves>().Health);
        Do("wait 1");
        Near(0.5 + 51 * 0.002, Health.mana);
        Assert.Equal((Health.health, Health.mana), (Get<Slider>("HealthSlider").value, Get<Slider>("ManaSlider").value));
        // Health 0 logs Dead, leaves the room and reloads the menu with the class choice reset to
        // 0.
        Health.health = 0f;
        Do("wait 0.1");
        Assert.Contains("Dead", Log.ToString());
        Assert.False(PhotonNetwork.InRoom);
        Assert.NotNull(GameObject.Find("NameInput"));
        Assert.Equal(0, Get<MenuData>("MenuData").total_player_class);
    }

    [Theory]
    [InlineData("boss1", 2, 10, 0.3333)]
    [InlineData("boss1", 4, 20, 0.04)]
    [InlineData("enemy6", 4, 19, 0.04)]
    [InlineData("enemy4", 7, 0, 0.2667)]
    [InlineData("boss2", 9, 20, 0.04)]
    [InlineData("enemy1", 2, 0, 0.18)]
    [InlineData("enemy1", 5, 13, 0.0735)]
    [InlineData("enemy1", 9, 20, 0.02)]
    public void ContactCostsHealthByKindStatAndLevel(string kind, float stat, int level, double loss)
    {
        Quiet(1, 1);
        Do("wait 0.5");
        Health.health_stat = stat;
        Level.level = level;
        // Bosses are expected to survive a contact and other kinds not. For example, enemy1 with
        // stat 2 at level 0 costs 0.18 health.
        GameObject enemy = Enemy(kind, 0f, 0f);
        Engine.Step();
        Near(1 - loss, Health.health);
        Assert.Equal(kind.StartsWith("boss"), enemy.GetComponent<EnemyMoves>().Health > 0f);
    }

    [Fact]
    public void AHitGivesAWindowThatALowHealthStatDoubles()
    {
        Quiet(1, 1);
        Do("wait 0.5");
        Health.health_stat = 2f;
        // With stat 2, the player is expected to take no more damage from the boss for over 0.9 s
        // after the first hit, and to take damage again by 1.1 s.
        Enemy("boss3", 0f, 0f);
        Engine.Step();
        float first = Health.health;
        Assert.True(first < 1f);
        Do("wait 0.9");
        Assert.Equal(first, Health.health);
        Do("wait 0.2");
        Assert.True(Health.health < first);
    }

    [Theory]
    [InlineData(2, 5, 0.2)]
    [InlineData(5, 8, 0.1)]
    public void HealthRegeneratesAfterQuietSeconds(float stat, double quiet, double gain)
    {
        Quiet(1, 1);
        Health.health_stat = stat;
        Health.health = 0.5f;
        // Invariant keeps a decimal point in the wait command whatever the culture. Health must
        // not move before quiet - 0.3 s and must rise by the gain within 0.4 s more: with stat 2,
        // from 0.5 to 0.7 by 5.1 s.
        Do(System.FormattableString.Invariant($"wait {quiet - 0.3}"));
        Assert.Equal(0.5f, Health.health);
        Do("wait 0.4");
        Near(0.5 + gain, Health.health);
    }
}
