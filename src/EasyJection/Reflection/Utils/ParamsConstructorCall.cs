namespace EasyJection.Reflection.Utils
{
    /// <summary>
    /// Calls a constructor with its arguments in declared order.
    /// </summary>
    public delegate object ParamsConstructorCall(object[] parameters);
}
