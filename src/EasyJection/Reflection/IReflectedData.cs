using System;

namespace EasyJection.Reflection
{
    public interface IReflectedData : IDisposable
    {
        ConstructorInfo[] Constructors { get; }

        /// <summary>
        /// Index-aligned with Constructors; null where a constructor takes no arguments.
        /// </summary>
        ParameterInfo[][] ConstructorParameters { get; }

        AccessoriesInfo[] Properties { get; }

        AccessoriesInfo[] Fields { get; }

        MethodInfo[] Methods { get; }
    }
}
