/// <summary>
/// The game's constants; GameController makes one at start.
/// </summary>
public class GameConstants {
}
