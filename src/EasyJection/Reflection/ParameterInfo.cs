/*
 * Holds one parameter's type and name, both fixed when it is constructed.
 */
using System;

namespace EasyJection.Reflection
{
    public class ParameterInfo
    {
        public Type Type { get; }

        public string Name { get; }

        public ParameterInfo(Type type, string name)
        {
            Type = type;
            Name = name;
        }
    }
}
