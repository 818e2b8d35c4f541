namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Writes a field or property of instance.
    /// </summary>
    public delegate void SetterCall(object instance, object value);
}
