/*
 * Each frame moves the enemy speed × deltaTime of its remaining gap to player, e.g. 1% at speed
 * 0.5 and 0.02 s frames.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
    public Transform player;
    public float speed;

    void Update()
    {
        transform.position = Vector3.Lerp(transform.position, player.position, speed * Time.deltaTime);
    }
}
