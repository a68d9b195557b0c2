using System.Resources;
using System.Globalization;
using System.Reflection;
using System.ComponentModel;
#pragma warning disable 1591

namespace Microsoft.VisualStudio.ExportTemplate.ExportTemplateWizard 
{
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class Resources {
        
        private static global::System.Resources.ResourceManager _resMgr;
        
        private static global::System.Globalization.CultureInfo _resCulture;
        
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resMgr, null)) {
                    // Created lazily on first access. Two threads may each build one, and the last
                    // assignment wins, which is harmless since they are equivalent.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Microsoft.VisualStudio.VSTemplates.Resources", typeof(Resources).Assembly);
                    _resMgr = temp;
                }
                return _resMgr;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                // When this is null, lookups use the thread's CurrentUICulture.
                return _resCulture;
            }
            set {
                _resCulture = value;
            }
        }

		/// <summary>
		///   Looks up a localized string similar to General.
		/// </summary>
		public static string GeneralCategory
		{
			get
			{
				// Resource key "generalCategory"; the lookup returns null when the key is missing.
				return ResourceManager.GetString("generalCategory", _resCulture);
			}
		}
	}
}
