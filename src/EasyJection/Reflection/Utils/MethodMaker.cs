/*
 * Wraps constructors, fields, properties and methods in this library's delegate types. Each
 * delegate goes through reflection (Invoke, GetValue, SetValue) every time it is called.
 */
using System.Reflection;

namespace EasyJection.Reflection.Utils
{

    public static class MethodMaker
    {
        /// <summary>
        /// Passes a null argument array, so it suits only parameterless constructors.
        /// </summary>
        public static ConstructorCall CreateConstructor(System.Reflection.ConstructorInfo constructor)
            => () => constructor.Invoke(null);

        public static ParamsConstructorCall CreateParameterizedConstructor(System.Reflection.ConstructorInfo constructor)
            => (parameters) => constructor.Invoke(parameters);

        public static SetterCall CreateFieldSetter(FieldInfo fieldInfo)
            => (instance, value) => fieldInfo.SetValue(instance, value);

        public static GetterCall CreateFieldGetter(FieldInfo fieldInfo)
            => (instance) => fieldInfo.GetValue(instance);

        public static SetterCall CreatePropertySetter(PropertyInfo propertyInfo)
            => (instance, value) => propertyInfo.SetValue(instance, value, null);

        /// <summary>
        /// A write-only property gets a null getter, so callers must check the result before
        /// calling it.
        /// </summary>
        public static GetterCall CreatePropertyGetter(PropertyInfo propertyInfo)
            => propertyInfo.CanRead
                ? (instance) => propertyInfo.GetValue(instance, null)
                : (GetterCall)null;

        /// <summary>
        /// A null argument array invokes the method with no arguments; for a static method the
        /// instance is ignored.
        /// </summary>
        public static MethodCall CreateParameterlessMethod(System.Reflection.MethodInfo methodInfo)
            => (instance) => methodInfo.Invoke(instance, null);

        public static ParamsMethodCall CreateParameterizedMethod(System.Reflection.MethodInfo methodInfo)
            => (instance, parameters) => methodInfo.Invoke(instance, parameters);

        /// <summary>
        /// Same call as CreateParameterlessMethod, returned as an InstantiatorCall.
        /// </summary>
        public static InstantiatorCall CreateInstantinateMethod(System.Reflection.MethodInfo methodInfo)
            => (instance) => methodInfo.Invoke(instance, null);
    }

}
