/*
 * Builds a type's reflected description from four reflection passes over instance constructors,
 * properties, fields and methods. Each pass converts the results into this library's
 * ConstructorInfo, AccessoriesInfo, MethodInfo and ParameterInfo types. Constructors and methods
 * come with a parallel array of parameter lists, so parameters[i] belongs to member i. Fields and
 * properties are gathered up the base-type chain into one list and stop at object or the Unity
 * base types.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;
using EasyJection.Binding.Extensions;
using EasyJection.Extensions;
using EasyJection.Reflection.Utils;

namespace EasyJection.Reflection
{
    public class ReflectionFactory : IReflectionFactory
    {
        public IReflectedData Create(Type type)
        {
            // The unqualified ConstructorInfo, MethodInfo and ParameterInfo are this library's
            // types, distinct from the System.Reflection ones that the code names in full.
            var constructs = GetConstructors(type);
            var props = GetProperties(type);
            var fields = GetFields(type);
            var methods = GetMethods(type);

            return new ReflectedData(type, constructs, props, fields, methods);
        }

        private ParameterInfo[][] GetParameters(MethodBase[] methods)
        {
            // One entry per method, in the same order, so callers can pair methods[i] with
            // parameters[i].
            ParameterInfo[][] parameters = new ParameterInfo[methods.Length][];

            for (int i = 0; i < parameters.Length; i++)
                parameters[i] = GetParameters(methods[i]);

            return parameters;
        }

        private ParameterInfo[] GetParameters(MethodBase method)
        {
            var rawParameters = method.GetParameters();

            // A parameterless member yields null rather than an empty array, so the jagged arrays
            // can hold null entries that readers must check.
            if (rawParameters == null || rawParameters.Length == 0)
                return null;

            ParameterInfo[] parameters = new ParameterInfo[rawParameters.Length];

            for (int i = 0; i < parameters.Length; i++)
            {
                var parameterInfo = rawParameters[i];
                // Only the type and the name of each parameter are kept.
                parameters[i] = new ParameterInfo(parameterInfo.ParameterType, parameterInfo.Name);
            }

            return parameters;
        }

        private ConstructorInfo[] GetConstructors(System.Reflection.ConstructorInfo[] constructors)
        {
            ConstructorInfo[] compileableConstructors = new ConstructorInfo[constructors.Length];

            for (int i = 0; i < compileableConstructors.Length; i++)
                compileableConstructors[i] = new ConstructorInfo(constructors[i]);

            return compileableConstructors;
        }

        private (ConstructorInfo[], ParameterInfo[][]) GetConstructors(Type type) 
            => GetConstructors(type, new List<System.Reflection.ConstructorInfo>(16));
        
        private (ConstructorInfo[], ParameterInfo[][]) GetConstructors(Type type, List<System.Reflection.ConstructorInfo> list)
        {
            // Takes public and non-public instance constructors; static constructors are left out
            // because Static is not requested.
            var constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            list.AddRange(constructors);
            var listCtors = list.ToArray();

            return (GetConstructors(listCtors), GetParameters(listCtors));
        }

        private (MethodInfo[], ParameterInfo[][]) GetMethods(Type type)
        {
            var methods = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            var refinedMethods = new List<MethodInfo>(methods.Length);
            var parameters = new List<ParameterInfo[]>(methods.Length);

            for (int i = 0; i < methods.Length; i++)
            {
                // Drops methods declared by object, such as ToString, and special-name methods
                // such as property accessors and operators.
                if (methods[i].DeclaringType == typeof(Object)
                    || methods[i].IsSpecialName) //From object...
                    continue;

                // Both lists grow together, so the returned arrays stay index-aligned.
                refinedMethods.Add(new MethodInfo(methods[i]));
                parameters.Add(GetParameters(methods[i]));
            }

            return (refinedMethods.ToArray(), parameters.ToArray());
        }

        private AccessoriesInfo[] GetFields(Type type)
            => GetFields(type,
                new List<AccessoriesInfo>(16));

        private AccessoriesInfo[] GetFields(Type type, IList<AccessoriesInfo> list)
        {
            // DeclaredOnly plus the walk to the base type reads each class once. It also reaches
            // private fields of base classes, which a single call on the derived type would not
            // return.
            var fields = type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            for (int i = 0; i < fields.Length; i++)
                list.Add(new AccessoriesInfo(fields[i]));

            //Support base class if exists...
            var baseType = type.BaseType();
            // Example: for C deriving from B deriving from MonoBehaviour, the list holds C's
            // fields and then B's, and the walk stops before MonoBehaviour.
            if (baseType != null
                && baseType != typeof(object) //All classes have base == object!
                && baseType != UnityEngineBinding.TYPE_MONOBEHAVIOUR //UnityEngine classes!
                && baseType != UnityEngineBinding.TYPE_GAMEOBJECT
                && baseType != UnityEngineBinding.TYPE_COMPONENT)
            {
                return GetFields(baseType, list);
            }

            return list.ToArray();
        }

        private AccessoriesInfo[] GetProperties(Type type)
            => GetProperties(type,
                new List<AccessoriesInfo>(16));

        private AccessoriesInfo[] GetProperties(Type type, IList<AccessoriesInfo> list)
        {
            // Same per-level walk as GetFields, applied to properties, so the derived type's
            // properties come first.
            var properties = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

            for (int i = 0; i < properties.Length; i++)
                list.Add(new AccessoriesInfo(properties[i]));

            //Support base class if exists...
            var baseType = type.BaseType();
            if (baseType != null
                && baseType != typeof(object) //All classes have base == object!
                && baseType != UnityEngineBinding.TYPE_MONOBEHAVIOUR //UnityEngine classes!
                && baseType != UnityEngineBinding.TYPE_GAMEOBJECT
                && baseType != UnityEngineBinding.TYPE_COMPONENT)
            {
                return GetProperties(baseType, list);
            }

            return list.ToArray();
        }
    }
}
