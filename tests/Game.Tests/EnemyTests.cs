/*
 * Drives the game through the Play helpers and checks enemy behaviour end to end: spawners sending
 * each kind after a player in their zone, removal of enemies that have no target or are too far
 * off, movement and shooting, damage and poison from player bullets, rewards on a kill, and how
 * copies owned by another client pay out. Expected positions, waits and amounts are in the game's
 * own units and seconds. A change to a delay or rate in the game therefore means changing the
 * numbers here.
 */
using System.Reflection;
using Pathfinding;
using Photon.Pun;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;
using static Play;

public class EnemyTests
{
    [Fact]
    public void TheZoneSpawnerSendsItsEnemyAfterANearbyPlayer()
    {
        // No move is needed here: the starting player is expected to be near Spawner_enemy1, whose
        // enemy appears at x 18 to 22 and y 20 and targets that player.
        GameObject player = Game(1, 1);
        Until(() => GameObject.Find("enemy1(Clone)") != null);
        GameObject enemy = GameObject.Find("enemy1(Clone)");
        Assert.InRange(enemy.transform.position.x, 18f, 22f);
        Assert.Equal(20f, enemy.transform.position.y);
        Assert.Same(player.transform, enemy.GetComponent<AIDestinationSetter>().target);
    }

    [Theory]
    [InlineData("enemy2", "enemy2(Clone)")]
    [InlineData("enemy2_zone3", "enemy2(Clone)")]
    [InlineData("enemy3", "enemy3(Clone)")]
    [InlineData("enemy4", "enemy4(Clone)")]
    [InlineData("enemy5", "enemy5(Clone)")]
    [InlineData("enemy6", "enemy6(Clone)")]
    [InlineData("enemy7", "enemy7(Clone)")]
    [InlineData("boss1", "boss1(Clone)")]
    [InlineData("boss2", "boss2(Clone)")]
    [InlineData("boss3", "boss3(Clone)")]
    public void EachSpawnerSendsItsKindAfterAPlayerInItsZone(string spawner, string kind)
    {
        GameObject player = Game(1, 1);
        // Placing the player one unit from a spawner puts it in that spawner's zone. The
        // enemy2_zone3 row shows a second spawner that sends the same enemy2 kind.
        player.transform.position = GameObject.Find("Spawner_" + spawner).transform.position + new Vector3(1f, 0f);
        Until(() => GameObject.Find(kind) != null);
        Assert.Same(player.transform, Get<AIDestinationSetter>(kind).target);
    }

    [Fact]
    public void APlayerOutOfRangeGetsNoEnemy()
    {
        GameObject player = Game(1, 1);
        // At (-16, 19.7) the player is expected to be outside enemy1's range, so no enemy1 may
        // appear within 3.5 s.
        player.transform.position = new Vector3(-16f, 19.7f);
        Do("wait 3.5");
        Assert.Equal(0, Count("enemy1(Clone)"));
    }

    [Fact]
    public void EnemiesWithNoTargetOrOutOfRangeGoWithoutReward()
    {
        GameObject player = Game(1, 1);
        // With the spawner at (40, 20) and the player at (64, 20), 24 units apart, the spawned
        // enemy is expected to get no target and to be removed on the very next step.
        GameObject.Find("Spawner_enemy1").transform.position = new Vector3(40f, 20f);
        player.transform.position = new Vector3(64f, 20f);
        Until(() => GameObject.Find("enemy1(Clone)") != null);
        GameObject enemy = GameObject.Find("enemy1(Clone)");
        Assert.Null(enemy.GetComponent<AIDestinationSetter>().target);
        Engine.Step();
        // == null is used rather than Assert.Null because a destroyed object compares equal to
        // null under Unity's equality, while the C# reference itself stays set.
        Assert.True(enemy == null);
        // An enemy placed 31 units off is also removed at the next step, and neither removal may
        // pay experience or score.
        GameObject far = Enemy("enemy1", 31f, 0f);
        Engine.Step();
        Assert.True(far == null);
        Assert.Equal((0f, 0f), (Level.experience, Health.score));
    }

