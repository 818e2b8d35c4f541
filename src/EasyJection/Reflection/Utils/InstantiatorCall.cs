namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Calls a parameterless method of instance that returns the object it creates.
    /// </summary>
    public delegate object InstantiatorCall(object instance);
}
