using Encore.BusinessAreas.Infrastructure.Contracts;
using Encore.ReportsManagement.Contract.Interfaces;
using System.Collections.Generic;

namespace Encore.ReportsManagement.Contract.Factories
{
    /// <summary>
    /// This static factory provides a cross BA mechanism to retrieve objects without having a hard reference to them.
    /// For example, if the business area required to retrieve an object is not accessible via the business area
    /// reference files or you require a service object.
    /// 
    /// To use simply call:
    /// 
    ///   IClassName classObjectInterfaceRef = Encore.ReportsManagement.Contract.Factories.ReportsManagementFactory.GetObject<IClassName>();
    /// 
    /// Where IClassName is the interface of the object you want to return.
    /// </summary>
    public class ReportsManagementFactory
    {
        // Reference to our concrete factory
        private static readonly ReportsManagementBAFactory _reportsManagementBAFactory = new ReportsManagementBAFactory();

        /// <summary>
        /// This generic method will return a concrete instance that represents the generic type <T> passed to this
        /// method.  The type passed must also exist within this BA in order to find it and return it.
        /// 
        /// Example usage:
        /// 
        /// IClassName classObjectInterfaceRef = Encore.ReportsManagement.Contract.Factories.ReportsManagementFactory.GetObject< IClassName >();
        /// 
        /// Where IClassName is the interface of the object you want to return.
        /// </summary>
        static public T GetObject<T>()
        {
            // Resolves T through the shared static factory instance, so every caller in the
            // process goes through the same registration list. A T that is not registered in
            // ReportsManagementBAFactory cannot be resolved here; what happens then is decided by
            // BAFactoryBase.GetObject.
            return _reportsManagementBAFactory.GetObject<T>();
        }
    }
    
    /// <summary>
    /// This class is an extension of the BAFactoryBase class which defines types that exist within this BA
    /// </summary>
    internal class ReportsManagementBAFactory: BAFactoryBase
    {
        /// <summary>
        /// Each entry ties an interface to a class named only by string, so a renamed or moved BW
        /// class still compiles here and fails only when resolved at run time. The assembly name,
        /// class name and interface must agree with the built assembly for the lookup to work.
        /// </summary>
        protected override IEnumerable<BAFactoryBase.TypeDefinition> RegisterSupportedTypes()
        {
            // Register the classes that exist in this BA that we need to be able to access from other BA's using 
            // The AddTypeDefinition method. The first para is the name of the DLL as defined in the "AssemblyInfo.cs" file,
            // the second is the class we want to instantiate using the interface so we have the full name space and the 
            // third is the interface that we want to use to recognise our class (NOTE: The class object MUST implement this
            // interface).
            yield return new BAFactoryBase.TypeDefinition { AssemblyName = "Encore.ReportsManagement", ClassName = "Encore.ReportsManagement.BW.RetrieveBusinessReportsDataBW", Interface = typeof(Encore.ReportsManagement.Contract.Interfaces.IRetrieveBusinessReportData) };
            // Mismatches in plural naming between the interface and the class are fine, because
            // resolution goes by the class name string as written, not by name convention.
            yield return new BAFactoryBase.TypeDefinition { AssemblyName = "Encore.ReportsManagement", ClassName = "Encore.ReportsManagement.BW.RetrieveInteractionReportDataBW", Interface = typeof(Encore.ReportsManagement.Contract.Interfaces.IRetrieveInteractionReportData) };
            // Because these entries come from an iterator, the list is built lazily each time it
            // is enumerated. Add a new contract interface here as a new yield line, or callers
            // cannot obtain it through the factory.
            yield return new BAFactoryBase.TypeDefinition { AssemblyName = "Encore.ReportsManagement", ClassName = "Encore.ReportsManagement.BW.RetrieveTherapyReportDataBW", Interface = typeof(Encore.ReportsManagement.Contract.Interfaces.IRetrieveTherapyReportData) };
        }
    }
}
