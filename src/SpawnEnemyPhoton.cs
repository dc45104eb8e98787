/*
 * Spawns networked enemies and bosses from a fixed spawner point on the client that owns its
 * PhotonView. Start reads enemy_number and schedules one matching spawn method to repeat. Each
 * call picks a random Player-tagged object and spawns only when that player is near the spawner:
 * within 35 units on each axis for enemies, or 10 for bosses. The enemy becomes a Photon scene
 * object and takes that player as its pathfinding target only when the player's x lies in the
 * method's zone band. Regular enemies that get a target are then watched by DestroyWhenFar, which
 * removes them once they drift from that player.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using Pathfinding;

public class SpawnEnemyPhoton : MonoBehaviour
{
	/// <summary>
	/// Index into player_array of the player picked by the latest spawn call.
	/// </summary>
	int player_random;
	/// <summary>
	/// Seconds before the first spawn and between later ones. It is read once in Start, so changing
	/// it afterwards leaves the running schedule as it was.
	/// </summary>
	public float spawnInterval = 2.0f;
	float enemySpeed = 1.0f;
	PhotonView photonView;
	/// <summary>
	/// Refilled from the Player tag on every spawn call. The same array goes to DestroyWhenFar,
	/// which keeps reading that snapshot.
	/// </summary>
	public GameObject[] player_array;
	/// <summary>
	/// Chooses the spawn method in Start. Being a float lets 2.1 select the zone-3 variant of
	/// enemy2; every branch compares it for exact equality.
	/// </summary>
	public float enemy_number;
    /// <summary>
    /// Only the owner of this PhotonView spawns. Disabling the component in Awake keeps Unity from
    /// calling Start on other clients, so they never schedule any spawning.
    /// </summary>
    private void Awake()
    {
		photonView = GetComponent<PhotonView>();
		photonView.ObservedComponents.Add(this);
		if (!photonView.IsMine)
		{
			this.enabled=false;
			GetComponent<SpawnEnemyPhoton>().enabled = false;
		}
	}
    private void Start()
	{
		if (!photonView.IsMine)
		{
			this.enabled=false;
			GetComponent<SpawnEnemyPhoton>().enabled = false;
		}
		PhotonNetwork.Destroy(gameObject);
			// The first call comes after spawnInterval seconds, then one every spawnInterval
			// seconds. For example, with the default 2.0 an enemy_number of 3 runs SpawnEnemy3 at
			// 2 s, 4 s, 6 s and so on. A value that matches no branch schedules nothing.
			if (enemy_number == 1)
			{
				InvokeRepeating("SpawnEnemy1", spawnInterval, spawnInterval);
			}
			if (enemy_number == 2)
			{
				InvokeRepeating("SpawnEnemy2", spawnInterval, spawnInterval);
			}
			if (enemy_number == 2.1f)
			{
				InvokeRepeating("SpawnEnemy2_zone3", spawnInterval, spawnInterval);
			}
			if (enemy_number == 3)
			{
				InvokeRepeating("SpawnEnemy3", spawnInterval, spawnInterval);
			}
			if (enemy_number == 4)
			{
				InvokeRepeating("SpawnEnemy4", spawnInterval, spawnInterval);
			}
			if (enemy_number == 5)
			{
				InvokeRepeating("SpawnEnemy5", spawnInterval, spawnInterval);
			}
			if (enemy_number == 6)
			{
				InvokeRepeating("SpawnEnemy6", spawnInterval, spawnInterval);
			}
			if (enemy_number == 7)
			{
			InvokeRepeating("SpawnEnemy7", spawnInterval, spawnInterval);
			}
		if (enemy_number == 100)
		{
			InvokeRepeating("SpawnBoss1", spawnInterval, spawnInterval);
		}
		if (enemy_number == 101)
		{
			InvokeRepeating("SpawnBoss2", spawnInterval, spawnInterval);
		}
		if (enemy_number == 102)
		{
			InvokeRepeating("SpawnBoss3", spawnInterval, spawnInterval);
		}
	}
	
		#region Spawning Enemies in all zones

	/// <summary>
	/// Picks a random player and spawns enemy1 near the spawner if that player is close enough.
	/// Random.Range with float bounds includes both ends, and rounding turns the result into an
	/// index. With three players it draws from 0 to 2, so 1.4 gives index 1 and 1.6 gives 2.
	/// </summary>
	void SpawnEnemy1()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		// The empty first branch means no spawn on this call. A player 40 units away on x is too
		// far; one 30 away on x and 10 on y passes.
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{

			// Spawn x is jittered by up to 2 units either side of the spawner; y stays the
			// spawner's.
			Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y);
			// A scene object belongs to the room rather than to the client that created it.
			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy1"), spawnPos, Quaternion.identity);
			// The zone band is exclusive at both ends. A player at x = 70 is outside -36..64, so
			// the enemy still spawns but gets no target and no DestroyWhenFar check.
			if (player_array[player_random].transform.position.x > -36 && player_array[player_random].transform.position.x < 64)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				// The distance to this player is checked every 6 seconds from now on.
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same flow as SpawnEnemy1, using the enemy2 prefab and targeting players with x strictly
	/// between 64 and 165.
	/// </summary>
	void SpawnEnemy2()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{

			Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y);
			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy2"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 64 && player_array[player_random].transform.position.x < 165)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Spawns the same enemy2 prefab as SpawnEnemy2, but for the band 164..264; enemy_number 2.1
	/// selects it.
	/// </summary>
	void SpawnEnemy2_zone3()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{

			Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y);
			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy2"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 164 && player_array[player_random].transform.position.x < 264)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same flow with enemy3. Its band, 64..165, is the one SpawnEnemy2 uses.
	/// </summary>
	void SpawnEnemy3()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{

			Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-2f, 2f), transform.position.y);
			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy3"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 64 && player_array[player_random].transform.position.x < 165)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same check with enemy4 and the band 165..264. Here the spawn point is computed before the
	/// range check and has no jitter.
	/// </summary>
	void SpawnEnemy4()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		// Random.Range with equal bounds returns that bound, so spawns always sit 0.5 units left
		// of the spawner.
		Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-0.5f, -0.5f), transform.position.y);
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{
			
			GameObject enemy = PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy4"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 165 && player_array[player_random].transform.position.x < 264)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same as SpawnEnemy4 apart from the enemy5 prefab.
	/// </summary>
	void SpawnEnemy5()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-0.5f, -0.5f), transform.position.y);
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{
			
			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy5"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 165 && player_array[player_random].transform.position.x < 264)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same as SpawnEnemy4, using enemy6 and the band 264..365.
	/// </summary>
	void SpawnEnemy6()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-0.5f, -0.5f), transform.position.y);
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{
			GameObject enemy = PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy6"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 264 && player_array[player_random].transform.position.x < 365)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
		}
	}
	/// <summary>
	/// Same as SpawnEnemy6, using the enemy7 prefab.
	/// </summary>
	void SpawnEnemy7()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-0.5f, -0.5f), transform.position.y);
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 35 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 35)
		{ }
		else
		{

			GameObject enemy =PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "enemy7"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 264 && player_array[player_random].transform.position.x < 365)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
				StartCoroutine(DestroyWhenFar(enemy, 6f, player_array, player_random));
			}
	}
}
	/// <summary>
	/// Bosses use a tighter 10-unit window on each axis and spawn exactly on the spawner; boss1
	/// targets players with x between 64 and 165. Because the method repeats every spawnInterval,
	/// another boss spawns each time a nearby player is picked.
	/// </summary>
	void SpawnBoss1()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 10 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 10)
		{ }
		else
		{
			Vector2 spawnPos = new Vector2(transform.position.x, transform.position.y);
			// Bosses get no DestroyWhenFar check, so distance never removes them.
			GameObject enemy = PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "boss1"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 64 && player_array[player_random].transform.position.x < 165)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
			}
		}
	}
	/// <summary>
	/// Like SpawnBoss1, using boss2 and the band 165..264.
	/// </summary>
	void SpawnBoss2()
	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 10 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 10)
		{ }
		else
		{
			Vector2 spawnPos = new Vector2(transform.position.x, transform.position.y);
			GameObject enemy = PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "boss2"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 165 && player_array[player_random].transform.position.x < 264)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
			}
		}
	}
	/// <summary>
	/// Like SpawnBoss1, using boss3 and the band 264..365.
	/// </summary>
	void SpawnBoss3()

	{
		player_array = GameObject.FindGameObjectsWithTag("Player");
		player_random = Mathf.RoundToInt(Random.Range(0f, player_array.Length - 1));
		if (Mathf.Abs(GetComponent<Transform>().position.x - player_array[player_random].transform.position.x) > 10 || Mathf.Abs(GetComponent<Transform>().position.y - player_array[player_random].transform.position.y) > 10)
		{ }
		else
		{
			Vector2 spawnPos = new Vector2(transform.position.x, transform.position.y);
			GameObject enemy = PhotonNetwork.InstantiateSceneObject(Path.Combine("PhotonPrefabs", "boss3"), spawnPos, Quaternion.identity);
			if (player_array[player_random].transform.position.x > 264 && player_array[player_random].transform.position.x < 365)
			{
				enemy.GetComponent<AIDestinationSetter>().target = player_array[player_random].GetComponent<Transform>();
			}
		}
		#endregion
	}
	/// <summary>
	/// Removes the enemy with PhotonNetwork.Destroy once it is more than 20 units from the player
	/// on x, or more than 15 units on y, or once that player has left. Otherwise it checks again
	/// after the same delay. It stops quietly when the enemy is already destroyed.
	/// </summary>
	public IEnumerator DestroyWhenFar(GameObject enemy, float delay, GameObject[] players, int player_index)
	{
		// With the 6-second delay passed by the spawn methods, the first check comes 6 s after
		// spawning and each later one 6 s after the last.
		yield return new WaitForSeconds(delay);
		// A destroyed GameObject compares equal to null in Unity, which ends the chain without
		// touching the object.
		if (enemy != null)
	{
			// This reads the player array captured at spawn. If that player has left, the stored
			// element compares equal to null and the enemy is removed.
			if (players[player_index] == null || Mathf.Abs(enemy.GetComponent<Transform>().position.x - players[player_index].transform.position.x) > 20 || Mathf.Abs(enemy.GetComponent<Transform>().position.y - players[player_index].transform.position.y) > 15)
			{
				// For example, an enemy at x = 100 with its player at x = 125 is 25 apart, more
				// than 20, so it is removed; 18 on x and 10 on y keeps it.
				PhotonNetwork.Destroy(enemy);
			}
			else
			{
				// The next check runs as a new coroutine rather than a loop, so each tracked enemy
				// has one pending check at a time.
				StartCoroutine(DestroyWhenFar(enemy, delay, players, player_index));
			}
		}
	}
}
