using System;
using System.Reflection;

using SyneLin.OpenModel;

using CI.Common;

using System.Security.Cryptography.X509Certificates;
using AxisVMToIOM;
using System.Threading;
using AxisVMToIOMLib;
using PrideZa.Plugin;
using PrideZa.Diagnostics;
using System.IO;

namespace AxisVM_IDEA_IOM
{
	/// <summary>
	/// Holds at most one shared client per process in the static field. It creates the hosting
	/// channel, waits for the external application to connect, and drops itself when that
	/// application disconnects.
	/// </summary>
	public class PrideZaClientIOM : IDisposable
	{
		// An instance of IDEA diagnostics at the process level
		private IDisposable ideaDiagnostics;

		// Global instance of PrideZa plugin client.
		private static PrideZaClientIOM client;

		// Handler to status changed event.
		private ISEventHandler statusChangedEventHandler;

		// PrideZa plugin host object.
		private IBIMPluginHosting feaAppHosting;

		// The pointer to IAxisVMApplication
		private readonly IntPtr iAxAppPtr;

		// Path of the AxisVM project
		private readonly string projectNameInp;

		// Whether the client is connected to the service.
		private bool clientConnected = false;

		/// <summary>
		/// Provides the connection status.
		/// </summary>
		public bool ClientConnected => clientConnected;

		/// <summary>
		/// Gets the plugin client.
		/// </summary>
		/// <param name="iAxAppPtr">The pointer to IAxisVMApplication</param>
		/// <returns>PrideZaClientIOM</returns>
		public static PrideZaClientIOM GetClient(IntPtr iAxAppPtr, string projectNameInp)
		{
			ideaLogger.LogTrace($"GetClient called: iAxAppPtr = {iAxAppPtr}, project name = '{projectNameInp}'.");

			// A cached client that has lost its connection is dropped, so the next call starts a
			// fresh one. A connected client is returned unchanged, and the new pointer and project
			// name are ignored.
			if (client != null)
			{
				ideaLogger.LogTrace("An instance of client already exists.");

				if (!client.ClientConnected)
				{
					ideaLogger.LogDebug("Disposing the instance of the already disconnected client.");
					client.Dispose();
					client = null;
				}
			}

			if (client == null)
			{
				// Instantiate the client
				ideaLogger.LogDebug("Creating new instance of client.");
				PrideZaClientIOM newClient = new PrideZaClientIOM(iAxAppPtr, projectNameInp);

				try
				{
					ideaLogger.LogDebug("Starting Idea CCM.");
					newClient.StartIdeaCCM();
					ideaLogger.LogDebug("Client successfully initialized.");
					// The static instance is only set after StartIdeaCCM returns, so a client
					// whose start failed is never cached.
					client = newClient;
					newClient = null;
				}
				catch (Exception ex)
				{
					ideaLogger.LogDebug("Client initialization failed. Disposing newly created client.", ex);
					newClient.Dispose();
					newClient = null;

					// The partly built client has been disposed. The exception is rethrown so the
					// caller sees why it failed.
					throw;
				}
			}

			ideaLogger.LogTrace("GetClient exitting");

			return client;
		}

		/// <summary>
		/// Manual reset keeps the signal set, so a status that arrives before WaitAny starts is not
		/// lost.
		/// </summary>
		private EventWaitHandle clientStartedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

		private EventWaitHandle clientFinishedEvent = new EventWaitHandle(false, EventResetMode.ManualReset);

		/// <summary>
		/// Constructs a new client instance.
		/// </summary>
		/// <param name="iAxAppPtr"></param>
		private PrideZaClientIOM(IntPtr iAxAppPtr, string projectNameInp)
		{
			// Each client instance initialises diagnostics itself and releases them in Dispose.
			ideaDiagnostics = IdeaDiagnostics.Init("IdeaAxisPlugin.log", false, "<SENTRY_DSN>", true, "Idea Axis Plugin", "axis.plugin", true);

			ideaLogger.LogInformation($"Constructing client: iAxAppPtr = {iAxAppPtr}, project name = '{projectNameInp}'.");

			this.iAxAppPtr = iAxAppPtr;
			this.projectNameInp = projectNameInp;
		}

		/// <summary>
		/// Disposes the client.
		/// </summary>
		/// <param name="disposing"></param>
		protected virtual void Dispose(bool disposing)
		{
			ideaLogger.LogInformation("Disposing client.");

			// unregister all event handlers
			if (feaAppHosting != null)
			{
				ideaLogger.LogTrace("Unregistering the status changed event handler.");
				// Detaches the handler so a disposed client no longer reacts to status changes
				// from the host.
				feaAppHosting.AppStatusChanged -= statusChangedEventHandler;

				feaAppHosting = null;
			}
			if (ideaDiagnostics != null)
			{
				ideaDiagnostics.Dispose();
				ideaDiagnostics = null;
			}

			clientStartedEvent.Close();
			clientFinishedEvent.Close();
		}

