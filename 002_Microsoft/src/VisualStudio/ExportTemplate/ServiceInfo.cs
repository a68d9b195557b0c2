using System;

namespace Microsoft.VisualStudio.ExportTemplate
{
    /// <summary>
    /// Describes a service offered by the package: its implementing class,
    /// its interface and the instance once created.
    /// </summary>
    internal class ServiceInfo
    {
        /// <summary>
        /// ServiceInstance stays null until first requested through OnCreateService.
        /// </summary>
        public Type ServiceClassType;
        public Type ServiceInterfaceType;
        public object ServiceInstance;

        public ServiceInfo(Type serviceClass, Type serviceInterface)
        {
            ServiceClassType = serviceClass;
            ServiceInterfaceType = serviceInterface;
        }
    }
}
