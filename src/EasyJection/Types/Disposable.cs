using System;

namespace EasyJection.Types
{
    /// <summary>
    /// Runs Remove on the first Dispose only; later calls do nothing.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        private bool disposed;

        public void Dispose()
        {
            if (disposed)
                return;

            disposed = true;
            Remove();
        }

        protected abstract void Remove();
    }
}
