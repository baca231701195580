using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Encore.BusinessAreas.Infrastructure.Contracts;

/// <summary>
/// Base of a business area's factory: creates the class registered for an interface, named by assembly and class.
/// </summary>
public abstract class BAFactoryBase
{
    /// <summary>
    /// Ties an interface to the class, and its assembly, that implements it.
    /// </summary>
    public class TypeDefinition
    {
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public Type Interface { get; set; }
    }

    protected abstract IEnumerable<TypeDefinition> RegisterSupportedTypes();

    public T GetObject<T>()
    {
        TypeDefinition definition = RegisterSupportedTypes().FirstOrDefault(d => d.Interface == typeof(T))
            ?? throw new InvalidOperationException(typeof(T).FullName + " is not registered.");
        Type type = Assembly.Load(definition.AssemblyName).GetType(definition.ClassName, true);
        return (T)Activator.CreateInstance(type);
    }
}
