using UnityEngine;

/// <summary>
/// Sits on a monster's collider, tagged "Enemy", so the hero can find the monster it touches.
/// </summary>
public class EnemyCollider : MonoBehaviour
{
    public Enemy enemy;
}