    [Fact]
    public void ASpawnedEnemyFarFromItsPlayerIsRemovedAtTheNextCheck()
    {
        GameObject player = Game(1, 1);
        Until(() => GameObject.Find("enemy1(Clone)") != null);
        GameObject enemy = GameObject.Find("enemy1(Clone)");
        // Speed 0 keeps the enemy from closing the 25 unit gap, so only the periodic distance
        // check can remove it: it must still exist at 5.8 s and be gone by 6.2 s.
        enemy.GetComponent<AIDestinationSetter>().speed = 0f;
        player.transform.position = enemy.transform.position + new Vector3(25f, 0f);
        Do("wait 5.8");
        Assert.True(enemy != null);
        Do("wait 0.4");
        Assert.True(enemy == null);
    }

    [Fact]
    public void LAndPTogetherReEnableTheSpawnersTenSecondsApart()
    {
        Game(1, 1);
        SpawnEnemyPhoton spawner = Get<SpawnEnemyPhoton>("Spawner_enemy1");
        // Once disabled by hand, the spawner comes back only through L and P pressed together. The
        // first press, right after the start, does nothing; L alone after 10 s does nothing; L
        // with P then enables it and logs ENable; a repeat at once is refused again.
        spawner.enabled = false;
        Do("press L P");
        Assert.False(spawner.enabled);
        Do("wait 10", "press L");
        Assert.False(spawner.enabled);
        Do("press L P");
        Assert.True(spawner.enabled);
        Assert.Contains("ENable", Log.ToString());
        spawner.enabled = false;
        Do("press L P");
        Assert.False(spawner.enabled);
    }

    [Fact]
    public void ASpawnedEnemyClosesOnItsTarget()
    {
        GameObject player = Game(1, 1);
        Until(() => GameObject.Find("enemy1(Clone)") != null);
        Transform enemy = GameObject.Find("enemy1(Clone)").transform;
        // Over 0.5 s the gap is expected to shrink by 1 unit, within 0.05, which is about 2 units
        // a second toward the target.
        float before = (enemy.position - player.transform.position).magnitude;
        Do("wait 0.5");
        Near(before - 1f, (enemy.position - player.transform.position).magnitude, 0.05);
    }

    [Fact]
    public void EnemiesShootAtATargetWithinSixUnits()
    {
        Quiet(1, 1);
        // At 7 units off, no enemy_bullet may appear in 2 s; at offset (0, 5), exactly one must
        // appear within 1.6 s.
        Enemy("enemy3", 7f, 0f);
        Assert.Empty(New("enemy_bullet(Clone)", () => Do("wait 2")));
        Enemy("enemy3", 0f, 5f);
        Rigidbody2D shot = Assert.Single(New("enemy_bullet(Clone)", () => Do("wait 1.6"))).GetComponent<Rigidbody2D>();
        // From the enemy at offset (0, 5), the shot is expected to fly straight along -y at 6
        // units a second.
        Near(0, shot.velocity.x);
        Near(-6, shot.velocity.y);
    }

    [Theory]
    [InlineData(1, 6, 0, 2.7143, true)]
    [InlineData(2, 6, 0, 2.4, true)]
    [InlineData(3, 10, 0, 2.1, true)]
    [InlineData(3, 10, 1, 4.7, false)]
    [InlineData(4, 5, 0, 6.3333, false)]
    public void AHitCostsTheEnemyHealthByClassAndLevel(int main, int level, int type, double damage, bool moved)
    {
        Quiet(main, 1);
        Level.level = level;
        // enemy6 is expected to start at 25 health, so each row's damage is what the hit must take
        // off: class 1 at level 6 leaves 25 - 2.7143 = 22.2857. The moved column tells whether the
        // hit bullet is expected to end at x = 1000.
        GameObject enemy = Enemy("enemy6", 0f, 12f);
        GameObject bullet = PhotonNetwork.Instantiate("PhotonPrefabs/bullet", enemy.transform.position, Quaternion.identity);
        bullet.GetComponent<EnemyAI>().type = type;
        Engine.Step();
        Near(25 - damage, enemy.GetComponent<EnemyMoves>().Health);
        Assert.Equal(moved, bullet.transform.position.x == 1000f);
    }

