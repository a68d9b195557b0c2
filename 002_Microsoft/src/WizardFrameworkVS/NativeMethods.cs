/*
 * HRESULT sign checks plus an adapter that exposes a COM OLE service provider through
 * System.IServiceProvider. Both public GetService overloads funnel into a private one that queries
 * for IUnknown by service GUID and wraps the result as a managed object; Dispose only drops the
 * wrapped reference.
 */
namespace Microsoft.WizardFrameworkVS
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;

    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell.Interop;
    using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    [ComVisible(false)]
    class NativeMethods
    {
        public static Guid IID_IUnknown = new Guid("{00000000-0000-0000-C000-000000000046}");

        /// <summary>
        /// Negative HRESULTs are failures, so S_FALSE (1) counts as success.
        /// </summary>
        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }

        public static bool Failed(int hr)
        {
            return hr < 0;
        }
    }

    class ServiceProvider : System.IServiceProvider
    {
        IOleServiceProvider serviceProvider;

        public ServiceProvider(IOleServiceProvider sp)
        {
            this.serviceProvider = sp;
        }
        ~ServiceProvider()
        {
            Dispose();
        }

        public virtual void Dispose()
        {
            if (null != serviceProvider)
                serviceProvider = null;
        }

        public virtual object GetService(Type serviceClass)
        {
            // After Dispose this overload returns null for every type.
            if (null == this.serviceProvider)
                return null;
            if (serviceClass == null)
            {
                return null;
            }

            // The service type's GUID is the lookup key.
            return GetService(serviceClass.GUID, serviceClass);
        }

        public virtual object GetService(Guid guid)
        {
            return GetService(guid, null);
        }

        private object GetService(Guid guid, Type serviceClass)
        {
            object service = null;
            if (guid.Equals(Guid.Empty))
            {
                return null;
            }

            // Asking for the OLE provider interface itself returns the wrapped object without a
            // COM call.
            if (guid.Equals(typeof(IOleServiceProvider).GUID))
            {
                return this.serviceProvider;
            }

            IntPtr servicePtr;
            int hr = this.serviceProvider.QueryService(ref guid, ref NativeMethods.IID_IUnknown, out servicePtr);

            if (NativeMethods.Failed(hr) || servicePtr == IntPtr.Zero)
            {
                service = null;
            }
            else
            {
                service = Marshal.GetObjectForIUnknown(servicePtr);
                // GetObjectForIUnknown holds its own reference on the object, so the one handed
                // out by QueryService is released here.
                Marshal.Release(servicePtr);
            }

            return service;
        }
    }
}
