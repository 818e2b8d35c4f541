using System;
using System.Reflection;
using EasyJection.Reflection.Utils;

namespace EasyJection.Reflection
{
    /// <summary>
    /// A field or property, by its type, with the setter that injection writes through.
    /// </summary>
    public class AccessoriesInfo
    {
        public Type Type { get; }

        /// <summary>
        /// Null for a property without a setter.
        /// </summary>
        public SetterCall Setter { get; }

        public AccessoriesInfo(FieldInfo field)
        {
            Type = field.FieldType;
            Setter = MethodMaker.CreateFieldSetter(field);
        }

        public AccessoriesInfo(PropertyInfo property)
        {
            Type = property.PropertyType;
            Setter = property.CanWrite ? MethodMaker.CreatePropertySetter(property) : null;
        }
    }
}
