using System;

namespace CCGKit
{
    /// <summary>
    /// Represents a player effect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PlayerTargetAttribute : Attribute
    {
    }
}
