using System;

namespace EasyJection.Extensions
{
    public static class TypeExtension
    {
        /// <summary>
        /// Null for object and for interfaces.
        /// </summary>
        public static Type BaseType(this Type type)
            => type.BaseType;
    }
}
