/*
 * Static fields shared across scenes: level progress, rescued-cow counts, checkpoint and
 * invulnerability flags, and the tutorial enemy flag.
 */
using UnityEngine;

public static class StaticVariables
{
    public static int level;
    public static int RescueVacas=0;
    public static int RescueVacasCheckpoint;
    public static int RescueVacasRetry;
    public static bool Checkpoint = false;
    public static bool invulnerability = false;
    public static int nivelterminado = 0;
    public static bool tutoenemy;

    
}
