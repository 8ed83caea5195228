/*
 * Drives one connection project through import, calculation and export. The static constructor,
 * which runs once per application domain, hooks assembly resolution to this assembly's folder.
 * When no Unity container exists yet, it also sets up the container, CSV-based storage, a
 * temporary working directory and license status. An instance imports model streams through
 * ModelImporter into a project file whose path is kept in TempFileFullName, and every later query
 * reads that path. Check results, protocol and FEA archives are looked up beside that file and,
 * when missing, produced by calling ModelImporter.RunViewerAndWait with a calculate switch.
 * Project and connection data come through a ConnectionSrv client, and Dispose closes that client
 * and deletes temporary files sharing the project's base name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Reflection;
using System.Xml.Serialization;
using App.Holders;
using SyneLin.ConnectionService.Service;
using SyneLin.ConnectionService.SrvComponent;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.Connections;
using SyneLin.Common;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using Unity;

namespace SyneLin.ConnectionLink
{
	/// <summary>
	/// Holds per-instance state: the project path, the cached check-results text and an optional
	/// service client. Most public methods require TempFileFullName to name an existing file and
	/// throw when it does not.
	/// </summary>
	public class ConnectionLink : IDisposable
	{
		#region Logger 

		/// <summary>
		/// Static field initializers run before the static constructor body, so this logger is
		/// ready for the constructor, the assembly resolver and all instance methods.
		/// </summary>
		private static IIdeaLogger s_logger = PrideZa.Diagnostics.IdeaLoggerFactory.Create("Connection_1_2_SpreadCounter", LoggerCreationOptions.BothInProccessAndAS0);
		
		#endregion

		/// <summary>
		/// Dispose searches this folder for files to delete. It is assigned only inside the static
		/// constructor's branch that runs when no Unity container existed yet.
		/// </summary>
		internal static readonly string WorkingDirectory;

		/// <summary>
		/// Directory of this assembly, used for resolving dependent assemblies.
		/// </summary>
		private static string s_connectionLinkDirectory;

		/// <summary>
		/// True if resources are freed manually.
		/// </summary>
		private bool m_disposed;

		/// <summary>
		/// Null means no client is open. OpenIdeaConnectionService refuses to open a second one,
		/// and the XML getters open and close their own only when this is null.
		/// </summary>
		private ConnectionSrv m_svcClient;

		#region Properties ====================================

		private string m_tempFileFullName;
		/// <summary>
		/// Set by the import methods, by GetConnectionProjectInfo and by
		/// GetProtocolArchiveForProject, and cleared by Dispose. All result and archive file names
		/// are derived from this path.
		/// </summary>
		public string TempFileFullName 
		{
			get{ return m_tempFileFullName; }
			set{ m_tempFileFullName = value; }
		}

		private string m_tempConCheckResultsString;
		/// <summary>
		/// Holds the text of the _results.xml file once calculateIdeaConnection has read it. An
		/// empty value means not yet read or no file, and IsProjectCalculated depends on that.
		/// </summary>
		public string TempConCheckResultsString 
		{
			get{ return m_tempConCheckResultsString; }
			set{ m_tempConCheckResultsString = value; }
		}        
		#endregion // Properties
		
		#region Constructors ==================================

		/// <summary>
		/// Any failure is logged and rethrown. A failed static constructor makes the runtime raise
		/// TypeInitializationException on every later use of the type in this application domain.
		/// </summary>
		static ConnectionLink()
		{
            using (s_logger.StartMethod(nameof(ConnectionLink)))
            {
                try
                {
                    // The same storage type is passed to the container, the MPRL manager and
                    // DbResource so that all three agree on the backing store.
                    var storageType = SyneLin.MprlModel.StorageManager.StorageType.Csv;

                    s_logger.Info("Static constructor begin", null);
                    s_connectionLinkDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    s_logger.Info("ConnectionLink directory '" + s_connectionLinkDirectory + "'", null);

                    // Registered before the container is built, so assemblies needed during setup
                    // can already be found in this assembly's folder.
                    AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(connectionLinkAssemNotfound);

                    // If another component already created the container, none of the
                    // registrations, the database setup, WorkingDirectory or the license check
                    // below happen here.
                    if (UnityConfig.UnityContainer == null)
                    {
                        UnityConfig.InitializeContainer(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Unity.config"));
                        CommonConfigurationInfo.Initialize(SyneLin.OpenModel.SvcConfiguration.Configuration);

                        UnitsProvider up = new UnitsProvider();
                        UnityConfig.UnityContainer.RegisterInstance<IUnitsProvider>(up);

                        // Resolving and then registering the result as an instance makes every
                        // later resolve return this same object.
                        SyneLin.WsLibCssService.FastenerLibFactory factory = UnityConfig.UnityContainer.Resolve<SyneLin.WsLibCssService.FastenerLibFactory>();
                        UnityConfig.UnityContainer.RegisterInstance<SyneLin.WsLibCssService.FastenerLibFactory>(factory);

                        UnityConfig.SetStorageType(storageType);
                        var mprlManager = UnityConfig.GetMprlManager(storageType);
                        UnityConfig.UnityContainer.RegisterInstance(mprlManager);

                        // init db
                        MPRL.Connection.DbResource.Initialize(storageType, null);

                        // The folder is created if absent so that later files and the Dispose
                        // cleanup have a place to work in.
                        WorkingDirectory = Path.Combine(IomToConSrv.GetTemporaryFolder(), "ConnectionLink");
                        if (!Directory.Exists(WorkingDirectory))
                        {
                            Directory.CreateDirectory(WorkingDirectory);
                        }

                        //Check license
                        try
                        {
                            // A license lookup failure is only logged, so initialization continues
                            // without a seat status provider.
                            CommonConfigurationInfo.SetSeatStatusProvider(LicenseObjectFactory.CreateInstance<ISeatStatusProvider>(), null);
                        }
                        catch (Exception e)
                        {
                            s_logger.Error(e.GetBaseException(), "Could not get License information.");
                        }
                    }
                }
                catch (Exception theEx)
                {
                    s_logger.Error(theEx, "ConnectionLink initialization failed.");
                    throw;
                }
            } 
		}

		public ConnectionLink()
		{
		}
		#endregion // Constructors

		#region Public methods ================================

		/// <summary>
		/// Runs the import on a dedicated STA thread and blocks until it ends. The list holds, in
		/// order, this instance, the event and the iom bytes, plus the existing project tagged by
		/// name when given. runOpenConnection reads them back by index and tag.
		/// </summary>
		public void OpenIdeaConnection(byte[] iom, byte[] results, byte[] existingConProj, byte[] requiredTemplate, byte[] importSettings)
		{
			using (var mre = new ManualResetEvent(false))
			{
				List<Object> parameters = new List<object>(5);
				parameters.Add(this);
				parameters.Add(mre);
				parameters.Add(iom);
				if (existingConProj != null)
				{
					parameters.Add(new Tuple<string, Object>("existingConProject", existingConProj));
				}

				Thread aThread = new Thread(runOpenConnection);
				aThread.SetApartmentState(ApartmentState.STA);
				aThread.Start(parameters);
				// The worker sets the event in its finally block, so this wait returns whether the
				// import succeeded or threw.
				mre.WaitOne();
				// An exception the worker appended to the list is rethrown here.
				// ExceptionDispatchInfo keeps the worker thread's original stack trace.
				var openError = parameters.OfType<Exception>().FirstOrDefault();
				if (openError != null)
					ExceptionDispatchInfo.Capture(openError).Throw();
			}
		}

		private static void runOpenConnection(Object obj)
		{
			var parameters = obj as List<Object>;
			var cl = parameters[0] as ConnectionLink;
			var mre = parameters[1] as ManualResetEvent;
			MemoryStream iomStream = new MemoryStream(parameters[2] as byte[]);
			
			MemoryStream existingConProjStream = null;

			// The existing project is optional, so it is found by its tag rather than by a fixed
			// position in the list.
			var existingConProj = parameters.FirstOrDefault(e => e is Tuple<string, Object> && ((Tuple<string, Object>)e).Item1 == "existingConProject");
			if (existingConProj != null)
			{
				existingConProjStream = new MemoryStream((byte[])((Tuple<string, Object>)existingConProj).Item2);
			}

			try
			{
				cl.OpenIdeaConnection(iomStream, null, existingConProjStream, null, null, false);
			}
			catch (Exception e)
			{
				// The failure is handed back to the waiting caller, which rethrows it.
				parameters.Add(e);
			}
			finally
			{
				mre.Set();
			}
		}
		
		
		/// <summary>
		/// Opens the project at TempFileFullName in a new client. It throws if a client is already
		/// open, so callers test m_svcClient first.
		/// </summary>
		public void OpenIdeaConnectionService()
		{
			if (m_svcClient != null)
				throw new Exception();
			m_svcClient = new ConnectionSrv();
			m_svcClient.OpenIdeaConProjectFromFile(TempFileFullName, 0);
		}

        /// <summary>
        /// Reads the import settings, then stores the project path returned by ImportModel. This
        /// instance is handed to the importer as well.
        /// </summary>
        public void OpenIdeaConnection(Stream iomStream, Stream resultsStream, Stream existingConProjStream, Stream requiredTemplateStream, Stream importSettingsStream, bool closeInputStreams)
		{
            s_logger.Info("The method begin", null);
            try
            {
                IdeaConImportSettings iis = ModelImporter.ReadImportSettings(importSettingsStream, closeInputStreams);
                // Cleared before the import so results cached for an earlier project are not
                // reported for the new one.
                TempConCheckResultsString = String.Empty;
                TempFileFullName = ModelImporter.ImportModel(iomStream, resultsStream, existingConProjStream, requiredTemplateStream, iis, closeInputStreams, this);
            }
            catch (Exception e)
            {
                s_logger.Error(e, "The method failed.");
                throw;
            }
		}

		/// <summary>
		/// Works like OpenIdeaConnection but switches ImportIdeaConLoadCases off. Afterwards it
		/// copies the produced project file into existingConProjStream.
		/// </summary>
		public void GetIdeaConnection(Stream iomStream, Stream resultsStream, Stream existingConProjStream, Stream requiredTemplateStream, Stream importSettingsStream, bool closeInputStreams)
		{
			s_logger.Info("The method begin", null);
			try
			{
				IdeaConImportSettings iis = ModelImporter.ReadImportSettings(importSettingsStream, closeInputStreams);
				iis.ImportIdeaConLoadCases = false;
				TempConCheckResultsString = String.Empty;
				TempFileFullName = ModelImporter.ImportModel(iomStream, resultsStream, existingConProjStream, requiredTemplateStream, iis, closeInputStreams, this);
				
				// CopyTo writes at the stream's current position, so existingConProjStream must
				// also be writable, since the importer received it as input.
				if (!String.IsNullOrEmpty(TempFileFullName) && (existingConProjStream != null))
				{
					using (FileStream fs = new FileStream(TempFileFullName, FileMode.Open, FileAccess.Read))
					{
						fs.CopyTo(existingConProjStream);
						fs.Close();
					}	
				}
			}
			catch (Exception theEx)
			{
				s_logger.Error(theEx, "The method failed.");
				throw;
			}
		}

		/// <summary>
		/// Needs a client already opened through OpenIdeaConnectionService. Unlike
		/// GetConnectionDataXML, it does not open one itself.
		/// </summary>
		public String GetConnectionData(Guid connectionId)
		{
			ConnectionData cd = m_svcClient.connectionSrv_getConnectionData(connectionId);
			return cd.ToJson();
		}

		/// <summary>
		/// A given fileName is adopted only when no project path is set yet, so an imported project
		/// takes precedence. With no name and no path, there is nothing to read and null is
		/// returned.
		/// </summary>
		public String GetConnectionProjectInfo(String fileName)
		{
			if (fileName != null)
			{
				if (String.IsNullOrEmpty(TempFileFullName))
				{
					TempFileFullName = fileName;
				}
			}
			else
			{
				if (String.IsNullOrEmpty(TempFileFullName))
					return null;
			}
			// Records whether this call opened the client, so the finally block closes only a
			// client it opened and leaves a caller's open client alone.
			bool startService = false;
			if (m_svcClient == null)
			{
				OpenIdeaConnectionService();
				startService = true;
			}
			try
			{
				ConProjectInfo cpi = m_svcClient.connectionSrv_GetConnectionProject().GetProjectInfo();

				//serialize the ConProjectInfo object to string to send it via webservice
				XmlSerializer ser = new XmlSerializer(typeof(ConProjectInfo));
				String retObj = String.Empty;
				using (MemoryStream stream = new MemoryStream())
				{
					ser.Serialize(stream, cpi);
					// Rewinds the stream so the reader starts at the beginning of the serialized
					// XML.
					stream.Position = 0;
					retObj = new StreamReader(stream).ReadToEnd();
				}
				return retObj;
			}
			finally
			{
				if ((m_svcClient != null) && startService)
				{
					try
					{
						// Errors from closing are swallowed so they neither replace the returned
						// value nor hide an exception already in flight.
						m_svcClient.CloseClient();
						m_svcClient = null;
					}
					catch
					{
					}
				}
			}
		}

		public String GetConnectionDataXML(Guid connectionId)
		{
			//open the client to service if not yet opened
			bool startService = false;
			// Follows the same open-on-demand pattern as GetConnectionProjectInfo. The client is
			// opened on the current TempFileFullName, which must already be set.
			if (m_svcClient == null)
			{
				OpenIdeaConnectionService();
				startService = true;
			}

			try
			{
				ConnectionData cd = m_svcClient.connectionSrv_getConnectionData(connectionId);
				
				//serialize the ConnectionData object to string to send it via webservice
				XmlSerializer ser = new XmlSerializer(typeof(ConnectionData));
				String retObj = String.Empty;
				using (MemoryStream stream = new MemoryStream())
				{
					ser.Serialize(stream, cd);
					stream.Position = 0;
					retObj = new StreamReader(stream).ReadToEnd();
				}
				return retObj;
			}
			finally
			{
				if ((m_svcClient != null) && startService)
				{
					try
					{
						m_svcClient.CloseClient();
						m_svcClient = null;
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Does not touch instance state. The cached results string is not refreshed after this
		/// runs.
		/// </summary>
		public void CalculateIdeaConnection(string conProjFileName, IdeaConImportSettings importSettings)
		{
			ModelImporter.RunViewerAndWait(conProjFileName, importSettings, "/calculate", null);
		}
		
		/// <summary>
		/// Deletes the previous project's results file and converts the model with ConvertModel
		/// instead of ImportModel. It then loads any results file found beside the new project into
		/// the cache.
		/// </summary>
		public void RunHiddenAnalysis(Stream iomStream, Stream resultsStream, Stream existingConProjStream, Stream requiredTemplateStream, Stream importSettingsStream, bool closeInputStreams)
		{
            s_logger.Info("The method begin", null);
            try
            {
				var tempFilenameBeforeCalculation = string.Empty;
                if (!string.IsNullOrEmpty(TempFileFullName))
				{
					// Deleted so that calculateIdeaConnection cannot pick up the earlier project's
					// results, for example when the new project gets the same path.
					tempFilenameBeforeCalculation = getCheckResultsFileName(); 
					if (File.Exists(tempFilenameBeforeCalculation))
					{
						File.Delete(tempFilenameBeforeCalculation);
					}
				}

				IdeaConImportSettings iis = ModelImporter.ReadImportSettings(importSettingsStream, closeInputStreams);
				TempConCheckResultsString = string.Empty;
				TempFileFullName = ModelImporter.ConvertModel(iomStream, resultsStream, existingConProjStream, requiredTemplateStream, iis, closeInputStreams);

				// An empty path means no project was produced, and the cached results stay empty.
				if (string.IsNullOrEmpty(TempFileFullName)) 
					return;

				calculateIdeaConnection();
            }
            catch (Exception e)
            {
                s_logger.Error(e, "The method failed.");
                throw;
            }
		}

		/// <summary>
		/// Copies the whole project file into outStream. It throws when TempFileFullName is unset
		/// or the file does not exist.
		/// </summary>
		public void WriteProjectData(Stream outStream)
		{
			if (!IsConnectionProject())
			{
				var msg = "The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}

			try
			{
				using (FileStream fs = new FileStream(TempFileFullName, FileMode.Open, FileAccess.Read)) 
				{
					fs.CopyTo(outStream);
					fs.Close();
				}
			}
			catch (Exception e)
			{
				s_logger.Error(e, $"The method failed. Trying to read {TempFileFullName}.");
				throw;
			}
		}

		/// <summary>
		/// Reads the file without checking it first, so File.ReadAllBytes throws when the path is
		/// null or the file is missing.
		/// </summary>
		public byte[] GetIdeaConnectionProject()
		{
			return System.IO.File.ReadAllBytes(TempFileFullName);
		}

		/// <summary>
		/// Returns false when no results file exists even after a calculation attempt. Otherwise it
		/// copies the file and returns true.
		/// </summary>
		public bool WriteConCheckResults(Stream outStream)
		{
			String projectDataFileName = GetCheckResultsFilename();
			if (String.IsNullOrEmpty(projectDataFileName))
				return false;

			try
			{
				using (FileStream fs = new FileStream(projectDataFileName, FileMode.Open, FileAccess.Read)) 
				{
					fs.CopyTo(outStream);
					fs.Close();
				}
			}
			catch (Exception e)
			{
				s_logger.Error(e, $"The method failed. Trying to read {projectDataFileName}.");
				throw;
			}
			return true;
		}

		/// <summary>
		/// Same contract as WriteConCheckResults, applied to the protocol archive.
		/// </summary>
		public bool WriteProtocolArchive(Stream outStream)
		{
			String projectDataFileName = GetProtocolArchive();
			if (String.IsNullOrEmpty(projectDataFileName))
				return false;

			try
			{
				using (FileStream fs = new FileStream(projectDataFileName, FileMode.Open, FileAccess.Read)) 
				{
					fs.CopyTo(outStream);
					fs.Close();
				}
			}
			catch (Exception e)
			{
				s_logger.Error(e, $"The method failed. Trying to read {projectDataFileName}.");
				throw;
			}
			return true;
		}

		/// <summary>
		/// Same contract as WriteConCheckResults, applied to the FEA results archive.
		/// </summary>
		public bool WriteFEAResultsArchive(Stream outStream)
		{
			String projectDataFileName = GetFEAResultsArchive();
			if (String.IsNullOrEmpty(projectDataFileName))
				return false;

			try
			{
				using (FileStream fs = new FileStream(projectDataFileName, FileMode.Open, FileAccess.Read)) 
				{
					fs.CopyTo(outStream);
					fs.Close();
				}
			}
			catch (Exception e)
			{
				s_logger.Error(e, $"The method failed. Trying to read {projectDataFileName}.");
				throw;
			}
			return true;
		}

		/// <summary>
		/// Returns the cache when it is non-empty. Otherwise GetCheckResultsFilename may run the
		/// viewer, and calculateIdeaConnection reloads the file. The result is still empty if no
		/// file appears.
		/// </summary>
		public String GetResultsData()
		{
			if (!IsConnectionProject())
			{
				var msg = $"The method failed. The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}
			if (IsProjectCalculated())
			{
				return m_tempConCheckResultsString;
			}
			else
			{
				GetCheckResultsFilename();
				calculateIdeaConnection();
				return m_tempConCheckResultsString;
			}
		}

		/// <summary>
		/// For a project at dir\p.con, the results file is dir\p_results.xml. If it is missing, the
		/// viewer runs with /calculate and the cache is refreshed. Null is returned when the file
		/// still does not exist.
		/// </summary>
		public string GetCheckResultsFilename()
		{
			if (!IsConnectionProject())
			{
				var msg = $"The method failed. The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}
			String projectDataFileName = getCheckResultsFileName();
			if (!File.Exists(projectDataFileName))
			{
				ModelImporter.RunViewerAndWait(TempFileFullName, null, "/calculate", null);
				calculateIdeaConnection();
			}
			if (File.Exists(projectDataFileName))
				return projectDataFileName;
			return null;
		}
		public string GetProtocolArchive()
		{
			if (!IsConnectionProject())
			{
				var msg = $"The method failed. The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}
			// ChangeExtension replaces the last extension, so dir\p.con becomes
			// dir\p.protocol.zip.
			String protocolFilename = Path.ChangeExtension(TempFileFullName, "protocol.zip");
			if (!File.Exists(protocolFilename))
			{
				ModelImporter.RunViewerAndWait(TempFileFullName, null, "/calculate /protocol", null);
			}
			if (File.Exists(protocolFilename))
				return protocolFilename;

			return null;
		}

		/// <summary>
		/// Unlike GetProtocolArchive, it first replaces TempFileFullName with fileName
		/// unconditionally, even when a project was already imported.
		/// </summary>
		public string GetProtocolArchiveForProject(string fileName)
		{
			TempFileFullName = fileName;
			if (!IsConnectionProject())
			{
				var msg = $"The method failed. The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}

			String protocolFilename = Path.ChangeExtension(TempFileFullName, "protocol.zip");
			if (!File.Exists(protocolFilename))
			{
				ModelImporter.RunViewerAndWait(TempFileFullName, null, "/calculate /protocol", null);
			}
			if (File.Exists(protocolFilename))
				return protocolFilename;

			return null;
		}

		public string GetFEAResultsArchive()
		{
			if (!IsConnectionProject())
			{
				var msg = $"The method failed. The Idea Connection is calculation!!!";
				s_logger.Error(msg, null);
				throw new Exception(msg);
			}
			// The suffix is appended rather than swapped in, so dir\p.con gives dir\p.con.fea.zip.
			String feaResultsFilename = TempFileFullName + ".fea.zip";
			if (!File.Exists(feaResultsFilename))
			{
				ModelImporter.RunViewerAndWait(TempFileFullName, null, "/calculate", null);
				calculateIdeaConnection();
			}
			if (File.Exists(feaResultsFilename))
				return feaResultsFilename;
			return null;
		}
		public bool IsConnectionProject()
		{
			return (!String.IsNullOrEmpty(TempFileFullName) && File.Exists(TempFileFullName));
		}
		/// <summary>
		/// Looks only at the cached text. A results file on disk that has not yet been read does
		/// not count as calculated.
		/// </summary>
		public bool IsProjectCalculated()
		{
			return (!String.IsNullOrEmpty(m_tempConCheckResultsString));
		}
		internal void OnTempFileChanged(FileSystemEventArgs e) 
		{

		}

		/// <summary>
		/// Suppressing finalization is harmless here because the class declares no finalizer.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		
		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the
		/// runtime from inside the finalizer and you should not reference
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!m_disposed)
			{
				// If disposing equals true, dispose all managed
				// and unmanaged resources.
				if(disposing)
				{
					if (m_svcClient != null)
					{
						try
						{
							// Close errors are swallowed so that cleanup of temporary files still
							// runs.
							m_svcClient.CloseClient(); // close the client's connection
							m_svcClient = null;
						}
						catch 
						{
						}
					}
							
					// Clean temporary data
					try
					{
						if (IsConnectionProject())
						{
							// For base name p, this deletes p.con, p_results.xml, p.protocol.zip
							// and p.con.fea.zip in WorkingDirectory. It also deletes any other
							// file whose name starts with p there.
							string[] fileEntries = Directory.GetFiles(WorkingDirectory, Path.GetFileNameWithoutExtension(TempFileFullName) + "*.*");
							foreach (var f in fileEntries)
							{
								File.Delete(f);
							}
							TempFileFullName = null;
							TempConCheckResultsString = null;
						}
					}
					catch (Exception)
					{
					}
				}
			}
			// Set outside the disposing check, so a second call to Dispose does nothing.
			m_disposed = true;		
		}

		#endregion // Public methods

		#region Private methods ===============================

		/// <summary>
		/// Looks only for the requested simple name plus .dll in this assembly's folder, ignoring
		/// version and culture. Returning null lets the runtime report its usual load failure.
		/// </summary>
		private static Assembly connectionLinkAssemNotfound(object sender, ResolveEventArgs args)
		{
			try
			{
				s_logger.Info("Resolving assembly '" + args.Name + "'", null);
				AssemblyName asmName = new AssemblyName(args.Name);

				string filePath = Path.Combine(s_connectionLinkDirectory, asmName.Name + ".dll");
                if (File.Exists(filePath))
                {
                    s_logger.Info("Assembly " + args.Name + " loaded from '" + filePath + "'", null);
                    return Assembly.LoadFile(filePath);
                }

                s_logger.Info("Could not find assembly " + args.Name + " in '" + filePath + "'.", null);
            }
			catch (Exception e)
			{
                s_logger.Error(e, $"Assembly {args.Name}.");
			}
			return null;
		}
		
		/// <summary>
		/// Returns the name of the check results file stored beside the connection project.
		/// </summary>
		/// <returns></returns>
		private string getCheckResultsFileName()
		{
			// For dir\p.con, this yields dir\p_results.xml.
			String ideaConDirectory = Path.GetDirectoryName(TempFileFullName);
			String resultsFileName = Path.GetFileNameWithoutExtension(TempFileFullName) + "_results.xml";
			return Path.Combine(ideaConDirectory, resultsFileName);
		}
		/// <summary>
		/// Reads the results file as UTF-8 into the cache, or clears the cache when the file is
		/// absent.
		/// </summary>
		private void calculateIdeaConnection()
		{
			String conProjDataFilename = getCheckResultsFileName();
			if (File.Exists(conProjDataFilename))
			{
				TempConCheckResultsString = File.ReadAllText(conProjDataFilename, System.Text.Encoding.UTF8);
				return;
			}
			TempConCheckResultsString = String.Empty;
		}

        /// <summary>
        /// A static helper that uses no instance state. The project is closed in the finally block
        /// even when SaveAs throws.
        /// </summary>
        public static void SaveAsIdeaProject(string projectFileName, SyneLin.OpenModel.OpenModel openModel, OpenModelResult openRresult, IdeaConImportSettings importSettings)
        {
            IIdeaProject ideaProject = IdeaProjectConstructor.CreateIdeaProject(openModel, openRresult, null);
            try
            {
                ideaProject.SaveAs(projectFileName);
            }
            finally
            {
                ideaProject.Close();
            }
        }

        #endregion // Private methods

        /// <summary>
        /// Looks up each name in the style table through DbResource and collects the names with no
        /// match. The list comes back empty when every name is found, and testedNames must not be
        /// null for the foreach.
        /// </summary>
        public void TestValidCSSInIDEADatabase(IList<string> testedNames, out IList<string> notValidNames)
        {
            SyneLin.MPRL.Connection.DbResource.Instance.EnsurePsqlConnection();
            notValidNames = new List<string>();
            foreach (var testedName in testedNames)
            {
                var validCss = SyneLin.MPRL.Connection.DbResource.Instance.EnsurePsqlConnection().ByName(SyneLin.MPRL.Connection.DbResource.Style, testedName, null);
                if (validCss == null)
                    notValidNames.Add(testedName);
            }
        }
    }
}
