using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using EnvDTE;
using Microsoft.Win32;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using ComponentModel = System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.ExportTemplate
{
    /// <summary>
    /// This is the class that implements the package exposed by this assembly.
    ///
    /// The minimum requirement for a class to be considered a valid package for Visual Studio
    /// is to implement the IVsPackage interface and register itself with the shell.
    /// This package uses the helper classes defined inside the Managed Package Framework (MPF)
    /// to do it: it derives from the Package class that provides the implementation of the 
    /// IVsPackage interface.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("f1e4cfca-4573-4345-8718-7bde2b1f0be8")]
    [ComVisible(false)]
    public class ExportTemplatePackage : Package
    {
        
        #region Fields

        /// <summary>
        /// The same GUID is used for the package, its command set and the class attribute.
        /// </summary>
        private static readonly Guid guidExportTemplatePackage = new Guid("{f1e4cfca-4573-4345-8718-7bde2b1f0be8}");

        /// <summary>
        /// Static, so it is shared by every package instance; adding a duplicate interface type
        /// throws.
        /// </summary>
        private static Dictionary<Type, ServiceInfo> servicesHashtable = new Dictionary<Type, ServiceInfo>();

        public static readonly Guid GuidExportTemplatePackageCmd = new Guid("{f1e4cfca-4573-4345-8718-7bde2b1f0be8}");

        public static readonly Guid GuidVSStd97 = new Guid("{5efc7975-14bc-11cf-9b2b-00aa00573819}");

        public static readonly Guid GuidVSStd2K = new Guid("{1496A755-94DE-11D0-8C3F-00C04FC2AAE2}");
        
        /// <summary>
        /// Empty, so the constructor's registration loop adds no services.
        /// </summary>
        private static readonly ServiceInfo[] services = new ServiceInfo[]
            {
                
            };

        /// <summary>
        /// Set in Initialize and cleared in Dispose; StaticGetService returns null outside that
        /// span.
        /// </summary>
        protected static ExportTemplatePackage staticPackage = null;

        #endregion

        #region Constructors

        public ExportTemplatePackage()
        {
            // Runs in the constructor, before the package is sited, so GetService here may return
            // null; the menu command is registered once the package is sited (InitializeMenus).
            Application.EnableVisualStyles();
            IServiceContainer serviceContainer = GetService(typeof(IServiceContainer)) as IServiceContainer;

            if (serviceContainer != null)
            {
                ServiceCreatorCallback callback = new ServiceCreatorCallback(OnCreateService);

                for (int index = 0; index < services.Length; index++)
                {
                    serviceContainer.AddService(services[index].ServiceInterfaceType, callback, true);
                    servicesHashtable.Add(services[index].ServiceInterfaceType, services[index]);
                }
            }
        }
        #endregion

        #region Properties

        public static ExportTemplatePackage PackageInstance
        {
            get
            {
                return staticPackage;
            }
        }
        #endregion

        #region Static methods

        /// <summary>
        /// Returns an empty string on any failure, including a null shell before Initialize.
        /// </summary>
        public static string GetVisualStudioDirectory()
        {
            string designerDirectory = String.Empty;
            try
            {
                // A null shell causes a NullReferenceException here, which the catch turns into an
                // empty string.
                IVsShell shell = (IVsShell)ExportTemplatePackage.StaticGetService(typeof(IVsShell));
                object shellProperty;
                shell.GetProperty((int)__VSSPROPID.VSSPROPID_VisualStudioDir, out shellProperty);
                designerDirectory = shellProperty as string;
                if (String.IsNullOrEmpty(designerDirectory))
                {
                    designerDirectory = String.Empty;
                }
            }
            catch (Exception)
            {
                designerDirectory = String.Empty;
            }

            return designerDirectory;
        }

        public static object StaticGetService(Type serviceType)
        {
            return staticPackage != null ? staticPackage.GetService(serviceType) : null;
        }

        public static string GetPackageString(uint stringId)
        {
            return GetPackageString(stringId, guidExportTemplatePackage);
        }

        /// <summary>
        /// Gets a localized package string.
        /// </summary>
        /// <param name="stringId">The id of the resource string to get
        /// (from the .vsct file).</param>
        /// <param name="packageGuid">The package guid to get the string from.</param>
        /// <returns>A .Net string, or String.Empty if the 
        /// requested resource could not be found.</returns>
        public static string GetPackageString(uint stringId, Guid packageGuid)
        {
            string localizedString = String.Empty;

            try
            {
                IVsShell shell = (IVsShell)ExportTemplatePackage.StaticGetService(typeof(IVsShell));

                // Any failed HRESULT or exception yields an empty string rather than throwing.
                int hr = shell.LoadPackageString(ref packageGuid, stringId, out localizedString);

                if (ErrorHandler.Failed(hr))
                {
                    localizedString = String.Empty;
                }
            }
            catch (Exception)
            {
                localizedString = String.Empty;
            }

            return localizedString;
        }

        /// <summary>
        /// Gets the Visual Studio User RegistryKey
        /// </summary>
        /// <param name="relativeRegKeyPath">The relative RegKeyPath.</param>
        /// <param name="writable">The writable setting for the registry key.</param>
        /// <returns>An opened registry key.If failed returns null.</returns>
        public static RegistryKey GetVSUserRegistryKey(string relativeRegKeyPath, bool writable)
        {
            return GetVSUserRegistryKey(relativeRegKeyPath, writable, false);
        }

        /// <summary>
        /// Gets the Visual Studio User RegistryKey
        /// </summary>
        /// <param name="relativeRegKeyPath">The relative RegKeyPath.</param>
        /// <param name="writable">The writable setting for the registry key.</param>
        /// <param name="createIfNotExist">Would you like to create the 
        /// registry key if it does not exist?</param>
        /// <returns>An opened registry key.If failed returns null.</returns>
        public static RegistryKey GetVSUserRegistryKey(
            string relativeRegKeyPath,
            bool writable,
            bool createIfNotExist)
        {
            return GetVSRegistryKey(
                Registry.CurrentUser,
                relativeRegKeyPath,
                writable,
                createIfNotExist);
        }

        /// <summary>
        /// Gets the Visual Studio Machine RegistryKey
        /// </summary>
        /// <param name="relativeRegKeyPath">The relative RegKeyPath.</param>
        /// <param name="writable">The writable setting for the registry key.</param>
        /// <returns>An opened registry key.If failed returns null.</returns>
        public static RegistryKey GetVSMachineRegistryKey(string relativeRegKeyPath, bool writable)
        {
            return GetVSMachineRegistryKey(relativeRegKeyPath, writable, false);
        }

        /// <summary>
        /// Gets the Visual Studio Machine RegistryKey
        /// </summary>
        /// <param name="relativeRegKeyPath">The relative RegKeyPath.</param>
        /// <param name="writable">The writable setting for the registry key.</param>
        /// <param name="createIfNotExist">Would you like to create 
        /// the registry key if it does not exist?</param>
        /// <returns>An opened registry key.If failed returns null.</returns>
        public static RegistryKey GetVSMachineRegistryKey(
            string relativeRegKeyPath,
            bool writable,
            bool createIfNotExist)
        {
            return GetVSRegistryKey(
                Registry.LocalMachine,
                relativeRegKeyPath,
                writable,
                createIfNotExist);
        }

        /// <summary>
        /// Gets the Visual Studio RegistryKey
        /// </summary>
        /// <param name="regRoot">The registry root to open the key from.</param>
        /// <param name="relativeRegKeyPath">The relative key path
        ///  (relative to the base Visual Studio registry key).</param>
        /// <param name="writable">The writable setting for the new
        ///  registry key handle.</param>
        /// <returns>The newly opened RegistryKey, or null if failed.</returns>
        public static RegistryKey GetVSRegistryKey(
            RegistryKey regRoot,
            string relativeRegKeyPath,
            bool writable)
        {
            return GetVSRegistryKey(regRoot, relativeRegKeyPath, writable, false);
        }

        /// <summary>
        /// Gets the Visual Studio RegistryKey
        /// </summary>
        /// <param name="regRoot">The registry root to open the key from.</param>
        /// <param name="relativeRegKeyPath">The relative key path
        ///  (relative to the base Visual Studio registry key).</param>
        /// <param name="writable">The writable setting for the new
        ///  registry key handle.</param>
        /// <param name="createIfNotExist">Would you like to create 
        /// the registry key if it does not exist?</param>
        /// <returns>The newly opened RegistryKey, or null if failed.</returns>
        public static RegistryKey GetVSRegistryKey(
            RegistryKey regRoot,
            string relativeRegKeyPath,
            bool writable,
            bool createIfNotExist)
        {
            RegistryKey key = null;

            try
            {
                // The relative path is appended as is, so it must start with a backslash to form a
                // subkey path.
                string vsRegRoot = GetVsVirtualRegistryRoot();

                if (vsRegRoot == null)
                {
                    // Thrown only to reach the catch below, so callers just get null.
                    throw new Exception("Unable to get virtual VS registry root.");
                }

                vsRegRoot = vsRegRoot + relativeRegKeyPath;
                key = regRoot.OpenSubKey(vsRegRoot, writable);

                if (key == null)
                {
                    if (createIfNotExist)
                    {
                        // Creation also fails quietly into null, for example when the root is not
                        // writable.
                        key = regRoot.CreateSubKey(vsRegRoot);
                    }
                }
            }
            catch (Exception)
            {
                key = null;
            }

            return key;
        }

        /// <summary>
        /// Gets the Visual Studio virtual registry root key path.
        /// </summary>
        /// <returns>Registry key root path if successful, else null.</returns>
        public static string GetVsVirtualRegistryRoot()
        {
            string vsRegRoot = null;

            try
            {
                IVsShell shell =
                    ExportTemplatePackage.StaticGetService(typeof(IVsShell)) as IVsShell;

                if (shell != null)
                {
                    object property;

                    // Also null when the shell is not yet available, because staticPackage is
                    // unset.
                    if (ErrorHandler.Failed(shell.GetProperty((int)__VSSPROPID.VSSPROPID_VirtualRegistryRoot, out property)))
                    {
                        return null;
                    }

                    vsRegRoot = property as string;
                }
            }
            catch (Exception)
            {
                vsRegRoot = null;
            }

            return vsRegRoot;
        }
        #endregion

        #region Overriden Package Implementation

        /// <summary>
        /// Clean up/disposing resources, perform final cleanup here.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Cleared first so static helpers stop using a package being disposed.
            staticPackage = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialization of the package; called after the package is sited.
        /// </summary>
        protected override void Initialize()
        {
            // Call the base Package class to perform the 'base' initialization work,
            // after that this pointer should be setup and can be used
            base.Initialize();

            // Set Instance
            staticPackage = this;

            // Registers the Export Template command with the IDE's menu command service.
            InitializeMenus();
        }

        #endregion

        #region Private methods & functions

        private void InitializeMenus()
        {
            try
            {
                IMenuCommandService mcs = (IMenuCommandService)StaticGetService(typeof(IMenuCommandService));
                // ExportTemplateWizard swallows exceptions, so a null service leaves the command
                // unregistered silently.
                new ExportTemplateWizard.ExportTemplateWizard(mcs);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private object OnCreateService(IServiceContainer container, Type serviceType)
        {
            // The dictionary indexer throws KeyNotFoundException for an unregistered type, so the
            // null check below catches only a stored null.
            ServiceInfo info = servicesHashtable[serviceType];

            if (info != null)
            {
                // Created lazily on first request and cached on the shared ServiceInfo.
                if (info.ServiceInstance == null)
                {
                    info.ServiceInstance = Activator.CreateInstance(info.ServiceClassType);
                }

                return info.ServiceInstance;
            }

            return null;
        }
        #endregion
    }
}
