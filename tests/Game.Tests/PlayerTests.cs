/*
 * Plays whole games from the menu through Play's Game and Quiet helpers and checks the player
 * frame by frame. It covers the spawn and instantiation code, per-class stats and looks, copies
 * kept in step by serialising one PhotonView into another, the camera and minimap, movement,
 * attacks, cooldowns, abilities that cost mana, teleport and shot lifetimes. Quiet removes the
 * spawners so that only the enemies a test places are in play. New collects the objects an action
 * creates over the frames that follow it. Timed checks are made just before and just after each
 * boundary they test.
 */
using System;
using System.Linq;
using Photon.Pun;
using TMPro;
using UnityEngine;
using Xunit;
using static Play;
using Random = UnityEngine.Random;

public class PlayerTests
{
    [Fact]
    public void ThePlayerSpawnsWithItsNameTagMinimapAndClass()
    {
        GameObject player = Game(4, 3);
        // Every game spawns the player at (15.6, 19.7); later tests measure movement and teleport
        // from this point.
        Assert.Equal((15.6f, 19.7f), (player.transform.position.x, player.transform.position.y));
        // The instantiation data carries the combined code, main times 100 plus sub, so 4 and 3
        // give 403.
        Assert.Equal(new object[] { 403 }, player.GetComponent<PhotonView>().InstantiationData);
        Assert.Same(GameObject.Find("Canvas").transform, GameObject.Find("name_text(Clone)").transform.parent);
        Assert.Same(player.transform, Get<MiniMap>("Player_minimap(Clone)").player);
        PlayerController controller = player.GetComponent<PlayerController>();
        // The shoot class is the main class alone, while ability holds the full combined code 403.
        Assert.Equal((4f, 403f), (controller.my_shoot_class, controller.ability));
        Assert.Equal(9f, Camera.main.orthographicSize);
        Assert.Same(Get<UnityEngine.UI.Slider>("HealthSlider"), Health.slider);
    }

    /// <summary>
    /// Each row gives main, sub, then the expected health, damage, cooldown, ability time and
    /// speed; for choices 4,4 and 5,1 every stat is expected to stay 0.
    /// </summary>
    [Theory]
    [InlineData(1, 1, 2, 6, 7, 0, 7)]
    [InlineData(1, 2, 1.5, 7, 5, 2, 5)]
    [InlineData(1, 3, 0.5, 8, 6, 0, 8)]
    [InlineData(2, 1, 7, 4, 7, 0, 4)]
    [InlineData(2, 2, 9, 3, 7, 3, 2)]
    [InlineData(2, 3, 2, 6, 7, 5, 5)]
    [InlineData(3, 1, 7, 8, 2, 0, 5)]
    [InlineData(3, 2, 4, 8, 8, 3, 4)]
    [InlineData(3, 3, 6, 7, 5, 2, 4)]
    [InlineData(4, 1, 5, 8, 4, 0, 5)]
    [InlineData(4, 2, 6, 4, 5, 3, 6.5)]
    [InlineData(4, 3, 3, 8, 4, 5, 6)]
    [InlineData(4, 4, 0, 0, 0, 0, 0)]
    [InlineData(5, 1, 0, 0, 0, 0, 0)]
    public void EachClassAndSubclassGetsItsStats(int main, int sub, float health, float damage, float cooldown, float ability, float speed)
    {
        PlayerController c = Game(main, sub).GetComponent<PlayerController>();
        // A main class above 4 leaves the shoot class at 0, as the 5,1 row expects.
        Assert.Equal(main < 5 ? main : 0f, c.my_shoot_class);
        // The stats are spread over three components: health on HealthBar, damage on the level
        // manager, and the rest on the controller.
        Assert.Equal((health, damage, cooldown, ability, speed), (Health.health_stat, Level.damage_stat, c.bullet_cooldown_stat, c.time_needed_ablity, c.speed_stat));
    }

