/*
 * Declares a disposable manager with two calls on an instance and arguments: one returns an
 * object, one nothing.
 */
using System;
using EasyJection.Binding;

namespace EasyJection.Hooking
{
    public interface IHookManager : IDisposable
    {
        void InvokeOriginalMethodVoid((IContainer, IBindingData)? data, object instance, params object[] args);

        object InvokeOriginalMethodResult((IContainer, IBindingData)? data, object instance, params object[] args);
    }
}
