using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Encore.BusinessAreas.Infrastructure.Contracts
{
    /// <summary>
    /// Base of a business area's factory: hands out the class registered for an interface, found by its
    /// assembly and class names, so that callers need no hard reference to the assembly that implements it.
    /// </summary>
    public abstract class BAFactoryBase
    {
        /// <summary>
        /// Ties an interface to the class, and the assembly holding it, that implements it.
        /// </summary>
        public class TypeDefinition
        {
            public string AssemblyName { get; set; }
            public string ClassName { get; set; }
            public Type Interface { get; set; }
        }

        /// <summary>
        /// The types that this business area hands out.
        /// </summary>
        protected abstract IEnumerable<TypeDefinition> RegisterSupportedTypes();

        /// <summary>
        /// Creates the class registered for T with its parameterless constructor; a T that is not registered throws.
        /// </summary>
        public T GetObject<T>()
        {
            TypeDefinition definition = RegisterSupportedTypes().FirstOrDefault(d => d.Interface == typeof(T))
                ?? throw new InvalidOperationException(typeof(T).FullName + " is not registered in this factory.");
            Type type = Assembly.Load(definition.AssemblyName).GetType(definition.ClassName, true);
            return (T)Activator.CreateInstance(type);
        }
    }
}
