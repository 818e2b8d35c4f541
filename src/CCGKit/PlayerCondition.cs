namespace CCGKit
{
    /// <summary>
    /// A condition a target player must fulfil.
    /// </summary>
    public abstract class PlayerCondition
    {
        public abstract bool IsTrue(PlayerInfo player);
    }
}
