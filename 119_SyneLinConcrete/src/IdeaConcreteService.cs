/*
 * Opens a concrete-check user interface for the current project as a per-session service and
 * reports the outcome to the client. BeginOpenProject and RunServiceUI both run the work
 * synchronously through the static RunIC, which calls the instance RunIC and then sends Ready over
 * the duplex callback channel. The instance RunIC builds a fresh Unity container and registers
 * into it an event aggregator, the shared MPRL manager, the input parameters, a result-class
 * dictionary and a system length provider. It also reloads force and deformation results, shows
 * the model window and saves the project. Failures reach the client through CallException, either
 * as a callback message or as a fault.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Windows;
using CI.DataModel;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.Services.Common.ServiceOne;
using GALVENO.StructModel.Loading;
using SyneLin.Services;
using SyneLin.WsBase.DataProvider;
using PrideZa.Diagnostics;
using Prism.Events;
using RcsModule;
using Unity;
using Unity.Lifetime;
using SyneLin.MPRL;

namespace SyneLin.Concrete
{
   /// <summary>
   /// PerSession keeps one instance for each client session, so myCallback and ProjectId live for
   /// the whole session; AddressFilterMode.Any accepts messages whatever their To address is.
   /// </summary>
   [ServiceBehavior(AddressFilterMode = AddressFilterMode.Any, InstanceContextMode = InstanceContextMode.PerSession)]
   public class IdeaConcreteService : IDisposable, IIdeaService
   {
      private bool disposed;
      /// <summary>
      /// Set only by the parameterless constructor and only inside a service call; when it stays
      /// null, CallException throws a FaultException instead of calling back.
      /// </summary>
      private IIdeaServiceCallback myCallback;
      /// <summary>
      /// Static, so one logger serves every session instance.
      /// </summary>
      private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("synelin.concreteservice");
      private IUnityContainer appContainer;

      public IdeaConcreteService()
      {
         if (OperationContext.Current != null)
         {
            myCallback = OperationContext.Current.GetCallbackChannel<IIdeaServiceCallback>();
         }
      }

      /// <summary>
      /// Leaves myCallback null, so errors from an instance built this way surface as
      /// FaultException.
      /// </summary>
      public IdeaConcreteService(IUnityContainer container)
      {
         appContainer = container;
      }

      /// <summary>
      /// Stored ID of project
      /// </summary>
      public string ProjectId
      {
         get;
         set;
      }

      #region Concrete Service Methods
      /// <summary>
      /// Run UI and import project with id projectID
      /// UI coresponding to service will be shown
      /// </summary>
      /// <param name="projectId"> Id of Project </param>
      public IAsyncResult BeginOpenProject(string projectId, AsyncCallback callback, object asyncState)
      {
         // The whole UI run happens here, before returning, so the async pattern is already
         // complete when the caller gets the result.
         ProjectId = projectId;

         RunIC(this);

         CompletedAsyncResult<IIdeaServiceState> result = new CompletedAsyncResult<IIdeaServiceState>(
             new IdeaServiceState(ServiceState.Ready));

         if (callback != null)
         {
            // The callback runs on the calling thread before BeginOpenProject returns.
            callback(result);
         }

         return result;
      }

      public IIdeaServiceState EndOpenProject(IAsyncResult result)
      {
         // A result not created by BeginOpenProject makes the cast yield null, and reading Data
         // then throws NullReferenceException.
         var Result = (result as CompletedAsyncResult<IIdeaServiceState>);
         return Result.Data;
      }

      /// <summary>
      /// Run UI without importing project
      /// </summary>
      public void RunServiceUI()
      {
         RunIC(this);
      }

      /// <summary>
      /// Run ICW from service thread
      /// </summary>
      /// <param name="obj"></param>
      private static void RunIC(object obj)
      {
         // If obj is not an IdeaConcreteService, the call below throws NullReferenceException; the
         // catch logs it and the null check skips CallException.
         IdeaConcreteService concreteService = obj as IdeaConcreteService;
         try
         {
            concreteService.RunIC();

            if (concreteService.myCallback != null)
            {
               // Ready is sent even when the inner RunIC caught and showed a project error,
               // because it does not rethrow those.
               concreteService.myCallback.OnServiceStateChanged(ServiceState.Ready);
            }
         }
         catch (Exception ex)
         {
            ideaLogger.LogError("SyneLin.Concrete.IdeaConcreteService.RunIC failed with error ", ex);
            if (concreteService != null)
            {
               // With no callback channel, CallException throws a FaultException out of this catch
               // to the caller of RunServiceUI or BeginOpenProject.
               concreteService.CallException(ex, "IdeaConcreteService - RunIC");
            }
         }
      }

      /// <summary>
      /// Running UI
      /// </summary>
      private void RunIC()
      {
         // The main window becomes the owner of the model window, so this needs a WPF Application
         // with a main window.
         Window ownerWindow = Application.Current.MainWindow;
         RcsEntryPoint rcsEntry = null;
         IUnityContainer unityContainer = null;
         IModel modelToReturn = null;

         ideaLogger.LogInformation("IdeaConcreteService.RunIC() - running IC from IdeaConcreteService");
         // Created once and kept in static storage, so later sessions reuse the same manager; it
         // is registered into every new container below.
         if (SharedServiceData.MprlManager == null)
         {
            SharedServiceData.MprlManager = new SyneLin.MprlManager.MprlManager();
         }
         try
         {
            // loading project data     
            IServiceInputParam inputParam = IdeaProject.ServiceInputParam;

            rcsEntry = new RcsEntryPoint();
            // The event is static, so the handler is removed again in finally; otherwise each run
            // would leave a subscription that keeps this instance alive.
            RcsEntryPoint.OnWindowLoadedEvent += OnRcsWindowLoaded;
            unityContainer = new UnityContainer();

            // The container-controlled lifetime makes the aggregator a singleton within this
            // container; the Resolve call creates that instance now.
            unityContainer.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            IEventAggregator ev = unityContainer.Resolve<IEventAggregator>();
            unityContainer.RegisterInstance<SyneLin.MPRL.IMprlManager>(SharedServiceData.MprlManager);

            // Force concrete exports

            inputParam.ExportStartegy = RCSExportStrategy.MemberExport;

            if (inputParam.SelectedItems == null)
            {
               inputParam.SelectedItems = new List<IModelItem>();
            }
               
            var containerCheckMemberInModel = inputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.ICheckMember>();
            // Replaces any earlier selection with every check member in the model, and OfType
            // drops entries that are not IModelItem.
            inputParam.SelectedItems = containerCheckMemberInModel.OfType<IModelItem>().ToList();

            // This single object is given to both providers, so it ends up with the force
            // direction and the Top location set on it.
            ResultsSettingsGlobal globalResultSettings = new ResultsSettingsGlobal();
            IFemResultsProvider forcesResultProvider = inputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(inputParam, TypeResults.ForcesCalculated);
            if (forcesResultProvider != null)
            {
               // Temporary results are cleared first so that ReadResults does not return data left
               // over from an earlier run.
               forcesResultProvider.ClearTemporaryResultsInProvider();

               // Existing settings are adjusted in place; otherwise new settings are attached to
               // the provider first. Either way, ReadResults gets the settings the provider now
               // holds.
               if (forcesResultProvider.ResultsSettings != null)
               {
                  forcesResultProvider.ResultsSettings.TypeResults = TypeResults.ForcesCalculated;
                  forcesResultProvider.ResultsSettings.ResultsSettingsGlobal = globalResultSettings;
                  forcesResultProvider.ResultsSettings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Force;
                  forcesResultProvider.ReadResults(forcesResultProvider.ResultsSettings);
               }
               else
               {
                  IResultsSettings settings = new ResultsSettings();
                  settings.TypeResults = TypeResults.ForcesCalculated;
                  settings.ResultsSettingsGlobal = globalResultSettings;
                  settings.ResultsSettingsGlobal.InternalForcesSettings.InternalForceDirection = InternalForceDirection.Force;
                  forcesResultProvider.ResultsSettings = settings;
                  forcesResultProvider.ReadResults(settings);
               }
            }

            // Follows the same steps as the forces block, but for deformations and with the 2D
            // location set to Top.
            IFemResultsProvider deformationsResultProvider = inputParam.ProjectResultManager.GetFirstSolverResultManager().GetResultProvider(inputParam, TypeResults.DeformationsCalculated);
            if (deformationsResultProvider != null)
            {
               deformationsResultProvider.ClearTemporaryResultsInProvider();
               if (deformationsResultProvider.ResultsSettings != null)
               {
                  deformationsResultProvider.ResultsSettings.TypeResults = TypeResults.DeformationsCalculated;
                  deformationsResultProvider.ResultsSettings.ResultsSettingsGlobal = globalResultSettings;
                  deformationsResultProvider.ResultsSettings.ResultsSettingsGlobal.Location = Results2DLocation.Top;
                  deformationsResultProvider.ReadResults(deformationsResultProvider.ResultsSettings);
               }
               else
               {
                  IResultsSettings settings = new ResultsSettings();
                  settings.TypeResults = TypeResults.DeformationsCalculated;
                  settings.ResultsSettingsGlobal = globalResultSettings;
                  settings.ResultsSettingsGlobal.Location = Results2DLocation.Top;
                  deformationsResultProvider.ResultsSettings = settings;
                  deformationsResultProvider.ReadResults(settings);
               }
            }

            // Registered after both reads, so the container hands out the parameters with their
            // results already loaded.
            unityContainer.RegisterInstance<IServiceInputParam>(inputParam);

            // display splashscreen
            SyneLin.ImportUI.SplashWndController.ShowSplash(
                SyneLin.ImportUI.Properties.Resources.StartingModuleMsg, SyneLin.ImportUI.Properties.Resources.IdeaConcreteModuleName);

            // create dictionary of ResultClasses with right names which is given exported temporary model - avoids MPRL error's pop up  
            IResultClassProviderDictionary rcDictionary = inputParam.StructuralModel.LoadingFactory.CreateStandaloneResultClassProviderDictionary();
            // Fills the dictionary with the four standalone result classes before the container
            // gets it.
            CreateTemporaryRcForICCheck(rcDictionary, inputParam.StructuralModel);

            unityContainer.RegisterInstance<IResultClassProviderDictionary>(rcDictionary);

            //Registering VM specific service for RCS project
            var systemLengthProviderData = new SystemLengthProviderData();
            // The buckling options are fixed here and not read from the project: lateral torsional
            // buckling is off for ZZ and YZ, the investigation is not suppressed, there is no sway
            // in either direction, and MaxRatioBucklingLength is set to 10.
            systemLengthProviderData.UseLTBForZZandYZ = false;
            systemLengthProviderData.SupressBucklingInvestigation = false;
            systemLengthProviderData.SwayZZ = false;
            systemLengthProviderData.SwayYY = false;
            systemLengthProviderData.MaxRatioBucklingLength = 10;
            SystemLengthProvider systemLengthProvider = new SystemLengthProvider(inputParam, systemLengthProviderData);
            unityContainer.RegisterInstance<ISystemLengthProvider>(systemLengthProvider);

            // The model is built from the container set up above; saving happens only after
            // ShowModel returns.
            modelToReturn = rcsEntry.GetModel(unityContainer, null, null, null);
            rcsEntry.ShowModel(modelToReturn, ownerWindow);

            //save all necessary items of IDEA Project (due to email attachment)
            IdeaProject.Save();
         }
         catch (CI.Common.IdeaException e)
         {
            //close splashscreen window
            if (SyneLin.ImportUI.SplashWndController.IsOpen)
            {
               // Project errors are shown as a warning box and not rethrown, so the outer RunIC
               // still sends Ready.
               SyneLin.ImportUI.SplashWndController.CloseSplash();
            }
            MessageBox.Show(
                e.Message,
                SyneLin.ImportUI.Properties.Resources.Error,
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
         }
         catch (Exception e)
         {
            if (SyneLin.ImportUI.SplashWndController.IsOpen)
            {
               SyneLin.ImportUI.SplashWndController.CloseSplash();
            }
            // Other errors are logged and rethrown so the client is told about them.
            ideaLogger.LogError("IdeaConcreteService Running IdeaConcrete failed ", e);
            // A bare throw keeps the original stack trace; finally still runs before the exception
            // leaves.
            throw;
         }
         finally
         {
            // Runs on every path; the IsOpen check skips closing when a catch or OnRcsWindowLoaded
            // already closed the splash.
            if (SyneLin.ImportUI.SplashWndController.IsOpen)
            {
               SyneLin.ImportUI.SplashWndController.CloseSplash();
            }
            if (rcsEntry != null)
            {
               // The handler is removed before disposal so the static event holds no reference to
               // this run.
               RcsEntryPoint.OnWindowLoadedEvent -= OnRcsWindowLoaded;
               rcsEntry.Dispose();
               rcsEntry = null;
            }
            if (unityContainer != null)
            {
               // The container is disposed only after the model window work is done, so everything
               // registered in it lives for exactly one run.
               unityContainer.Dispose();
               unityContainer = null;
            }
         }
      }

      #endregion Concrete Service Methods

      /// <summary>
      /// The trace call substitutes empty text for a null function or message, but the later
      /// e.Message reads are unguarded, so a null e throws NullReferenceException there.
      /// </summary>
      public void CallException(Exception e, string function)
      {
         Trace.TraceError("SyneLin.Concrete - Internal Error Method : {0}, Details : {1}",
             function == null ? string.Empty : function,
             (e != null && e.Message != null) ? e.Message : string.Empty);

         if (myCallback != null)
         {
            myCallback.ExceptionMessage(function, e.Message);
         }
         else
         {
            throw new FaultException<IdeaServiceException>(
               new IdeaServiceException()
               {
                  Message = e.Message
               });
         }
      }

      /// <summary>
      /// Closes the splash as soon as the RCS window has loaded so it does not stay over that
      /// window.
      /// </summary>
      private void OnRcsWindowLoaded(object sender, EventArgs arg)
      {
         if (SyneLin.ImportUI.SplashWndController.IsOpen)
         {
            SyneLin.ImportUI.SplashWndController.CloseSplash();
         }
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// The disposed flag makes repeated calls do nothing; only the container reference is
      /// released.
      /// </summary>
      private void Dispose(bool disposing)
      {
         if (!disposed)
         {
            if (disposing)
            {
               appContainer = null;
            }
            disposed = true;
         }
      }

      /// <summary>
      /// Creates dummy ResultClass for ICCheck and its names
      /// </summary>
      /// <param name="resultClassProviderDictionary"></param>
      private void CreateTemporaryRcForICCheck(IResultClassProviderDictionary resultClassProviderDictionary, GALVENO.StructModel.IStructuralModel structuralModel)
      {
         // Clears the dictionary and then adds one result class for each of four keys: ULS,
         // SLSChar, SLSFreq and SLSQuasi. Each class holds every combination whose Eurocode type
         // belongs to it. For example, a ServFrequent combination lands only in the SLSFreq class,
         // "All SLS Freq".
         IContainer<ICombiInput> combiInputs = structuralModel.ContainerStorage.GetContainer<ICombiInput>();

         // Clearing first matters because DictResultClass.Add would throw if a key from an earlier
         // run were still present.
         resultClassProviderDictionary.DictResultClass.Clear();

         IList<TypeOfCombi_EC> codesToInclude = new List<TypeOfCombi_EC>();
         for (int i = 0; i < 4; i++)
         {
            string name = string.Empty;
            TypeResultsClass typeResultClass = TypeResultsClass.ULS;
            // The same list is reused for each pass, so it is emptied before the current class's
            // types are added.
            codesToInclude.Clear();
            switch (i)
            {
               case 0:
               // The loop only runs i from 0 to 3, so default is never reached and merely shares
               // the ULS branch.
               default:
                  codesToInclude.Add(TypeOfCombi_EC.ULSbasic);
                  codesToInclude.Add(TypeOfCombi_EC.ULSStr);
                  codesToInclude.Add(TypeOfCombi_EC.ULSGeo);
                  codesToInclude.Add(TypeOfCombi_EC.ULSExceptional);
                  codesToInclude.Add(TypeOfCombi_EC.ULSseismic);
                  name = "All ULS";
                  typeResultClass = TypeResultsClass.ULS;
                  break;

               case 1:
                  codesToInclude.Add(TypeOfCombi_EC.ServCharacteristic);
                  name = "All SLS Char";
                  typeResultClass = TypeResultsClass.SLSChar;
                  break;

               case 2:
                  codesToInclude.Add(TypeOfCombi_EC.ServFrequent);
                  name = "All SLS Freq";
                  typeResultClass = TypeResultsClass.SLSFreq;
                  break;

               case 3:
                  codesToInclude.Add(TypeOfCombi_EC.ServQuasip);
                  name = "All SLS Quasi";
                  typeResultClass = TypeResultsClass.SLSQuasi;
                  break;
            }
            IResultClass resultClass = structuralModel.LoadingFactory.CreateStandAloneResultClass();
            resultClass.Name = name;
            resultClass.TypeResultClass = typeResultClass;

            foreach (ICombiInput item in combiInputs.GetElements().Values)
            {
               // A combination that is not ICombiInputEC yields null here, and reading TypeCombiEC
               // then throws NullReferenceException.
               ICombiInputEC combi = item as ICombiInputEC;
               if (codesToInclude.Contains(combi.TypeCombiEC))
               {
                  ISelectionItemForResults selectionItemForResults = structuralModel.LoadingFactory.CreateSelectionItemForResults();
                  selectionItemForResults.LoadItem = item;
                  selectionItemForResults.TypeClassEvaluation = TypeClassEvaluation.LimitTheoretical;
                  // Modify is called after LoadItem and the evaluation type are set, before the
                  // item joins the class.
                  selectionItemForResults.Modify();
                  resultClass.Items.Add(selectionItemForResults);
               }
            }
            resultClassProviderDictionary.DictResultClass.Add(typeResultClass, resultClass);
         }
      }
   }
}