    [Theory]
    [InlineData(1, 1, "skin1", 255, 255, 255, 1)]
    [InlineData(1, 2, null, 255, 96, 6, 1)]
    [InlineData(2, 2, "skin2", 100, 100, 100, 0.05)]
    [InlineData(3, 3, "wizard_arcane", 235, 255, 255, 1)]
    [InlineData(5, 1, null, 255, 255, 255, 1)]
    public void TheCostumeCodePicksTheLook(int main, int sub, string sprite, byte r, byte g, byte b, float scale)
    {
        SpriteRenderer look = Game(main, sub).GetComponent<SpriteRenderer>();
        Assert.Equal(sprite, look.sprite?.name);
        // Going through Color32 lets byte tints be compared with the renderer's float colour.
        Assert.Equal((Color)new Color32(r, g, b, 255), look.color);
        Assert.Equal(scale, look.transform.localScale.x);
    }

    [Fact]
    public void TheNameTagShowsTheOwnersNameOnEveryCopy()
    {
        Game(1, 1);
        Do("wait 0.04");
        TMP_Text own = Get<TMP_Text>("name_text(Clone)");
        Assert.Equal("Ann", own.text);
        // A remote copy starts with empty text, and only deserialising the owner's state fills in
        // the name.
        GameObject copy = PhotonView.InstantiateRemote("PhotonPrefabs/name_text", new Vector3(30f, 30f), Quaternion.identity);
        Do("wait 0.04");
        Assert.Equal("", copy.GetComponent<TMP_Text>().text);
        // Passing the owner's serialised state into the copy's view is how these tests carry a
        // network update.
        copy.GetComponent<PhotonView>().Deserialize(own.GetComponent<PhotonView>().Serialize());
        Assert.Equal("Ann", copy.GetComponent<TMP_Text>().text);
    }

    [Fact]
    public void TheCameraFollowsThePlayerAndShakesOnAKill()
    {
        GameObject player = Quiet(1, 1);
        // The player is moved directly, and after one short wait the camera should sit over it at
        // z -10.
        player.transform.position = new Vector3(40f, 30f);
        Do("wait 0.04");
        Vector3 camera = Camera.main.transform.position;
        Assert.Equal((40f, 30f, -10f), (camera.x, camera.y, camera.z));
        // An enemy 10 units above the player is given zero health; the next step should register
        // the kill and start the shake.
        Enemy("enemy1", 0f, 10f).GetComponent<EnemyMoves>().Health = 0f;
        Engine.Step();
        CameraShake shake = Camera.main.GetComponent<CameraShake>();
        Assert.True(shake.shake_intensity > 0f);
        // Within 0.1 seconds the intensity must decay to zero or below.
        Do("wait 0.1");
        Assert.True(shake.shake_intensity <= 0f);
    }

    [Fact]
    public void TheMinimapsJumpFollowAndColourByZone()
    {
        GameObject player = Quiet(1, 1);
        ParticleSystem zones = Get<ParticleSystem>("MiniMapZones");
        // At the spawn, the minimap section sits at x 13.9 and the zones use the first colour.
        Assert.Equal(13.9f, GameObject.Find("MiniMapSection").transform.position.x);
        Assert.Equal((Color)new Color32(88, 255, 61, 255), zones.startColor.colorMin);
        player.transform.position = new Vector3(100f, 20f);
        Do("wait 0.04");
        // At x 100 the section jumps to 113.2 and the zone colour changes, while the player's
        // marker follows to the exact position.
        Assert.Equal(113.2f, GameObject.Find("MiniMapSection").transform.position.x);
        Assert.Equal(new Vector3(100f, 20f), GameObject.Find("Player_minimap(Clone)").transform.position);
        Assert.Equal((Color)new Color32(155, 135, 12, 255), zones.startColor.colorMin);
        Assert.Equal(0.2f, zones.startSize);
    }

