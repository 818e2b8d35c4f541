using EasyJection.Hooking;

namespace EasyJection.Binding
{
    /// <summary>
    /// A binding is the hook container of its type's methods, so its indexer is their hook list.
    /// </summary>
    public interface IBindingData : IHookContainer
    {
    }
}
