namespace CCGKit
{
    /// <summary>
    /// An action the server runs at the game start or at a turn's start or end, known by its name
    /// (such as "Shuffle cards").
    /// </summary>
    public class GameAction
    {
        public string name;
    }
}
