namespace CCGKit
{
    /// <summary>
    /// Whom an effect targets.
    /// </summary>
    public abstract class Target
    {
        public EffectTarget effectTarget;

        public EffectTarget GetTarget()
        {
            return effectTarget;
        }
    }
}
