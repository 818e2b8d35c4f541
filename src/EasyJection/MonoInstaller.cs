using EasyJection.Binding;
using UnityEngine;

namespace EasyJection
{
    /// <summary>
    /// Binds in its Awake, so give the subclass an early [DefaultExecutionOrder] to bind before the
    /// scripts it hooks awake. Destroying it removes its bindings and hooks.
    /// </summary>
    public abstract class MonoInstaller : MonoBehaviour
    {
        protected IContainer Container { get; private set; }

        protected abstract void InstallBindings();

        private void Awake()
        {
            Container = new Container();
            InstallBindings();
        }

        private void OnDestroy()
        {
            Container?.Dispose();
        }
    }
}
