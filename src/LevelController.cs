using UnityEngine;

/// <summary>
/// Levels screen. levelLoaded is the level that GamePlay builds, and the level buttons pass their
/// number (0 to 25) to btnLevel.
/// </summary>
public class LevelController : MonoBehaviour
{
    public static int levelLoaded;

    /// <summary>
    /// Plays the level only when it is at or below the stored UnlockLevel; a locked level does nothing.
    /// </summary>
    public void btnLevel(int level)
    {
        if (level > PlayerPrefs.GetInt("UnlockLevel"))
            return;
        levelLoaded = level;
        Application.LoadLevel("GamePlay");
    }
}
