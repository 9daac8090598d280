/*
 * Static settings kept across scene loads; EnvironmentHandler sets enviormentNo.
 */
using UnityEngine;

public static class GameConstants
{
    public static int enviormentNo = 1;
    public static bool animalPicked;
    public static bool soomlaInit;
}
