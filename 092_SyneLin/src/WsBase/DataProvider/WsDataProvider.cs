/*
 * Extends the data provider with an IIdeaProject store for structural model data, plus
 * calculation, modeler update, synchronization and drawing operations. PreviewCreateModel picks
 * the store before the model is created: the cloud project's store, a supplied external one, or
 * the process-wide singleton, opened from or created in ProjectDir. GoCalculate serializes solver
 * runs through a static lock, and the synchronization methods use a synchronizer resolved from the
 * shared container. The picture methods turn the model's two 2D scenes into image bytes, rendering
 * on a pooled dispatcher thread for the async form. CloseService disposes the store only when this
 * provider owns it.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GALVENO;
using CI.Common;
using Unity;
using System;
using System.ServiceModel;
using System.Xml.Serialization;
using GALVENO.Services.Common;
using CI.SceneDrw2D;
using System.Windows.Threading;
using CI.ControlLibraryWpf;
using SyneLin.Common;
using SyneLin.WsLib;

namespace SyneLin.WsBase.DataProvider
{
	/// <summary>
	/// IWsService
	/// </summary>
	public abstract class WsDataProvider<D, S, M>
	: DataProvider<D, M>, IWsDataProvider<D, S>
		where D : class
		where M : class, IModelProvider<D, S>
	{

        #region Properties

		protected IIdeaProject myStorage = null;
        /// <summary>
        /// True when the caller supplied the store; such a store is owned elsewhere and is not
        /// disposed in CloseService.
        /// </summary>
        protected bool myIsExternalStorage = false;

		/// <summary>
		/// Null until a store is chosen, so the synchronization methods need PreviewCreateModel to
		/// have run.
		/// </summary>
		protected IServiceInputParam ServiceInputParam
		{
			get { return myStorage == null ? null : myStorage.ServiceInputParam; }
		}
        #endregion

        #region lock object
		/// <summary>
		/// Static in a generic class, so one lock exists per closed D, S, M combination and is
		/// shared by all sessions of that combination.
		/// </summary>
		private static object mySolverLock = new object();
        #endregion

        #region Construction
        /// <summary>
        /// Instance of WsService class.
        /// Use for open service on server side.
        /// </summary>
        public WsDataProvider()
		: base()
		{
            myIsExternalStorage = false;
            myStorage = null;
        }

        /// <summary>
        /// Instance of WsDataConvertor class.
        /// Use for desktop service.
        /// Service has callback.
        /// </summary>
        /// <param name="callback"></param>
        public WsDataProvider(IWsServiceCallback callback, IIdeaProject ideaProject = null)
        : base(callback)
		{
			if (ideaProject == null)
			{
				myIsExternalStorage = false;
				myStorage = null;
			}
			else
			{
				// if storage is used common IdeaProject instance is used
				// common instance is owned and disposed elsewhere.

				myIsExternalStorage = true;
                myStorage = ideaProject;
			}
		}
        #endregion

        /// <summary>
        /// The path argument is replaced by ProjectDir. A cloud project supplies its own store;
        /// otherwise, when no external store was given, the singleton store is opened from
        /// ProjectDir if that directory holds the structural model database, or started as a new
        /// project there, with the directory created first if needed.
        /// </summary>
        protected override void PreviewCreateModel(string path, D _default)
        {
            // must be called CreateXXX
            path = ProjectDir;

			if (ProjectFromStorage != null)
			{   // project from cloud open
				this.myStorage = ProjectFromStorage.GetIdeaProject();				
			}
			else
			{
				bool exists = System.IO.Directory.Exists(path);
				if (this.myStorage == null)
				{
					myStorage = IdeaProjectSingleton.IdeaProject;
					myStorage.DeleteTempDirOnClose = false;
					if (exists && File.Exists(Path.Combine(path, DefaultFileNames.StructModelDatabase)))
					{
						// open project
						string projname = myStorage.ServiceInputParam?.ProjectName;
						myStorage.OpenProjectFromDir(path, null, null);

						// restore project name
						if (projname != null)
							myStorage.ServiceInputParam.ProjectName = projname;

						// Update data from reopened IdeaProject
						UpdateDataFromSM(myStorage, _default);
					}
					else
					{
						if (!exists)
							System.IO.Directory.CreateDirectory(path);

						myStorage.New(path);
					}
				}
			}
        }

		protected virtual void UpdateDataFromSM(IIdeaProject myStorage, D _default)
        {
            throw new NotImplementedException();
        }
        
        public IIdeaProject CurrentIdeaProject
		{
			get { return myStorage; }
		}

        #region UpdateModelerData
		/// <summary>
		/// Update modeler invormation from structual proggrams (ie: proper, SBEAM, etc.)
		/// </summary>
		public StringParam UpdateModelerData(D data)
        {
            // Null data means the model's current data. The result Value is null on success and
            // the model's message on failure; exceptions are traced and returned as the message
            // instead of thrown.
            StringParam result = null;            
            try
            {
                SetCulture();

                if (data == null)
                {
                    data = myModel.Data;
                }

                bool flag = myModel.UpdateModelerData(data, myCallback, out var message);
                result = new StringParam() { Value = flag ? null : message };
            }
            catch (Exception ex)
            {
                Trace.TraceError("WsDataProvider<{0}>.UpdateModelerData failed\n {1}", typeof(M).ToString(), ex.Message);
                result = new StringParam() { Value = ex.Message };
            }
            return result;
        }
        #endregion

        #region GoCalculate
		/// <summary>
		/// GoCalculate model
		/// </summary>
		public CalculationEventData GoCalculate()
		{
            CalculationEventData ret = null;

            // WS - Console exemples - Solve doesn't provide a calculation result below.
			// lock and synchronize solver run
			try
			{
				// Only one solver run holds the lock at a time. IsCalculate records the last run's
				// outcome, false after an exception, and the lock is released in finally.
				System.Threading.Monitor.Enter(WsDataProvider<D, S, M>.mySolverLock);			

				SetCulture();

				bool flag = myModel.GoCalculate(myCallback, out var message);
				ret = new CalculationEventData
				{
					Result = flag,
					Message = message
				};
				myModel.IsCalculate = flag;
			}
            catch (Exception ex)
            {
                Trace.TraceError("WsDataProvider<{0}>.GoCalculate failed\n {1}", typeof(M).ToString(), ex.Message);
                ret = new CalculationEventData
                {
                    Result = false,
                    Message = ex.Message
                };
                myModel.IsCalculate = false;
			}
			finally
			{
				System.Threading.Monitor.Exit(WsDataProvider<D, S, M>.mySolverLock);
			}

			return ret;
		}
        #endregion

        #region GetStream
        public byte[] GetStream(StringParam id, byte[] data)
        {
            return WsServicePicture.CreateStream(() => myModel.CreateStream(id.Value, data));
        }
        #endregion

        #region Close
        /// <summary>
        /// The owned store is disposed before base.CloseService releases the storage project and
        /// deletes the temporary directories.
        /// </summary>
        protected override void CloseService()
		{
			if (!myIsExternalStorage && myStorage != null)
			{
				myStorage.Dispose();
				myStorage = null;
			}
            
			base.CloseService();
		}
        #endregion

        /// <summary>
        /// Synchronize SharedData with project
        /// </summary>
        public bool CheckProjectSynchronize(bool synchronize, out string message, out bool askContinue)
        {
            // The working folder is the store's structural model working directory. Without a
            // database there, the model's working directory is copied in and opened, and no
            // synchronizer is needed. With a database, a registered synchronizer is required: it
            // updates the store when asked or when the structural model reports geometry changes,
            // and otherwise only checks. Every path that does not throw returns true.
            string workingFolder = ServiceInputParam.StructModelWorkingDirectory;            
            message = string.Empty;
            askContinue = false;

            if (!System.IO.Directory.Exists(workingFolder))
            {
                System.IO.Directory.CreateDirectory(workingFolder);
            }

            if (!System.IO.File.Exists(System.IO.Path.Combine(workingFolder, CI.Common.DefaultFileNames.StructModelDatabase)))
            {
                FilePathHelper.CopyFolder(myModel.ServiceInputParam.StructModelWorkingDirectory, workingFolder, false);
                myStorage.OpenProjectFromDir(workingFolder, null, null);
            }
            else
            {
                if (SharedAppData.Container == null || !SharedAppData.Container.IsRegistered<IModelSynchronizer<D, S>>())
                {
                    Trace.TraceError($"WsDataProvider.GetCheckProjectId - model updater for '{typeof(D).FullName}' is not registered");
                    throw new IdeaException("Synchronization is not supported for this project");
                }
                
                // After an update, changes are cleared and the structural model committed, so the
                // same geometry change does not trigger another run; check messages are appended
                // on a new line after update messages.
                bool synchronizeWasRun = this.ServiceInputParam.StructuralModel.ModelChanges.IsGeometryChanged();

                if (synchronize || synchronizeWasRun)
                {
                    IModelSynchronizer<D, S> synchronizer = SharedAppData.Container.Resolve<IModelSynchronizer<D, S>>();

                    // update the IdeaProject, intrepret structural model data to connection data
                    synchronizer.UpdateIdeaProject(myModel, myStorage, out message);

                    // clear structural model changes and commit structural models
                    ServiceInputParam.StructuralModel.ModelChanges.Clear();
                    ServiceInputParam.StructuralModel.Commit();

                    if (!synchronizer.CheckIdeaProject(myModel, myStorage, out var messageCheck, out askContinue))
                    {
                        if (string.IsNullOrEmpty(message))
                        {
                            message = messageCheck;
                        }
                        else
                        {
                            message += Environment.NewLine;
                            message += messageCheck;
                        }

                    }                    
                }
                else
                {
                    SharedAppData.Container.Resolve<IModelSynchronizer<D, S>>().CheckIdeaProject(myModel, myStorage, out message, out askContinue);
                }
            }

            // The store's input parameters are registered in the session container once, so later
            // resolutions find them.
            if (!myContainer.Container.IsRegistered<IServiceInputParam>())
            {
                myContainer.Container.RegisterInstance<IServiceInputParam>(myStorage.ServiceInputParam);
            }
            return true;
        }

        public D SyncWithCheckProject()
        {   // Sections needed for modelling

            // Throws when the working folder is missing or no synchronizer is registered; returns
            // the model's data when UpdateWsModelData reports success, otherwise null.
            string workingFolder = ServiceInputParam.StructModelWorkingDirectory;
            if (!System.IO.Directory.Exists(workingFolder))
            {
                Trace.TraceError($"WsDataProvider.SyncWithCheckProject - Directory '{workingFolder}' not exist");
                throw new IdeaException($"WsDataProvider.SyncWithCheckProject failed - Directory '{workingFolder}' not exist");
            }

            if (SharedAppData.Container == null || !SharedAppData.Container.IsRegistered<IModelSynchronizer<D, S>>())
            {
                Trace.TraceError($"Model updater for '{typeof(D).FullName}' is not registered");
                throw new IdeaException("Synchronization is not supported for this project");
            }

            D retValue = default(D);
            if (SharedAppData.Container.Resolve<IModelSynchronizer<D, S>>().UpdateWsModelData(ServiceInputParam, myModel))
            {
                retValue = myModel.Data;
            }
            return retValue;
        }

        public SynchronizeEventData CheckProjectSynchronize(BoolParam synchronize)
        {
            string message;
            bool askContinue;
            bool result = CheckProjectSynchronize(synchronize.Value, out message, out askContinue);

            return new SynchronizeEventData() { Result = result, Message = message, AskContinue = askContinue };
        }

        /// <summary>
        /// Completes synchronously: rendering runs on a dispatcher from the shared pool and is
        /// waited on for at most one minute, then the bytes are wrapped in an already completed
        /// async result and the callback, if any, runs before returning. With no dispatcher pool, a
        /// null scene or a render error, the returned bytes are empty.
        /// </summary>
        public IAsyncResult BeginGetPicture(double pictWidth, double pictHeight, D data, S status, AsyncCallback callback, object asyncState)
        {
            Scene2D[] scene = null;
            MemoryStream ms = null;

            try
            {
                if (SharedAppData.DispatcherPool != null)
                {
                    Dispatcher dispatcher = null;
                    try
                    {
                        dispatcher = SharedAppData.DispatcherPool.GetDispatcher();

                        DispatcherOperation operation = dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                        {
                            try
                            {
                                scene = this.GetScene2D(data, status);
                                if (scene != null)
                                {
                                    WpfPresenterScene2D.StatusCoordShape coordShape = PictureCoordShape(status);
                                    ms = SceneTools.SceneToMemoryStream(pictWidth, pictHeight, scene[0], scene[1], coordShape);
                                }
                            }
                            catch (Exception err)
                            {
                                // An error on the UI thread replaces the stream with an empty one,
                                // so an empty picture is returned.
                                Trace.TraceError("WsDataProvider<{0}>.BeginGetPicture failed\n {1}", typeof(M).ToString(), err.GetDescription(5));
                                CallException(err, "UI thread - GetPicture");
                                // problem with picture in MAF
                                if (ms != null)
                                {
                                    ms.Close();
                                }
                                ms = new MemoryStream();
                            }
                        });
                        if (operation.Wait(new TimeSpan(0, 1, 0)) != DispatcherOperationStatus.Completed)
                        {
                            // A render still running after one minute is aborted and reported as a
                            // timeout.
                            operation.Abort();
                            CallException("BeginGetPicture", "GetPicture timeout");
                        }
                    }
                    finally
                    {
                        if (dispatcher != null)
                        {
                            // The dispatcher goes back to the pool in every case, including after
                            // a timeout or failure.
                            SharedAppData.DispatcherPool.ReleaseDispatcher(dispatcher);
                            dispatcher = null;
                        }
                    }
                }
            }
            catch (Exception err)
            {
                Trace.TraceError("WsDataProvider<{0}>.BeginGetPicture failed\n {1}", typeof(M).ToString(), err.GetDescription(5));
                // Without a callback CallException throws, so the fault leaves this method instead
                // of an empty result.
                CallException(err, "GetPicture");
                // problem with picture in MAF
                if (ms != null)
                    ms.Close();
                ms = new MemoryStream();
            }

            if (ms == null)
                ms = new MemoryStream();
            // GetBuffer returns the whole internal buffer, which can be longer than the written
            // data; shrinking the capacity to the length makes the returned array hold exactly the
            // image bytes.
            ms.Capacity = (int)ms.Length;
            CompletedAsyncResult<byte[]> async = new CompletedAsyncResult<byte[]>(ms.GetBuffer());
            if (callback != null)
                callback(async);
            return async;
        }

        /// <summary>
        /// Default scaling for pictures; derived classes can choose another per drawing status.
        /// </summary>
        public virtual CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape PictureCoordShape(S status)
		{
			return CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.StretchToFit;
		}

        public byte[] EndGetPicture(IAsyncResult result)
        {
            // Expects the result returned by BeginGetPicture.
            return (result as CompletedAsyncResult<byte[]>).Data;
        }

        public byte[] GetPicture(D data, S drawingSetup, IntParam width, IntParam height)
		{
            return WsServicePicture.CreateOutput(width.Value, height.Value, () => GetScene2D(data, drawingSetup));
        }

        public Scene2D[] GetScene2D(D data, S drawingSetup)
        {
            if (myModel != null)
            {
                // Draw returns two scenes, passed in this order as the two scene arguments when
                // BeginGetPicture renders; without a model the result is null.
                Tuple<Scene2D, Scene2D> scene = myModel.Draw(data, drawingSetup);
                return new Scene2D[] { scene.Item1, scene.Item2 };
			}
			return null;
        }

        public abstract BoolParam RegistrePlugins(ProjectInfo projectInfo);
    }
}