    /// <summary>
    /// Each row puts the player at an x position and expects the section's x and the red byte of
    /// the zone colour, which alternates between 88 and 139 across these rows.
    /// </summary>
    [Theory]
    [InlineData(64, 13.9, 88)]
    [InlineData(200, 213.5, 139)]
    [InlineData(300, 314.8, 88)]
    [InlineData(400, 413.8, 139)]
    public void MinimapZonesEndAtTheirEdges(float x, float section, byte red)
    {
        GameObject player = Quiet(1, 1);
        player.transform.position = new Vector3(x, 20f);
        Do("wait 0.04");
        Assert.Equal(section, GameObject.Find("MiniMapSection").transform.position.x);
        ParticleSystem zones = Get<ParticleSystem>("MiniMapZones");
        Assert.Equal(((Color)new Color32(red, 0, 0, 255)).r, zones.startColor.colorMin.r);
        // At these positions the particle size is 0.1, against the 0.2 expected at x 100.
        Assert.Equal(0.1f, zones.startSize);
    }

    [Fact]
    public void ThePlayerMovesBySpeedAndLevelAndFacesTheMouse()
    {
        GameObject player = Quiet(1, 1);
        // At level 10, one second of input (1, -1) should move the player 9.8 units along each
        // axis from the spawn.
        Level.level = 10;
        Do("axis 1 -1", "wait 1", "axis 0 0");
        Near(15.6 + 9.8, player.transform.position.x, 0.05);
        Near(19.7 - 9.8, player.transform.position.y, 0.05);
        // With the mouse 3 units straight above, the player's up vector should point at it, so
        // up.y nears 1.
        MouseAt(player.transform.position.x, player.transform.position.y + 3f);
        Do("wait 0.04");
        Near(1, player.transform.up.y, 0.01);
    }

    [Theory]
    [InlineData(1, "bullet(Clone)", 2)]
    [InlineData(2, "Melee_attack(Clone)", 1)]
    [InlineData(3, "bullet(Clone)", 7)]
    [InlineData(4, "bullet(Clone)", 1)]
    public void AClickAttacksByClass(int main, string attack, int count)
    {
        GameObject player = Quiet(main, 1);
        MouseAt(player.transform.position.x + 3f, player.transform.position.y);
        // The one-second wait clears any cooldown before the click.
        Do("wait 1");
        var shots = New(attack, () => Do("click"));
        Assert.Equal(count, shots.Count);
        // A shot passes either by moving right faster than 10 or by already lying past x 16.5,
        // right of the spawn at 15.6.
        Assert.All(shots, s => Assert.True(s.GetComponent<Rigidbody2D>().velocity.x > 10f || s.transform.position.x > 16.5f));
    }

    [Theory]
    [InlineData(1, 0.16)]
    [InlineData(2, 0.44)]
    [InlineData(3, 0.5733)]
    [InlineData(4, 0.505)]
    public void AClickInsideTheCooldownIsIgnored(int main, double cooldown)
    {
        Quiet(main, 1);
        Level.level = 15;
        Do("wait 1");
        string attack = main == 2 ? "Melee_attack(Clone)" : "bullet(Clone)";
        Assert.NotEmpty(New(attack, () => Do("click")));
        Do(FormattableString.Invariant($"wait {cooldown - 0.07}"));
        Assert.Empty(New(attack, () => Do("click")));
        Do("wait 0.08");
        Assert.NotEmpty(New(attack, () => Do("click")));
    }

    [Theory]
    [InlineData(1, 2, "bullet(Clone)", 7)]
    [InlineData(2, 2, "knight_shield(Clone)", 1)]
    [InlineData(3, 2, "bullet(Clone)", 1)]
    [InlineData(3, 3, "bullet(Clone)", 12)]
    [InlineData(4, 2, "bullet(Clone)", 5)]
    [InlineData(4, 3, "bullet(Clone)", 1)]
    public void SpaceCastsTheAbilityForMana(int main, int sub, string name, int count)
    {
        GameObject player = Quiet(main, sub);
        MouseAt(player.transform.position.x + 3f, player.transform.position.y);
        Do("wait 0.1");
        // The cost is the ability time over 7 of a full bar of 1, so the 4,3 ability time of 5
        // costs 5/7.
        float cost = player.GetComponent<PlayerController>().time_needed_ablity / 7f;
        var made = New(name, () => Do("press Space"));
        Near(1 - cost + 0.002, Health.mana);
        // The count adds what the cast made at once to what appears over the next 0.9 seconds.
        Assert.Equal(count, made.Concat(New(name, () => { }, 0.9f)).Count());
    }

