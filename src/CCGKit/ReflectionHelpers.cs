using System;
using System.Collections.Generic;
using System.Reflection;

namespace CCGKit
{
    public static class ReflectionHelpers
    {
        #region ReflectionExtensions
        /// <summary>
        /// Gets all derived types from a given AppDomain and Type
        /// </summary>
        /// <returns>The derived types.</returns>
        /// <param name="aAppDomain">A app domain.</param>
        /// <param name="aType">A type.</param>
        public static Type[] GetAllDerivedTypes(this AppDomain aAppDomain, Type aType)
        {
            // IsSubclassOf includes indirect subclasses but excludes aType itself, and for an
            // interface it matches no implementers. GetTypes throws if any type in an assembly
            // fails to load.
            List<Type> lResult = new List<Type>();
            // Get all Assemblies in AppDomain
            Assembly[] assemblies = aAppDomain.GetAssemblies();
            foreach (var assembly in assemblies)
            {
                // Walk through each Type in Assembly
                Type[] types = assembly.GetTypes();
                foreach (var type in types)
                {
                    // If the Type is subclass, add to result...
                    if (type.IsSubclassOf(aType))
                        lResult.Add(type);
                }
            }
            // Don't forget to convert to array of Type before return
            return lResult.ToArray();
        }
        #endregion
    }
} // namespace CCGKit