    [Fact]
    public void APoisonedEnemyLosesHealthEverySecond()
    {
        Quiet(1, 1);
        Level.level = 19;
        GameObject enemy = Enemy("enemy6", 0f, 12f);
        // A type 2 bullet at level 19 is expected to poison the enemy: 0.5 more health is gone
        // after 1.1 s, and the sprite turns green.
        PhotonNetwork.Instantiate("PhotonPrefabs/bullet", enemy.transform.position, Quaternion.identity).GetComponent<EnemyAI>().type = 2;
        Engine.Step();
        EnemyMoves moves = enemy.GetComponent<EnemyMoves>();
        float hit = moves.Health;
        Do("wait 1.1");
        Near(hit - 0.5, moves.Health);
        Assert.Equal(Color.green, enemy.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void AKilledEnemyPaysScoreAndExperienceOnce()
    {
        GameObject player = Quiet(4, 1);
        // Class 4's click aims at the enemy1 placed at offset (3, 0). The kill pays 1 score and
        // enemy1's 3 experience with one blood particle; the enemy must be gone within a further
        // 0.5 s, and the kill counter must read 1.
        MouseAt(player.transform.position.x + 3f, player.transform.position.y);
        Do("wait 0.6");
        GameObject enemy = Enemy("enemy1", 3f, 0f);
        Do("click", "wait 0.2");
        Assert.Equal((1f, 3f), (Health.score, Level.experience));
        Assert.Equal(1, Count("particle_blood(Clone)"));
        Do("wait 0.5");
        Assert.True(enemy == null);
        Assert.Equal("1", Get<TMPro.TMP_Text>("Enemies_killed").text);
    }

    [Fact]
    public void AnotherClientsEnemyPaysHereWhenItsSyncedHealthRunsOut()
    {
        Quiet(1, 1);
        GameObject owner = Enemy("enemy2", 0f, 12f);
        GameObject copy = PhotonView.InstantiateRemote("PhotonPrefabs/enemy2", new Vector3(0f, 40f), Quaternion.identity);
        // Both objects end at health -1, the owner through its own step and the copy through the
        // serialized state. The 12 experience is therefore enemy2's 6 paid once for each, while
        // the copy stays because another client owns it.
        owner.GetComponent<EnemyMoves>().Health = -1f;
        copy.GetComponent<PhotonView>().Deserialize(owner.GetComponent<PhotonView>().Serialize());
        Engine.Step();
        Assert.Equal(12f, Level.experience);
        Assert.True(copy != null);
    }

    [Theory]
    [InlineData("enemy1", 3)]
    [InlineData("enemy2", 6)]
    [InlineData("enemy3", 6)]
    [InlineData("enemy4", 20)]
    [InlineData("enemy5", 10)]
    [InlineData("enemy6", 35)]
    [InlineData("enemy7", 30)]
    [InlineData("boss1", 700)]
    [InlineData("boss2", 1000)]
    [InlineData("boss3", 2000)]
    public void EachKindPaysItsExperience(string kind, float experience)
    {
        Quiet(1, 1);
        // Health 0 already counts as a kill, so one step pays the kind's experience.
        Enemy(kind, 0f, 12f).GetComponent<EnemyMoves>().Health = 0f;
        Engine.Step();
        Assert.Equal(experience, Level.experience);
    }

    [Fact]
    public void Boss1HealthGrowsWithThePlayersPresent()
    {
        Quiet(1, 1);
        // With one remote PhotonPlayer present as well as the local one, boss1 and boss2 are both
        // expected to start at 120 health.
        PhotonView.InstantiateRemote("PhotonPrefabs/PhotonPlayer", new Vector3(0f, 0f), Quaternion.identity, new object[] { 101 });
        Assert.Equal(120f, Enemy("boss1", 0f, 12f).GetComponent<EnemyMoves>().Health);
        Assert.Equal(120f, Enemy("boss2", 0f, 12f).GetComponent<EnemyMoves>().Health);
    }

    [Fact]
    public void EnemyBulletsShotDownGiveAPointOnEveryClient()
    {
        Quiet(1, 1);
        // The player bullet made at the same point as the local enemy_bullet shoots it down on the
        // next step for 1 score. The remote copy pays 1 more once it receives the synced state.
        GameObject shot = PhotonNetwork.Instantiate("PhotonPrefabs/enemy_bullet", new Vector3(0f, 0f), Quaternion.identity);
        GameObject copy = PhotonView.InstantiateRemote("PhotonPrefabs/enemy_bullet", new Vector3(0f, 40f), Quaternion.identity);
        PhotonNetwork.Instantiate("PhotonPrefabs/bullet", new Vector3(0f, 0f), Quaternion.identity);
        Engine.Step();
        Assert.True(shot == null);
        Assert.Equal(1f, Health.score);
        copy.GetComponent<PhotonView>().Deserialize(shot.GetComponent<PhotonView>().Serialize());
        Do("wait 0.1");
        // Another client owns the copy, so it stays until that owner removes it, and pays once.
        Assert.True(copy != null);
        Assert.Equal(2f, Health.score);
    }

    [Fact]
    public void KillsPayThisClientsOwnPlayerWhenAnotherPlayerComesFirst()
    {
        GameObject player = Quiet(1, 1);
        Enemy("enemy1", 0f, 12f).GetComponent<EnemyMoves>().Health = 0f;
        // Each of the two kills, the enemy1 and the enemy_bullet placed far away, pays 1 score.
        // Both must go to this client's player, not to the remote one.
        PhotonNetwork.Instantiate("PhotonPrefabs/enemy_bullet", new Vector3(-100f, -100f), Quaternion.identity).GetComponent<BulletMovesEnemy>().Health = 0f;
        GameObject other = PhotonView.InstantiateRemote("PhotonPrefabs/PhotonPlayer", new Vector3(15f, 20f), Quaternion.identity, new object[] { 101 });
        // The other player joined first, so its copy comes first in the scene.
        Engine.scene.Remove(other);
        Engine.scene.Insert(0, other);
        Engine.Step();
        Assert.Equal((2f, 0f), (player.GetComponent<HealthBar>().score, other.GetComponent<HealthBar>().score));
    }

    [Fact]
    public void TheUnetSpawnerSendsAnEnemyEachIntervalOnceTheServerStarts()
    {
        Menu();
        GameObject prefab = Resources.Add("Prefabs/unet_enemy");
        prefab.AddComponent<AIDestinationSetter>();
        GameObject spawner = new GameObject("UnetSpawner");
        spawner.transform.position = new Vector3(5f, 3f);
        SpawnEnemies spawn = spawner.AddComponent<SpawnEnemies>();
        // The editor's part: the serialized prefab field.
        typeof(SpawnEnemies).GetField("enemyPrefab", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(spawn, prefab);
        // Before NetworkServer.Spawn the spawner makes nothing for 2 s; after it, the first enemy
        // is expected within 1.1 s.
        Do("wait 2");
        Assert.Equal(0, Count("unet_enemy(Clone)"));
        NetworkServer.Spawn(spawner);
        Until(() => Count("unet_enemy(Clone)") == 1, 1.1f);
        // No player yet: the first enemy has no target, and still goes after 20 s.
        GameObject alone = GameObject.Find("unet_enemy(Clone)");
        Assert.Null(alone.GetComponent<AIDestinationSetter>().target);
        // Once a Player(Clone) exists, the next enemy, a second later, targets it and appears at y
        // 3 within 8 units of the spawner's x of 5.
        GameObject player = new GameObject("Player(Clone)");
        Do("wait 1");
        Assert.Equal(2, Count("unet_enemy(Clone)"));
        GameObject enemy = Engine.scene.FindLast(g => g.name == "unet_enemy(Clone)");
        Assert.InRange(enemy.transform.position.x, -3f, 13f);
        Assert.Equal(3f, enemy.transform.position.y);
        Assert.Same(player.transform, enemy.GetComponent<AIDestinationSetter>().target);
        Do("wait 18.9");
        Assert.True(alone != null);
        Do("wait 0.2");
        Assert.True(alone == null);
    }
}
