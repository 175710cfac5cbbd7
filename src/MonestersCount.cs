/*
 * Holds one level's monsters; SceneController reads Monsters as the kill target.
 */
using UnityEngine;

public class MonestersCount : MonoBehaviour
{
    public int Count;
    public GameObject[] Monsters;
}