		public void Dispose()
		{
			ideaLogger.LogTrace("Dispose called.");
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Starts the Idea CCM.
		/// </summary>
		private void StartIdeaCCM()
		{
			ideaLogger.LogDebug("StartIdeaCCM called.");

			Tools.AttachDebugger("IDEA_BIM_MODE");

			ResolveEventHandler assmConfigData = null;

			try
			{
				// Only the first start in the process swaps the AppDomain resolver chain. Later
				// starts leave the chain as it is, with the IDEA resolver already first.
				if (isFirstStart)
				{
					ideaLogger.LogDebug("StartIdeaCCM - first run, remove original AxisVM assembly resolver");
					assmConfigData = ReplaceAssemblyResolveAxis();
				}

				// Create the plugin factory
				ideaLogger.LogTrace("Creating plugin factory.");
				var feaAppFactory = new PluginFactory(iAxAppPtr, projectNameInp);

				// Start IDEA CCM with all supported plugins async
				ideaLogger.LogTrace("Creating BIM hosting.");
				var remotingHostFactory = new GrpcBimHostingFactory(feaAppFactory, new PrideZa.Diagnostics.PluginAdapter.PluginLogger(ideaLogger));
				feaAppHosting = remotingHostFactory.Create();

				// register event handler
				ideaLogger.LogTrace("Registering the client status changed event handler.");
				statusChangedEventHandler = new ISEventHandler(IdeaCCMStatusChanged);
				feaAppHosting.AppStatusChanged += statusChangedEventHandler;

				// get parameters for the client - Idea CCM
				string processId = System.Diagnostics.Process.GetCurrentProcess().Id.ToString();
				ideaLogger.LogTrace($"Current process ID is {processId}.");

				string workingDir = string.Empty;
				string projectDir = Path.GetDirectoryName(projectNameInp);
				var chars = new[] { ',', '.', ' ' };
				// Trailing commas, dots and spaces are removed from the project name before it is
				// used as part of a folder name. For example, "Frame 1." gives "Frame 1".
				var projectName = Path.GetFileNameWithoutExtension(projectNameInp).TrimEnd(chars);
				// The working directory sits next to the project file, and its name is
				// DefaultFileNames.PrideZaDir followed by the trimmed project name.
				workingDir = Path.Combine(projectDir, DefaultFileNames.PrideZaDir + projectName);
				ideaLogger.LogTrace($"Working directory for project '{projectNameInp}' is '{workingDir}'.");

				// connect client to IDEA CCM
				ideaLogger.LogDebug($"Running FEA app hosting: process ID = {processId}, working directory = '{workingDir}'.");
				// Not awaited here. The continuation signals clientFinishedEvent whether the run
				// faulted or completed, so the wait below cannot hang after RunAsync ends.
				feaAppHosting.RunAsync(processId, workingDir).ContinueWith(antedecent =>
				{
					if (antedecent.Exception != null)
					{
						ideaLogger.LogWarning("Connection to SybeZo Manager failed.", antedecent.Exception);
					}

					IdeaCCMTaskFinished();
				});

				ideaLogger.LogDebug("Waiting for the client to successfully connect.");

			}
			finally
			{
				// Runs even when hosting setup throws, so the original AxisVM resolvers are put
				// back and the swap is never done twice.
				isFirstStart = false;
				AppendAssemblyResolveAxis(assmConfigData);
			}

			// Blocks until one of two events: index 0 is set by the Connected status, index 1 by a
			// Disconnected status or by the RunAsync continuation. A RunAsync that ends without
			// connecting therefore also releases this wait and is reported as a failed start.
			var awaitResult = WaitHandle.WaitAny(new WaitHandle[] { clientStartedEvent, clientFinishedEvent });

			if (awaitResult != 0)
			{
				throw new Exception("Failed to establish connection to the SybeZo Manager.");
			}

			clientConnected = true;
			ideaLogger.LogTrace("StartIdeaCCM exit.");

		}

		/// <summary>
		/// Hander to the client - IDEA CCM status changed event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IdeaCCMStatusChanged(object sender, ISEventArgs e)
		{
			ideaLogger.LogDebug($"App status changed called: object = {sender}, status = {e.Status}.");

			switch (e.Status)
			{
				case AppStatus.Connected:
					{
						ideaLogger.LogDebug("Client connected, setting the event.");
						clientStartedEvent.Set();
						break;
					}
				case AppStatus.Disconnected:
					{
						ideaLogger.LogDebug("Client disconnected, unregistering and destroying the client.");
						clientFinishedEvent.Set();

						// Disposes the shared static instance, which is not necessarily this
						// object, and clears it so GetClient builds a new client on the next call.
						if (client != null)
						{
							client.Dispose();
							client = null;
						}
						break;
					}
				// Any status other than Connected or Disconnected throws inside the hosting event
				// callback.
				default: throw new NotImplementedException($"Unsupported application status value '{e.Status}'.");
			}
		}

		/// <summary>
		/// Idea CCM task finished.
		/// </summary>
		private void IdeaCCMTaskFinished()
		{
			ideaLogger.LogDebug("CCM task finished.");
			try
			{
				clientFinishedEvent.Set();
			}
			catch (ObjectDisposedException)
			{
				// The client may already be disposed when the run ends.
			}
		}

		/// <summary>
		/// Substitute original Axis assembly resolver with new one
		/// </summary>
		/// <returns>Original resolver that can be used to attch at the end using AppendAssemblyResolveAxis</returns>
		private static ResolveEventHandler ReplaceAssemblyResolveAxis()
		{		
			// Reads the private backing field of AppDomain.AssemblyResolve so the whole existing
			// handler chain can be taken out and replaced in one step. This depends on the .NET
			// Framework field name.
			var fieldInfo = typeof(AppDomain).GetField("_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance);
			ResolveEventHandler assmConfigData = (ResolveEventHandler)fieldInfo.GetValue(AppDomain.CurrentDomain);

			// The IDEA resolver becomes the only handler while the hosting assemblies load. The
			// return value may be null when no handler was registered, and
			// AppendAssemblyResolveAxis then does nothing.
			ResolveEventHandler resolveEventHandler = PrideZa.Public.Tools.AssemblyResolver.Domain_AssemblyResolve;
			fieldInfo.SetValue(AppDomain.CurrentDomain, resolveEventHandler);

			return assmConfigData;
		}

		/// <summary>
		/// Attach back original axis resolver
		/// </summary>
		/// <param name="handlersToAppend">original resolver</param>
		private static void AppendAssemblyResolveAxis(ResolveEventHandler handlersToAppend)
		{
			if (handlersToAppend == null)
			{
				return;
			}
		
			var fieldInfo = typeof(AppDomain).GetField("_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Instance);

			ResolveEventHandler resolveEventHandler = PrideZa.Public.Tools.AssemblyResolver.Domain_AssemblyResolve;
			// Rebuilds the chain with the IDEA resolver first and the original handlers after it
			// in their old order, so IDEA assemblies are resolved before AxisVM's handlers run.
			foreach (var handler in handlersToAppend.GetInvocationList())
				resolveEventHandler += (ResolveEventHandler)handler;

			fieldInfo.SetValue(AppDomain.CurrentDomain, resolveEventHandler);
		}


		#region Private Declarations

		/// <summary>
		/// Idea CCM logger.
		/// </summary>
		static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.axis.ideaiom.client");

		/// <summary>
		/// Flag indicating, that this is the first start of IOM initializer.
		/// <remarks>Dirty fix of AV problem in AxisVM. Should be done in another way.</remarks>
		/// </summary>
		static bool isFirstStart = true;
		#endregion

		#region Plugin factory class

		/// <summary>
		/// CCM factory implementation
		/// </summary>
		public class PluginFactory : IBIMPluginFactory
		{
			readonly IntPtr iAxAppPtr;

			readonly string projectNameInp;

			/// <summary>
			/// Idea CCM logger.
			/// </summary>
			IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.axis.ideaiom.pluginfactory");

			/// <summary>
			/// Constructs a new client instance.
			/// </summary>
			/// <param name="iAxAppPtr"></param>
			public PluginFactory(IntPtr iAxAppPtr, string projectNameInp)
			{
				ideaLogger.LogDebug($"Constructing plugin factory: iAxAppPtr = {iAxAppPtr}, project name = '{projectNameInp}'.");

				this.iAxAppPtr = iAxAppPtr;
				this.projectNameInp = projectNameInp;
			}

			/// <summary>
			/// EA APP name
			/// </summary>
			public string FeaAppName => "Axis VM";

			/// <summary>
			/// Create new <see cref="IApplicationBIM"/>
			/// </summary>
			/// <returns></returns>
			public IApplicationBIM Create()
			{
				ideaLogger.LogTrace("Create called. Creating AxisVM connection IOM.");
				return new AxisVMPrideZaIOM(iAxAppPtr, projectNameInp);
			}

			/// <summary>
			/// IDEA CCM
			/// </summary>
			public string PrideZaAppPath
			{
				get
				{
					// The checker executable is expected in the same folder as this plugin
					// assembly.
					string path = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ValroTra.exe");
					ideaLogger.LogTrace($"PrideZaAppPath property returns '{path}'.");
					return path;
				}
			}

		}
		#endregion
	}

	class SelectionAXIS
	{
		internal System.Collections.Generic.List<int> SelectedNodes;
		internal System.Collections.Generic.List<int> SelectedBeams;

		internal SelectionAXIS()
		{
			SelectedNodes = new System.Collections.Generic.List<int>();
			SelectedBeams = new System.Collections.Generic.List<int>();
		}
	}
}
