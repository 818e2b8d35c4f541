using System;

namespace CCGKit
{
    /// <summary>
    /// Represents a card effect.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class CardTargetAttribute : Attribute
    {
    }
}
