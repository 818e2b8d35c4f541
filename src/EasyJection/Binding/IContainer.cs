using System;

namespace EasyJection.Binding
{
    public interface IContainer : IDisposable
    {
        BindingData Bind<T>();

        /// <summary>
        /// Sets each field and settable property of instance whose type is bound here.
        /// </summary>
        void Inject(object instance);
    }
}
