/// <summary>
/// Keeps the colour chosen in SlimeScene2 for the screens after it. It is no scene object, so it outlives scene loads.
/// </summary>
public class GameManager
{
    public static GameManager Instance = new GameManager();

    /// <summary>
    /// 1-based: the screens read their sprite arrays at ItemColorSelect - 1.
    /// </summary>
    public int ItemColorSelect = 1;
}
