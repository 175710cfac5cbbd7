// Stand-in for the mobile bloom image effect on the camera (no renderer here): only its enabled
// switch is used.
using UnityEngine;

public class Slashes_MobileBloom : MonoBehaviour
{
}