    [Fact]
    public void AbilityCostFallsEveryThirdLevelAndNeedsMoreManaThanIt()
    {
        Quiet(4, 3);
        // At level 7 the cost is expected to be 5/9 of the bar; 0.55 is just under 5/9, which is
        // about 0.556, so the cast is refused.
        Level.level = 7;
        Health.mana = 0.55f;
        Assert.Empty(New("bullet(Clone)", () => Do("press Space")));
        Health.mana = 1f;
        Assert.Single(New("bullet(Clone)", () => Do("press Space")));
        Near(1 - 5 / 9f + 0.002, Health.mana);
    }

    [Fact]
    public void TheChargeLocksMovementForASecondThenStops()
    {
        GameObject player = Quiet(2, 3);
        PlayerController controller = player.GetComponent<PlayerController>();
        MouseAt(player.transform.position.x + 5f, player.transform.position.y);
        // The axis is pressed straight after the charge to check that movement input is ignored
        // while the charge lasts.
        Do("wait 0.1", "press Space", "axis 0 1");
        Assert.False(controller.movement_set);
        Do("wait 0.5");
        // After 0.5 seconds the charge has carried the player along x toward the mouse, with no
        // movement on y despite the input.
        Assert.InRange(player.transform.position.x, 19f, 21f);
        Near(19.7, player.transform.position.y, 0.01);
        Do("wait 0.6");
        // After 1.1 seconds in all, movement is back and the charge velocity has been cleared.
        Assert.True(controller.movement_set);
        Assert.Equal(0f, player.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void TeleportGoesToAnotherPlayerAtMostEveryTenSeconds()
    {
        GameObject player = Quiet(1, 1);
        // With no other player present, the teleport leaves x at the spawn.
        Do("press T");
        Assert.Equal(15.6f, player.transform.position.x);
        GameObject other = PhotonView.InstantiateRemote("PhotonPrefabs/PhotonPlayer", new Vector3(50f, 60f), Quaternion.identity, new object[] { 101 });
        int seed = 0;
        // This loop finds a seed whose first Random.Range(0, 1) rounds to 1; reseeding with it
        // makes the teleport's own roll land on the remote player.
        do Random.InitState(++seed); while (Mathf.RoundToInt(Random.Range(0f, 1f)) != 1);
        Random.InitState(seed);
        Do("press T");
        Assert.Equal(other.transform.position, player.transform.position);
        player.transform.position = new Vector3(15.6f, 19.7f);
        // Nine seconds is inside the ten-second limit, so even the same roll leaves the player at
        // the spawn.
        Do("wait 9");
        Random.InitState(seed);
        Do("press T");
        Assert.Equal(15.6f, player.transform.position.x);
    }

    [Fact]
    public void SecondClassCostumesLeaveAnEchoOncePerInterval()
    {
        GameObject player = Game(2, 1);
        Assert.Equal("echo_square", player.GetComponent<EchoEffect>().echo.name);
        // The count of echoes made in one second is checked against a range of 7 to 11, not an
        // exact number.
        Assert.InRange(New("echo_square(Clone)", () => { }, 1f).Count, 7, 11);
    }

    [Theory]
    [InlineData(1, "fireballs_basic", 1f)]
    [InlineData(2, "fireball", 1f)]
    [InlineData(3, "knives", 1f)]
    [InlineData(4, null, 0f)]
    [InlineData(9, null, 1f)]
    public void TheBulletLookComesFromItsInstantiationData(int code, string sprite, float red)
    {
        Quiet(1, 1);
        GameObject bullet = PhotonNetwork.Instantiate("PhotonPrefabs/bullet", new Vector3(0f, 0f), Quaternion.identity, 0, new object[] { code });
        Engine.Step();
        SpriteRenderer look = bullet.GetComponent<SpriteRenderer>();
        Assert.Equal((sprite, red), (look.sprite?.name, look.color.r));
    }

    [Theory]
    [InlineData("bullet", 1, 0.5)]
    [InlineData("bullet", 2, 0.7)]
    [InlineData("bullet", 3, 1.0)]
    [InlineData("bullet", 4, 1.0)]
    [InlineData("enemy_bullet", 1, 10.0)]
    public void ShotsAreRemovedAfterTheirLifetime(string prefab, int main, double life)
    {
        Quiet(main, 1);
        GameObject shot = PhotonNetwork.Instantiate("PhotonPrefabs/" + prefab, new Vector3(-100f, -100f), Quaternion.identity);
        Do(FormattableString.Invariant($"wait {life - 0.04}"));
        // Unity's overloaded == makes a destroyed object compare equal to null, which is what
        // these two checks rely on.
        Assert.True(shot != null);
        Do("wait 0.08");
        Assert.True(shot == null);
    }

    [Fact]
    public void TheSimpleShooterFiresTowardTheMouse()
    {
        GameObject player = Quiet(5, 1);
        // A bare object placed at the player, carrying only a view and PlayerShootPhoton, tests
        // that shooter on its own.
        GameObject shooter = new GameObject("Shooter");
        shooter.transform.position = player.transform.position;
        shooter.AddComponent<PhotonView>();
        shooter.AddComponent<PlayerShootPhoton>();
        MouseAt(player.transform.position.x + 2f, player.transform.position.y);
        var shots = New("bullet(Clone)", () => Do("click"));
        // The velocity is the unit direction to the mouse times 10.
        Assert.Equal(new Vector2(10f, 0f), Assert.Single(shots).GetComponent<Rigidbody2D>().velocity);
        // The speed is the same however near the mouse is.
        MouseAt(player.transform.position.x, player.transform.position.y + 0.5f);
        shots = New("bullet(Clone)", () => Do("click"));
        Assert.Equal(new Vector2(0f, 10f), Assert.Single(shots).GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void RemoteCopiesStandWhereTheirOwnersStand()
    {
        GameObject player = Quiet(1, 1);
        GameObject copy = PhotonView.InstantiateRemote("PhotonPrefabs/PhotonPlayer", new Vector3(0f, 0f), Quaternion.identity, new object[] { 101 });
        player.transform.position = new Vector3(30f, 25f);
        player.transform.rotation = Quaternion.Euler(0f, 0f, 45f);
        // Position and rotation travel through the serialised state of the player's view.
        copy.GetComponent<PhotonView>().Deserialize(player.GetComponent<PhotonView>().Serialize());
        Assert.Equal((player.transform.position, player.transform.rotation), (copy.transform.position, copy.transform.rotation));

        // A shooter prefab is registered at run time so that PlayerShootPhoton can be instantiated
        // over the network and its own view state synced.
        GameObject prefab = Resources.Add("PhotonPrefabs/shooter");
        prefab.AddComponent<PhotonView>();
        prefab.AddComponent<PlayerShootPhoton>();
        GameObject shooter = PhotonNetwork.Instantiate("PhotonPrefabs/shooter", new Vector3(5f, 6f), Quaternion.Euler(0f, 0f, 30f));
        GameObject shooterCopy = PhotonView.InstantiateRemote("PhotonPrefabs/shooter", new Vector3(0f, 0f), Quaternion.identity);
        shooterCopy.GetComponent<PhotonView>().Deserialize(shooter.GetComponent<PhotonView>().Serialize());
        Assert.Equal((shooter.transform.position, shooter.transform.rotation), (shooterCopy.transform.position, shooterCopy.transform.rotation));
    }
}
