namespace CCGKit
{
    /// <summary>
    /// A condition a target card must fulfil.
    /// </summary>
    public abstract class CardCondition
    {
        public abstract bool IsTrue(RuntimeCard card);
    }
}
