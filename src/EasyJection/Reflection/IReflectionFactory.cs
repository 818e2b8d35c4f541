/*
 * Declares building the reflected data of one given type.
 */
using System;

namespace EasyJection.Reflection
{
    public interface IReflectionFactory
    {
        IReflectedData Create(Type type);
    }
}
