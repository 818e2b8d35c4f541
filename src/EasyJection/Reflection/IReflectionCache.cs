using System;

namespace EasyJection.Reflection
{
    public interface IReflectionCache
    {
        /// <summary>
        /// Reflects the type on its first request.
        /// </summary>
        IReflectedData this[Type type] { get; }
    }
}
