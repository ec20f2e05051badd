
/// <summary>
/// Stat state shared by every Stat; StatsLogic sets the game manager in Awake.
/// </summary>
public static class StatsManager
{
    public static GameManager gameManager;
    // Each stat point adds this much to its fruit's win multiplier.
    public static float bonusStatMultiplier = 0.05f;
}
