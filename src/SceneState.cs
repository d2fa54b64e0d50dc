/// <summary>
/// Each value is the scene's build index; Title is the scene the game starts in. None names no
/// scene.
/// </summary>
public enum SceneState
{
    None = -1,
    Title,
    SelectScene,
    Game1,
    Game2,
    Game3,
    Shop
}
