using UnityEngine;

/// <summary>
/// Remembers, across scene loads, that the player came home from a level.
/// </summary>
public class BGScript : MonoBehaviour
{
    public static bool BGG;
}
