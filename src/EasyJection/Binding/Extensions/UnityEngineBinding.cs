using System;

namespace EasyJection.Binding.Extensions
{
    /// <summary>
    /// Engine base types where the reflection walk up a type's bases stops.
    /// </summary>
    public static class UnityEngineBinding
    {
        public static readonly Type TYPE_MONOBEHAVIOUR = typeof(UnityEngine.MonoBehaviour);
        public static readonly Type TYPE_GAMEOBJECT = typeof(UnityEngine.GameObject);
        public static readonly Type TYPE_COMPONENT = typeof(UnityEngine.Component);
    }
}
