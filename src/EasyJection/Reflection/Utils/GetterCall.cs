namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Reads a field or property of instance.
    /// </summary>
    public delegate object GetterCall(object instance);
}
