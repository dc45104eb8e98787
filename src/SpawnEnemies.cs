using UnityEngine;
using Pathfinding;
using UnityEngine.Networking;

/// <summary>
/// Spawns enemies on the server every spawnInterval seconds, using the UNET network layer.
/// </summary>
public class SpawnEnemies : NetworkBehaviour
{
	#region Variables

	#region Enemy
	[SerializeField] private float spawnInterval = 1.0f;

	[SerializeField] private GameObject enemyPrefab;

	[SerializeField] private float enemySpeed = 1.0f;
	#endregion




	#endregion


	#region NetCode

	public override void OnStartServer()
	{
		// Only the server schedules spawning, so clients never create enemies themselves.
		InvokeRepeating("SpawnEnemy", spawnInterval, spawnInterval);
	}
	#endregion

	/// <summary>
	/// Spawn the enemy
	/// </summary>
	private void SpawnEnemy()
	{
			Debug.Log(transform.position.y);
			// Enemies appear up to 8 units left or right of this spawner, at its own height.
			Vector2 spawnPos = new Vector2(transform.position.x + Random.Range(-8f, 8f), transform.position.y);
			GameObject enemy = Instantiate(enemyPrefab, spawnPos, Quaternion.identity);

			// Spawning before assigning the target means the target is set only on the server
			// copy.
			NetworkServer.Spawn(enemy);

			// The chase target is the first object named "Player(Clone)" that the scene search
			// finds; with no player yet the enemy has no target.
			if (GameObject.Find("Player(Clone)") != null)
			{
				enemy.GetComponent<AIDestinationSetter>().target = GameObject.Find("Player(Clone)").GetComponent<Transform>();
			}

			Destroy(enemy, 20.0f); // Will get removed later, but to cleanup as I can't be asked with object pools



	}
}
