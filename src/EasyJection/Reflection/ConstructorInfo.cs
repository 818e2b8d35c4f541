using EasyJection.Reflection.Utils;

namespace EasyJection.Reflection
{
    public class ConstructorInfo
    {
        /// <summary>
        /// Passes no arguments, so only a parameterless constructor may be called through it.
        /// </summary>
        public ConstructorCall Call { get; }

        public ConstructorInfo(System.Reflection.ConstructorInfo constructor)
            => Call = MethodMaker.CreateConstructor(constructor);
    }
}
