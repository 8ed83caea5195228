/*
 * Connects the tendon designer to an external structural model reached through IdeaExport. The
 * constructor finds the folder of CI.BasicTypes.dll, hooks assembly resolution to that folder,
 * puts an axis application object under key 859 and loads the designer project. Run takes the
 * imported model through the TendonDesigner, pushes prestress loads back with UpdateAxis and
 * archives the working directory with Save. CalculateAll and the result getters let the designer
 * start a linear analysis and read member forces and deformations by load case Id. The analysing
 * flag stops a second analysis while one is running, and Dispose unhooks the resolver and removes
 * key 859.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.DataModel;
using System.IO;
using GALVENO.StructModel.Loading;
using AnalysisModel;
using CI.Common;
using GALVENO.Imports;
using GALVENO.UI.Services.Prestress;
using Unity;

using SyneLin.ImportUI;

using SyneLin.ImportUI.Properties;
using SyneLin.MPRL;
using SyneLin.MprlManager;

namespace SyneLin.Axis
{
	public partial class CTDController : IModeler, IDisposable
	{
		/// <summary>
		/// Folder of the referenced CI.BasicTypes.dll, set by the constructor and read by
		/// CurrentDomainAssemblyResolve. Being static, it keeps the value from the last controller
		/// built. If no referenced assembly matches it stays empty, and the resolver then builds
		/// paths relative to the current directory.
		/// </summary>
		private static string currentInstalationDirectory = "";
		#region Private members
		/// <summary>
		/// Delegate chain behind the CalculationStatus event. Only the synchronized accessors
		/// change it, and it is read once per raise.
		/// </summary>
		private CalculationStatusHandler					hr;
		/// <summary>
		/// Delegate chain behind the CalculationFinished event, kept the same way as hr.
		/// </summary>
		private CalculationFinishedHandler					hs;
		private GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject project;
		private IServiceInputParam							serviceInputParam;
		private IdeaExport									m_ideaExport;
		              
		/// <summary>
		/// True only while CalculateAll is inside its analysis, so a repeated or nested call cannot
		/// start another one. Run sets it back to false.
		/// </summary>
		private bool										analysing;
		/// <summary>
		/// Filled through the ref argument of GetTDProject in the constructor. Run does nothing
		/// unless it is true.
		/// </summary>
		private bool										projectOK;
		#endregion

		public CTDController(IdeaExport ideaExport)
		{

      // Loads each referenced assembly by its full name and stops at the first whose path contains
      // CI.BasicTypes.dll, ignoring case. The folder must be known before the resolver below is
      // hooked.
      var assemblies = System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies();
      for (int i = 0; i < assemblies.Length; i++)
      {
        var dll = System.Reflection.Assembly.Load(assemblies[i].ToString());
        var path = dll.Location;
        if (path.IndexOf("CI.BasicTypes.dll", StringComparison.OrdinalIgnoreCase) >= 0)
        {
          currentInstalationDirectory = System.IO.Path.GetDirectoryName(path);
          break;
        }
      }

      // The handler is attached to the whole AppDomain, so every failed load in the domain comes
      // here until Dispose unhooks it.
      AppDomain.CurrentDomain.AssemblyResolve += CurrentDomainAssemblyResolve;

			m_ideaExport = ideaExport;

			DE.Instance.Data.Remove(859);
			var axisApplication = new AxisSupport.CAxisApplication(m_ideaExport.GetAxisApp());
			DE.Instance.Data.Add(859, axisApplication);

			m_ideaExport.TendonDesignerProjects = true;
			IServiceInputParam serviceInputParam = m_ideaExport.GetServiceInputParam();
			this.serviceInputParam = serviceInputParam;
			// Passes this controller to GetTDProject as the modeler, and projectOK comes back by
			// ref to gate Run.
			project = GetTDProject(serviceInputParam, this, ref projectOK);
			analysing = false;
		}
		#region Dispose and destructor
		/// <summary>
		/// Called only from Dispose(true). It removes the same key the constructor filled.
		/// </summary>
		void ReleaseManagedResources()
		{
			DE.Instance.Data.Remove(859);
		}

		/// <summary>
		/// Builds the analysis model from the string form of param, so a null param throws
		/// NullReferenceException.
		/// </summary>
		private static IAnalysisModel CreateAnalysisModel(object param)
		{
			return AnalysisModelK2.GetInstance(param.ToString());
		}

    /// <summary>
    /// Maps a failed load to a file under the install folder. An empty culture gives dir\Name.dll,
    /// and a culture gives the satellite layout, e.g. SyneLin.ImportUI.resources with culture sk
    /// gives dir\sk\SyneLin.ImportUI.resources.dll.
    /// </summary>
    static System.Reflection.Assembly CurrentDomainAssemblyResolve(object sender, ResolveEventArgs args)
    {
      System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(args.Name);

      string culture = assemblyName.CultureName;
      string path;
      if (culture == "")
      {
        path = System.IO.Path.Combine(currentInstalationDirectory, assemblyName.Name + ".dll");
      }
      else
      {
        path = System.IO.Path.Combine(currentInstalationDirectory, culture, assemblyName.Name + ".dll");
      }
      // LoadFrom is called only when the file exists. Otherwise the handler returns null and the
      // runtime reports the load failure as usual.
      if (File.Exists(path))
      {
        return System.Reflection.Assembly.LoadFrom(path);
      }

			return null;
		}

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both branches unhook the resolver and remove key 859; the first does so through
			// ReleaseManagedResources. No flag records a finished dispose, so a second call
			// repeats both steps.
			if (disposing)
			{
				// free managed resources
				AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomainAssemblyResolve;
				ReleaseManagedResources();
			}
			else
			{
				// free native resources if there are any
				AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomainAssemblyResolve;
				DE.Instance.Data.Remove(859);
			}
		}

		/// <summary>
		/// Disposes of the object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Runs only when the project loaded. On a successful import it gives the project the
		/// import's non-conforming entities, supplies an MprlManager through a Unity container and
		/// runs the design. It then updates the host model before Save, so the archive holds the
		/// state after the update. A DesignCodeChanged error shows a message, and any other import
		/// failure ends with no message.
		/// </summary>
		public void Run()
		{
			bool success = true;
			analysing = false;
			// success is always true here, so this tests projectOK alone.
			if (projectOK == success)
			{
				TendonDesigner prestress;
				ImportResult importResult = m_ideaExport.GetImportResult();
				if (importResult.Status == ImportStatus.Success)
				{
          project.ImportIssues = importResult.NonConfEntities;
          IUnityContainer container = new UnityContainer();
          // The registration has to be made before the container is passed to the TendonDesigner
          // constructor.
          container.RegisterInstance(typeof(IMprlManager), new MprlManager());
          prestress = new TendonDesigner(container);
					prestress.StartDesign(project);
					SplashWndController.SetCurrentState(Resources.UpdatingOriginalModel);
					UpdateAxis(m_ideaExport);

					// zachrani zmeny vykonane v TendonDesigner-e
					SplashWndController.SetCurrentState(Resources.SavingTempData);

					Save();
					if (prestress != null)
						((IDisposable)prestress).Dispose();
				}
        else if (importResult.Error == ImportError.DesignCodeChanged)
        {
          MessageBox.Show(Resources.DesignCodeChanged, Resources.Error, MessageBoxButton.OK);
        }
      }
		}
		#endregion
		#region IModeler Members

		/// <summary>
		/// The modeler offers no picking or selection: both queries answer false and SelectObject
		/// ignores its input.
		/// </summary>
		public virtual bool PickObject(ModelerObjectType objectType, IList<int> objectId)
		{
			return false;
		}

		public virtual bool CanPickObject()
		{ 
			return false; 
		}

		public virtual void SelectObject(ModelerObjectType objectType, IList<int> objectId)
		{ }
		#endregion

    #region Event realization
    /// <summary>
    /// Both Fire methods forward to the raise methods, which call the handlers at once on the
    /// calling thread.
    /// </summary>
    public void FireCalculationStatus(String status)
		{
			this.raise_CalculationStatus(ref status);
		}
		
		public void FireCalculationFinished(Int16 success)
		{
			this.raise_CalculationFinished(success);
		}
		
		/// <summary>
		/// Returns true only when LinearAnalysis returns nonzero, after the results are reloaded
		/// into the project's structural model. On zero it turns each collected message into a
		/// FemCalculationError with a null object and code 0 and returns false. A call made while
		/// analysing is true returns false with an empty list. UpdateAxis runs before the analysis,
		/// so the analysis sees the regenerated prestress loads.
		/// </summary>
		public virtual bool CalculateAll(bool asynchronous, Window mainWindow, ref IList<IFemCalculationError> errors)
		{
			errors = new List<IFemCalculationError>();
			if (!analysing)
			{ 
				analysing = true;
				// A throw from the host or the analysis clears the flag and closes the splash, as a
				// failed analysis does, and then goes on to the caller.
				try
				{
					string title = Resources.AxisSolver;
					SplashWndController.ShowSplash(title, Resources.IdeaPrestressing, IntPtr.Zero);
					string message = Resources.RunAnalysis;
					SplashWndController.SetCurrentState(message);

					// aktualizuje sa povodny model AxisVM-u
					UpdateAxis(m_ideaExport); 

					// spustenie analyzy
					List<string> listMessage = new List<string>();
					if (m_ideaExport.LinearAnalysis(listMessage) != 0)
					{
						// Results are reloaded before the flag clears, so Analysing stays true
						// until the project holds the new results.
						m_ideaExport.ReloadResults(project.StructuralModel, serviceInputParam.AnalysisModel);
						analysing = false;
						SplashWndController.CloseSplash();
						return true;
					}
					analysing = false;
					SplashWndController.CloseSplash();

					// Only the failed path turns the messages into errors. On success they are
					// dropped.
					foreach (string errorMsg in listMessage)
					{
						IFemCalculationError femErr = new FemCalculationError(null, 0, errorMsg);
						errors.Add(femErr);
					}
				}
				catch
				{
					analysing = false;
					SplashWndController.CloseSplash();
					throw;
				}

			}
			return false;
		}
		// The corresponding event delegate
		public virtual event CalculationStatusHandler CalculationStatus
		{
			// Both the 'add' and 'remove' methods are "synchronized"
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				// Delegate.Combine with a null chain returns just the new handler. Removing the
				// last handler leaves null, and the raise methods test for that.
				this.hr = (CalculationStatusHandler)System.Delegate.Combine(this.hr, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.hr = (CalculationStatusHandler)System.Delegate.Remove(this.hr, value);
			}
		}
			
		// Event method to fire the event
        [System.Runtime.CompilerServices.SpecialName]
		protected virtual void raise_CalculationStatus(ref string value0)
		{
			// The local copy keeps the null test and the call on one chain, even if another thread
			// changes the field in between.
			CalculationStatusHandler eh = this.hr;
			if (eh != null)
			{
				// The handler gets the string by ref and may replace it. A new value reaches only
				// FireCalculationStatus's parameter, not that method's caller.
				eh(ref value0);
			}
		}
		
		// The corresponding event delegate
		public virtual event CalculationFinishedHandler CalculationFinished
		{
			// Both the 'add' and 'remove' methods are "synchronized"
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.hs = (CalculationFinishedHandler)System.Delegate.Combine(this.hs, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.hs = (CalculationFinishedHandler)System.Delegate.Remove(this.hs, value);
			}
		}
		
		// Event method to fire the event
        [System.Runtime.CompilerServices.SpecialName]
		protected virtual void raise_CalculationFinished(Int16 value0)
		{
			// Same local-copy pattern as raise_CalculationStatus.
			CalculationFinishedHandler eh = this.hs;
			if (eh != null)
			{
				eh(value0);
			}
		}
		#endregion

		#region Class methods
		public  GALVENO.Prestress.TendonDesignerProject.TendonDesignerProject CurrentProject
		{ 
			get 
			{
				return this.project;
			} 
		}

		public IServiceInputParam ServiceInputParam
		{
			get
			{
				return this.serviceInputParam;
			} 
		}

		/// <summary>
		/// Chooses by the runtime type name of load. For a LoadCase it builds internalForces with
		/// one list per member that has results, keyed by member Id. It returns false if any member
		/// had none, but keeps the lists of the others. A CombiInput returns true and leaves
		/// internalForces as passed in. Any other type asserts in debug builds and returns false.
		/// </summary>
		[return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool GetResult(Object load, IList<IMember1D> members, ref IDictionary<int, IList<InternalForcePosition>> internalForces )
		{
			if (load.GetType().Name == "LoadCase")
			{
				int loadId = ((IModelItem)load).Id;
				internalForces = new Dictionary<int, IList<InternalForcePosition>>();
				bool success = true;
				foreach (IMember1D member in members)
				{
					int memberId = ((IModelItem)member).Id;
					IList<InternalForce> localResInternalForces = null;
					IList<double> positions = null;
					this.m_ideaExport.GetResult(loadId, member, ref localResInternalForces, ref positions);
					if (localResInternalForces != null)
					{
						IList<InternalForcePosition> localResForcePositions = new List<InternalForcePosition>();
						for (int i = 0; i < localResInternalForces.Count; i++)
						{
							// Force i is paired with position i, e.g. three forces at 0, 2.5 and 5
							// give three pairs. positions must be at least as long as the force
							// list, or the indexer throws.
							localResForcePositions.Add(new InternalForcePosition(localResInternalForces[i], positions[i]));
						}
						// Dictionary.Add throws ArgumentException if two members share an Id.
						internalForces.Add(memberId, localResForcePositions);
					}
					else
					{
						success = false;
					}
				}
				return success;
			}
			else if (load.GetType().Name == "CombiInput")
			{
				int generalLoadIndex = ((IModelItem)load).Id;
				return true;
			}
			else
			{
				System.Diagnostics.Debug.Assert(false, "CTDController::GetResult - not impleneted type");
			}
			return false;
		}


		/// <summary>
		/// Works like GetResult but for deformations, and passes global to the export unchanged.
		/// </summary>
		[return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool GetDeformationResult(Object load, IList<IMember1D> members, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool global, ref IDictionary<int, IList<DeformationsPosition>> deformations)
		{
			if (load.GetType().Name == "LoadCase")
			{
				int loadId = ((IModelItem)load).Id;
				deformations = new Dictionary<int, IList<DeformationsPosition>>();
				bool success = true;
				foreach (IMember1D member in members)
				{
					int memberId = ((IModelItem)member).Id;
					IList<Deformations> localResDeformations = null;
					IList<double> positions = null;
					this.m_ideaExport.GetDeformationResult(loadId, member, global, ref localResDeformations, ref positions);
					if (localResDeformations != null)
					{
						IList<DeformationsPosition> localDeformationsPositions = new List<DeformationsPosition>();
						for (int i = 0; i < localResDeformations.Count; i++)
						{
							localDeformationsPositions.Add(new DeformationsPosition(localResDeformations[i], positions[i]));
						}
						deformations.Add(memberId, localDeformationsPositions);
					}
					else
					{
						success = false;
					}
				}
				return success;
			}
			else if (load.GetType().Name == "CombiInput")
			{
				int generalLoadIndex = ((IModelItem)load).Id;
				return true;
			}
			else
			{
				System.Diagnostics.Debug.Assert(false, "CTDController::GetResult - not impleneted type");
			}
			return false;
		}

		[return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool HasLoadCaseResults(ILoadCase loadCase)
		{
			// The cast to IModelItem throws if loadCase does not implement it. The answer comes
			// from the export's IsCalculated for that Id.
			return this.m_ideaExport.IsCalculated(((IModelItem)loadCase).Id);
		}
		
		public virtual bool TrustFemCalculation()
		{
			return false;
		}

		public virtual bool TrustFemResultSection()
		{
			return true;
		}
    
    /// <summary>
    /// Keeps a fallback while archiving. The old temp file is renamed to the backup name, the model
    /// is committed and the working directory is compressed into src. If that fails, the backup is
    /// moved back to src and the exception is thrown again. A failure while making the backup is
    /// caught and does not stop the save. The finally block removes any backup that is left.
    /// </summary>
    [return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool Save()
		{
			string src = FilePath();
			string bak = Path.ChangeExtension(src, DefaultFileNames.TendonDesignerExtensionAxisTempBak);

            Exception ex = null;
            // vytvorenie zalozneho suboru (renaming)
            try
      {


				if (File.Exists(src))
				{
					if (File.Exists(bak))
						File.Delete(bak);
					// File.Move throws if the target exists, which is why an old backup is deleted
					// first.
					File.Move(src, bak);
				}
			}
			catch (Exception e)
			{ 
				ex = e;
			}

            Exception exx = null;

			try
			{
				// The commit comes before the compression, so the archive is taken after the
				// commit.
				serviceInputParam.StructuralModel.Commit();
				string dir = serviceInputParam.StructModelWorkingDirectory;
				var pc = new GALVENO.ArchiveTools.ProjectCompressor();
				pc.Compress(dir, src, "-t7z", false);
			}
            catch (Exception e)
            {
                exx = e;
                // oprava stareho suboru (na povodne meno)
                try
      {


                    if (File.Exists(bak))
                    {
                        if (File.Exists(src))
                            File.Delete(src);
                        File.Move(bak, src);
                    }
                }
                catch (Exception ex2)
                {
                    ex = ex2;
                }

                // Throws the compression error, not any error from restoring the backup, and the
                // finally block still runs after it.
                throw exx;
            }
			finally
			{
				// zmaze sa zalozny subor 
				if (File.Exists(bak))
					File.Delete(bak);
			}
			return true;
		}

		/// <summary>
		/// Writes the project to path, then points the export data and ProjectName at path with the
		/// temp extension. Later FilePath and Save calls then use the new location, e.g. bridge.axs
		/// gives bridge with TendonDesignerExtensionAxisTemp.
		/// </summary>
		[return:System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public virtual bool SaveAs(string path)
		{
      // Save IDEA project with original name and overwrite existing file
			m_ideaExport.SaveToFile(path, true);

      // Take model file name, append .tempax extension and store it as destination IOM file
      string newPath = Path.ChangeExtension(path, DefaultFileNames.TendonDesignerExtensionAxisTemp);
      ExportSetupData data = m_ideaExport.ExportData;
      data.ProjectFileName = path;
      data.DestProjectFileName = newPath;
			serviceInputParam.ProjectName = newPath;

			return true;
		}

		/// <summary>
		/// Uses the built-in filter string when the translated resource is null.
		/// </summary>
		public virtual string SaveFileFilter()
		{
			var temax = "File type AxisVM (*.axs)|*.axs|All files (*.*)|*.*";

			object res = PrideZa.Translation.Resources.CommonDictionary_AxisFileFilter;
			if (res != null)
      		temax = res.ToString();
			return temax;
		}

		/// <summary>
		/// Returns an empty string while serviceInputParam is null. Otherwise it returns
		/// ProjectName with its extension replaced by the temp extension, so SaveAs also changes
		/// where Save writes.
		/// </summary>
		public virtual string FilePath()
		{
			string path = String.Empty;
			if (serviceInputParam != null)
			{
				path = Path.ChangeExtension(serviceInputParam.ProjectName, DefaultFileNames.TendonDesignerExtensionAxisTemp);
			}
			return path;
		}

		/// <summary>
		/// A new list is built on each call, so a caller's changes don't reach other callers.
		/// </summary>
		public virtual IList<TDFunction> GetFunctionality()
		{
			IList<TDFunction> list = new List<TDFunction>();
			list.Add(TDFunction.DstWatSupportPrestressLoads);
			list.Add(TDFunction.DstFillingPrestressLoads);
      list.Add(TDFunction.DstAttachPrestressElementToHostSurface);
      return list;
		}

		public virtual ModelerLCPSupport GetLCPSupport()
		{
			return ModelerLCPSupport.LCPNone;
		}

		public virtual ZAxisOrientation DefaultLocalZAxisOrientation()
		{
			return ZAxisOrientation.FromCenterToSupport;
		}
		#endregion
		#region Class private methods
		public bool  Analysing()
		{ 
			return analysing; 
		}


		/// <summary>
		/// Does nothing when the FEM manager reports all cases calculated. Otherwise the prestress
		/// loads are rebuilt on the project model before UpdateAxisLoad sends that model to the
		/// host.
		/// </summary>
		void UpdateAxis(IdeaExport ideaExport)
		{
			if (!project.FemCalcManager.IsAllCalculated)
			{
				IStructuralModel structModel = this.project.StructuralModel;

				CreatePrestressLoads(structModel);

				ideaExport.UpdateAxisLoad(structModel);
			}
		}

		/// <summary>
		/// Clears the point and line loads of every load case marked permanent prestressing and
		/// calls Modify on each, then rebuilds the loads with UpdateTendons. Nothing happens while
		/// project is null. Any exception shows its message in an error box and is rethrown, so
		/// UpdateAxis never reaches UpdateAxisLoad after a failure.
		/// </summary>
		private void CreatePrestressLoads(IStructuralModel structModel)
		{
      try
			{
				if (project != null)
				{
					// 1. smazat vsechny napetove zatezovaci stavy
					foreach (ILoadCase lc in structModel.ContainerStorage.GetContainer<ILoadCase>().GetElements().Values)
					{
						if (lc.IsPermanentPrestressing)
						{
							lc.LoadsInPoint.Clear();
							lc.LoadsOnLine.Clear();
							lc.Modify();
						}
					}

					// 2. vygenerovat nove napetove zateze
					UpdateTendons(project);
				}
			}
      catch (Exception e)
      {
        object res = PrideZa.Translation.Resources.AxisResources_CommonDictionary_ErrorExportTitle;
        string message = "Synchronization error with AxisVM";
        if (res != null)
          message = res.ToString();
        MessageBox.Show(e.Message, message, MessageBoxButton.OK, MessageBoxImage.Error);
        throw;
      }
		}
		#endregion
	}

    /// <summary>
    /// A WPF application object that runs until Shutdown is called, so closing windows alone does
    /// not end it. It also sets OSHelper.DisableWeakEventListening to false when built.
    /// </summary>
    public class AxisTendonApp : Application
    {
        public AxisTendonApp()
        {
            ShutdownMode = ShutdownMode.OnExplicitShutdown;
            CI.Common.OSHelper.DisableWeakEventListening = false;
        }
    }

}
