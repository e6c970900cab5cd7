/*
 * Spawns enemies along the edge z = 26 on two timers: the first prefab from 2 seconds, every 3
 * seconds, and the second from 30 seconds, every 5 seconds. Each spawned enemy gets the player
 * Transform.
 */
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public GameObject[] enemy;
    private float spawnRangeX = 26;
    private float spawnPosY = 1;
    private float spawnPosZ = 26;
    public Transform player;
    private float startDelay = 2;
    private float spawnInterval = 3;

    void Start()
    {

        var delay = 30f;
        var interval = 5f;

        // InvokeRepeating finds methods by name, so renaming either spawn method breaks spawning.
        InvokeRepeating("SpawnEnemy", startDelay, spawnInterval);
        InvokeRepeating("SpawnEnemy1", delay, interval);
    }

    void SpawnEnemy()
    {
        // X is random within ±26; Y and Z are fixed.
        Vector3 spawnPos = new Vector3(Random.Range(-spawnRangeX, spawnRangeX), spawnPosY, spawnPosZ);
        GameObject spawnedEnemy = Instantiate(enemy[0], spawnPos, enemy[0].transform.rotation);
        EnemyMovement enemyMovement = spawnedEnemy.GetComponent<EnemyMovement>();
        // Assign the player reference to the enemy movement script
        if (enemyMovement != null)
        {
            enemyMovement.player = player;
        }
    }
    void SpawnEnemy1()
    {
        Vector3 spawnPos = new Vector3(Random.Range(-spawnRangeX, spawnRangeX), spawnPosY, spawnPosZ);
        // Needs at least two prefabs in enemy.
        GameObject spawnedEnemy = Instantiate(enemy[1], spawnPos, enemy[1].transform.rotation);
        EnemyMovement enemyMovement = spawnedEnemy.GetComponent<EnemyMovement>();
        // Assign the player reference to the enemy movement script
        if (enemyMovement != null)
        {
            enemyMovement.player = player;
        }
    }
}
