/// <summary>
/// Inn throws at the stone, Up climbs the pines and Side crosses the woods.
/// </summary>
public enum GameMode
{
    Inn,
    Up,
    Side
}
