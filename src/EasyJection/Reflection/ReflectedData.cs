/*
 * Holds the reflection arrays of one type; the constructor fills them once and disposal clears
 * them.
 */
using System;
using EasyJection.Types;

namespace EasyJection.Reflection
{
    /// <summary>
    /// What ReflectionFactory collects for one type. The parameters of the methods are not kept.
    /// </summary>
    public class ReflectedData : Disposable, IReflectedData
    {
        public ConstructorInfo[] Constructors { get; private set; }

        public ParameterInfo[][] ConstructorParameters { get; private set; }

        public AccessoriesInfo[] Properties { get; private set; }

        public AccessoriesInfo[] Fields { get; private set; }

        public MethodInfo[] Methods { get; private set; }

        /// <summary>
        /// Deconstructing the tuple in one step keeps Constructors and ConstructorParameters
        /// index-aligned; the type argument itself is not stored.
        /// </summary>
        public ReflectedData(Type type, (ConstructorInfo[], ParameterInfo[][]) constructors, AccessoriesInfo[] properties,
            AccessoriesInfo[] fields, (MethodInfo[], ParameterInfo[][]) methods)
        {
            (Constructors, ConstructorParameters) = constructors;
            Properties = properties;
            Fields = fields;
            Methods = methods.Item1;
        }

        /// <summary>
        /// Disposable calls this on the first Dispose only; after that every property reads null,
        /// so the data must not be used once disposed.
        /// </summary>
        protected override void Remove()
        {
            Constructors = null;
            ConstructorParameters = null;
            Properties = null;
            Fields = null;
            Methods = null;
        }
    }
}
