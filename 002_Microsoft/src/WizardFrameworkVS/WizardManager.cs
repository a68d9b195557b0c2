using EnvDTE;
using System.Windows.Forms;
using System.Reflection;				// Used for assembly/type loading.
using System.Runtime.InteropServices;
using Microsoft.WizardFramework;

namespace Microsoft.WizardFrameworkVS
{
    /// <summary>
    /// This interface is implemented by our wizardess.  The IDTWizard interface is a COM interface, and thus only
    /// the receive method should be defined.
    /// 
    /// The execute method is defined in this particular implementation of the wizard framework.  The Wizardess passed
    /// into it is actually casted into the correct wizard for the project type, and narrowed for internal use.  Since
    /// the wizardess interface is a COM interface, it makes sense to only rely on it for communicating with COM enabled
    /// objects.
    /// 
    /// To accomplish this, the execute method casts the Object interface into it's native object type.  The arguments
    /// are then placed into the wizardInputs object, and the callback is run.  When the callback returns, the arguments
    /// are returned.  The application object is released, and the ExecuteResult is returned.  At this point, the wizardess
    /// returns control to the calling method.
    /// </summary>
    /// 
    [Guid("5C0C15BD-0023-44ff-B39E-2DD32BE65A84")]
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class WizardManager : IDTWizard
    { 
        #region Public methods

        /// <summary>
        /// The wizardess's method of entry.  This is a Method defined in_DTEWizardEvents.
        /// </summary>
        /// <param name="Application">The _DTE interface passed in from the IDE</param>
        /// <param name="hwndOwner">The parent window for UI.</param>
        /// <param name="ContextParams">Context parameters passed in from the IDE that tell us what kind of project
        /// we're coming from, etc.</param>
        /// <param name="CustomParams">Custom params that enables us to implement wizards again as engines.
        /// These are passed through the .vsz file.</param>
        /// <param name="wr">The result type of the wizard.  Taken from _DTEWizardEvents.</param>
        [System.CLSCompliant(false)]
        public void Execute( object Application, 
                             int hwndOwner, 
                             ref object[] ContextParams, 
                             ref object[] CustomParams, 
                             ref wizardResult wr )
        {
            // Entry point the IDE calls through IDTWizard. Order matters: store the parameters,
            // read the custom parameters, set the resource culture, then run the wizard.
            string[] paramPair;
            string param;

            char[] splitChar = { '=' };			// Used to split parameter value pairs.
        
            System.Collections.IEnumerator enumerator = null;	// Used to enumerate CustomParams.

            // AddItem throws on duplicates, so calling Execute twice on one instance fails here.
            wizardInputs.AddItem( Generic.wiTaskName, Generic.wiContextParams, ContextParams );	// The safearray is passed from one parameter into the other as a COM object.
            wizardInputs.AddItem( Generic.wiTaskName, Generic.wiCustomParams, CustomParams );	// The safearray is passed from one parameter into the other as a COM object.
            wizardInputs.AddItem( Generic.wiTaskName, "WizardResult", wr );

            // First determine any custom information coming in from the vsz file.	
            enumerator = CustomParams.GetEnumerator();

            while( enumerator.MoveNext() )
            {
                // Each custom parameter is expected as "Key=Value", e.g. "Engine=My.EngineType"
                // sets engine to "My.EngineType".
                param = enumerator.Current.ToString();	// Get the param value pair.
                // A parameter with no '=' leaves paramPair one element long, so paramPair[1]
                // throws for a recognised key; only the first '=' splits, so a value keeps its own
                // '=' signs, as a full assembly name has.
                paramPair = param.Split( splitChar, 2 );	// Split it on the first '='.
                                                            
                if ( System.String.Equals( paramPair[0], "Engine", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    engine = paramPair[1];							// Set the engine type.
                else if ( System.String.Equals( paramPair[0], 
                    "EngineAssemblyName", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    engineAssemblyName = paramPair[1];				// Set the engine assembly name.
                else if ( System.String.Equals( paramPair[0], 
                    "Initializer", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    initializer = paramPair[1];						// Set the initializer type.
                else if ( System.String.Equals( paramPair[0], 
                    "InitializerAssemblyName", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    initializerAssemblyName = paramPair[1];			// Set the initializer asssembly name.
                else if ( System.String.Equals( paramPair[0], "UI", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    ui = paramPair[1];								// Set the UI type.
                else if ( System.String.Equals( paramPair[0], 
                    "UIAssemblyName", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                    uiAssemblyName = paramPair[1];					// Set the UI assembly name.
                else if ( System.String.Equals( paramPair[0], 
                    "ProjectType", 
                    System.StringComparison.OrdinalIgnoreCase ) )
                {
                    // Any ProjectType other than WinForm or WebForm is ignored and no designer
                    // type is stored.
                    if ( System.String.Equals(paramPair[1], Generic.wiWinForm, 
                         System.StringComparison.OrdinalIgnoreCase ) )
                        wizardInputs.AddItem(Generic.wiTaskName, 
                          Generic.wiDesignerType, Generic.wiWinForm );	// Set win form designer
                    else if ( System.String.Equals( paramPair[1], 
                              Generic.wiWebForm, 
                              System.StringComparison.OrdinalIgnoreCase ) )
                        wizardInputs.AddItem(Generic.wiTaskName, 
                          Generic.wiDesignerType, Generic.wiWebForm );	// Set web form designer
                }
            }

            // Application must be a _DTE; the cast just below throws otherwise.
            wizardInputs.AddItem( Generic.wiTaskName, Generic.wiApplication, Application );	// The _DTE interface.
            System.Globalization.CultureInfo ci = 
                new System.Globalization.CultureInfo( ((_DTE)Application).LocaleID );
            // Set before the wizard runs so error messages from WizardInputs and the engine check
            // use the IDE's locale.
            Microsoft.WizardFrameworkVS.Properties.Resources.Culture = ci;
            ExecuteWizard( ref wr );
        }
        #endregion

        #region Private methods

        /// <summary>
        /// This method is the pure logic of the wizard.  Initializers, engines, and ui's are
        /// loaded according to data passed in using the custom params attribute in the .vsz files.
        /// </summary>
        /// <param name="wr">The result code of this wizard.</param>
        private void ExecuteWizard( ref wizardResult wr )
        {
            // Loads the initializer, engine and UI types by name and passes each the shared
            // WizardInputs through its constructor.
            Assembly assembly = null;
            // Tracks the assembly last loaded so the engine and UI reuse it when they share its
            // name, compared ignoring case.
            string lastAssemblyName = string.Empty;

            System.Type asmType = null;

            WizardEngine engineObject = null;
            WizardCallback callback = null;
        
            // Every loaded type must have a public constructor taking exactly one WizardInputs.
            object[] constructorParams = new object[1];
            constructorParams[0] = wizardInputs;
        
            // Default of success, so a wizard with no initializer proceeds.
            wizardInputs.AddEditItem( Generic.wiTaskName, 
                                      Generic.wiWizardInitialized, 
                                      wizardResult.wizardResultSuccess );
            
            if ( initializer != null && initializerAssemblyName != null )
            {
                // Assembly.Load throws rather than returning null when the name cannot be
                // resolved.
                assembly = Assembly.Load(initializerAssemblyName);
                
                if (assembly != null)
                {
                    lastAssemblyName = initializerAssemblyName;
                    // GetType returns null for an unknown type name, and CreateInstance then
                    // throws.
                    asmType = assembly.GetType( initializer );
                    System.Activator.CreateInstance( asmType, constructorParams );
                }
            }

            wizardResult wi = 
                (wizardResult)wizardInputs.FindItem( Generic.wiTaskName, 
                                                     Generic.wiWizardInitialized );
            
            // Any value other than success, written by the initializer, is returned as the wizard
            // result and skips engine and UI.
            if ( wi != wizardResult.wizardResultSuccess )
            {
                wr = wi;
                return;
            }

            if (engineAssemblyName != null && engine != null )
            {
                // Only reloads when the name differs from the initializer's; otherwise the
                // initializer's assembly is reused. The engine's name is then the last loaded.
                if ( !System.String.Equals(lastAssemblyName, 
                                     engineAssemblyName, 
                                     System.StringComparison.OrdinalIgnoreCase ) )
                    assembly = Assembly.Load(engineAssemblyName);

                // If engineAssemblyName matched the initializer's name, this is the initializer's
                // assembly.
                if (assembly != null)
                {
                    lastAssemblyName = engineAssemblyName;
                    asmType = assembly.GetType(engine);
                    engineObject = (WizardEngine)System.Activator.CreateInstance(asmType, constructorParams);
                }
            }

            // There must be a engine for there to be a wizard.
            if ( engineObject == null )
                throw new System.NullReferenceException( 
                               Microsoft.WizardFrameworkVS.Properties.Resources.WizardEngineNull );

            // Only load the callback and start things running if we have any tasks to do.
            // This could be because of an error while loading the Engine, or simply because no tasks are registered.
            if ( engineObject.TasksRegistered )
            {
                // The engine's OnListChanged is published so tasks can register with it later.
                callback = new WizardCallback( engineObject.OnListChanged );		// Set up callback from engine.

                // Add the wizard callback to the wizard inputs - Tasks can register with it later.
                wizardInputs.AddItem(Generic.wiTaskName, Generic.wiWizardCallback, callback);
            }

            // Now load and run the UIObject.
            if ( ui != null && uiAssemblyName != null )
            {
                // Compared with the name of the assembly loaded last, the engine's; the UI reuses
                // that assembly only when it names the same one.
                if (!System.String.Equals(lastAssemblyName, 
                                          uiAssemblyName, 
                                          System.StringComparison.OrdinalIgnoreCase) )
                    assembly = Assembly.Load(uiAssemblyName);
                
                if (assembly != null)
                {
                    asmType = assembly.GetType(ui);
                    WizardForm uiObject = (WizardForm)System.Activator.CreateInstance(asmType, 
																						constructorParams);
                    // Cancel is stored first so that closing the UI without setting a result skips
                    // the engine; AddItem throws if a result already exists.
                    wizardInputs.AddItem( Generic.wiTaskName, 
                                          Generic.wiResult, 
                                          DialogResult.Cancel );	
                    // Start is expected to return once the user has finished with the form.
                    uiObject.Start();
                    uiObject = null;
                }
            }

            // Execute the engine only if the UI reported OK. No result, as with no UI, is not OK;
            // the IDE is then told that the wizard was cancelled.
            if ( DialogResult.OK.Equals( wizardInputs.FindItem( Generic.wiTaskName, Generic.wiResult ) ) )
                    engineObject.Execute( wizardInputs );
            else
            {
                wr = wizardResult.wizardResultCancel;
                return;
            }
        
            wr = wizardResult.wizardResultSuccess;
        }
        #endregion

        #region Private members

        /// <summary>
        /// Set from the custom parameters; a type and its assembly must both be present for that
        /// part to load.
        /// </summary>
        private string engine;					// Engine type to be instantiated.
        private string engineAssemblyName;		// Contains the assembly for the engine.
        private string initializer;				// Initializer to be instantiated.
        private string initializerAssemblyName;	// Contains the assembly for the initializer.
        private string ui;						// UIClass to be instatiated
        private string uiAssemblyName;			// Contains the assembly for the UIClass.

        /// <summary>
        /// One instance per WizardManager, shared by reference with the initializer, engine and UI.
        /// </summary>
        WizardInputs wizardInputs = new WizardInputs();	// Stores HTMLWindow and DTE objects
										// that are passed in to the wizardess.  This
										// object is referenced in all the other classes
										// that span across the application.

        #endregion
    }
}
