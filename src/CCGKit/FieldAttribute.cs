/*
 * Base attribute giving an editor field a label prefix and a display width; Draw is an empty
 * virtual hook for subclasses.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace CCGKit
{
    /// <summary>
    /// Represents an editor field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class FieldAttribute : Attribute
    {
        public string prefix { get; private set; }

        public int width { get; set; }

        public FieldAttribute(string prefix)
        {
            this.prefix = prefix;
            // Subclasses may overwrite this; several set it to 100.
            width = 30;
        }


        public virtual void Draw(GameConfiguration gameConfig, System.Object instance, ref FieldInfo field)
        {
        }
    }
}
