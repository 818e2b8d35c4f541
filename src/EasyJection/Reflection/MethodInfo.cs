namespace EasyJection.Reflection
{
    public class MethodInfo
    {
        public string Name => Info.Name;

        /// <summary>
        /// The raw method, which is what a hook patches.
        /// </summary>
        public System.Reflection.MethodInfo Info { get; }

        public MethodInfo(System.Reflection.MethodInfo method)
            => Info = method;
    }
}
