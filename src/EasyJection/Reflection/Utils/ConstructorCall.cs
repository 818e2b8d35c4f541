namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Calls a constructor that takes no arguments.
    /// </summary>
    public delegate object ConstructorCall();
}
