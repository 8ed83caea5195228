/*
 * Runs a model export from Tekla into the connection tool, driven by command-line switches.
 * HandleArgs either opens a settings executable or hands off to RunExport and reports any failure.
 * RunExport first reserves a licence seat and blocks until it has one. It then scans the switches
 * into flags, picks one ExportStrategy from them and runs its writer. Finally, on every exit path,
 * it releases the seat.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using SyneLin.OpenModel;
using SyneLin.TeklaLink;
using PrideZa.Diagnostics;
using PrideZa.License.Seat;
using PrideZa.License.Tools;
using PrideZa.TeklaCBFEM2019;
using PrideZa.TeklaPluginAdapter;

namespace SyneLin.TeklaCBFEM
{
	public class IdeaConnectionExport
	{
		public static bool ResourcesInitialized;
		/// <summary>
		/// Set by the background seat request inside RunExport and disposed and cleared in its
		/// finally block, so each export holds a seat only while it runs.
		/// </summary>
		private ISeatReservation _seatReservation;
		private IIdeaLogger _ideaLogger = LogManager.GetInstance("TeklaCBFEM2019");

		public IdeaConnectionExport()
		{
		}

		/// <summary>
		/// Only args[0] is checked for /EditIni; any other first argument, including a null or
		/// empty array, goes to RunExport.
		/// </summary>
		private void HandleArgs(string[] args)
		{
			_ideaLogger.Debug("HandleArgs()");
			if (args != null && args.Length != 0 && string.Equals(args[0], "/EditIni", StringComparison.InvariantCultureIgnoreCase))
			{
				_ideaLogger.Debug("editing Args()");
				string path = Environment.GetEnvironmentVariable("IDEA_TEKLA", EnvironmentVariableTarget.User);
				// A missing IDEA_TEKLA variable leaves the path null, File.Exists returns false,
				// and the message is reported with an empty path.
				path = path == null ? null : Path.Combine(path, "PrideZa.TeklaCBFEM.exe");
				if (File.Exists(path))
				{
					using (Process process = new Process())
					{
						ProcessStartInfo startInfo = new ProcessStartInfo(path);
						process.StartInfo = startInfo;
						process.Start();
					}
				}
				else
				{
					Application.ReportMessage("File with settings doesn't exists: " + path);
				}
			}
			else
			{
				try
				{
					_ideaLogger.Debug("StartTransferFromTekla()");
					RunExport(args);
					_ideaLogger.Debug("Post StartTransferFromTekla()");
				}
				catch (Exception ex)
				{
					// RunExport rethrows unexpected exceptions after reporting them, so this catch
					// keeps them from leaving HandleArgs.
					_ideaLogger.Error("Tekla crash", ex);
					Application.ReportMessage(StringTranslatorExtension.Translate(ex));
				}
			}
			_ideaLogger.Debug("HandleArgs() end");
		}

		internal void RunExport(string[] args)
		{
			_ideaLogger.Debug("StartTransferFromTekla() begin");
			Console.WriteLine("IdeaConnectionExport has started");
			try
			{
				ISeatReservationService service = LicenseObjectFactory.CreateInstance<ISeatReservationService>();
				// Task.Wait blocks until the seat request finishes and wraps a failure in an
				// AggregateException, which reaches the general catch below where InnerException
				// is reported.
				Task.Run(async delegate
				{
					try
					{
						_seatReservation = await service.GetSeatAsync(ApplicationProductName.Tekla);
						_ideaLogger.Information($"Tekla CBFEM licence reserved, Id = {_seatReservation.SeatId}");
					}
					catch (Exception ex)
					{
						AppErrorException.ThrowException(10, StringTranslatorExtension.Translate("SeatTimeout_Tekla.Text") + "\n\n" + StringTranslatorExtension.Translate(5, ex));
					}
				}).Wait();
				_ideaLogger.Debug("Seat web license acquired");
				ExportStrategy exportStrategy = null;
				bool generateJoints = false;
				bool sendRequestByFile = false;
				bool rebarMsmXsection = false;
				bool rebarMsmBetonXsection = false;
				bool rebarMsm = false;
				bool sendByStream = false;
				string modelPath = string.Empty;
				int rebarExportMethod = 0;
				int argIndex = 0;
				int argCount = args.Length;
				// Every argument is examined, so later switches override earlier ones; for
				// example, "/RebarByProperties /RebarInCheckBeam" ends with rebarExportMethod = 2.
				while (argIndex < argCount)
				{
					string arg = args[argIndex];
					if (string.Equals(arg, "/GenerateJoints", StringComparison.InvariantCultureIgnoreCase))
					{
						generateJoints = true;
					}
					if (string.Equals(arg, "/SendByFile", StringComparison.InvariantCultureIgnoreCase))
					{
						sendRequestByFile = true;
					}
					// This starts a separate if/else chain from the two checks above, so only one
					// of the following switches can match per argument.
					if (string.Equals(arg, "/SendByStream", StringComparison.InvariantCultureIgnoreCase))
					{
						sendByStream = true;
					}
					else if (string.Equals(arg, "/RebarByProperties", StringComparison.InvariantCultureIgnoreCase))
					{
						rebarExportMethod = 1;
					}
					else if (string.Equals(arg, "/rebarMSM", StringComparison.InvariantCultureIgnoreCase))
					{
						rebarMsm = true;
					}
					else if (string.Equals(arg, "/RebarInCheckBeam", StringComparison.InvariantCultureIgnoreCase))
					{
						rebarExportMethod = 2;
					}
					else if (string.Equals(arg, "/rebarMSMXsection", StringComparison.InvariantCultureIgnoreCase))
					{
						rebarMsmXsection = true;
						// The model path must follow this switch; the loop then also visits that
						// path argument, which matches no switch and is passed over.
						modelPath = args[argIndex + 1];
					}
					else if (string.Equals(arg, "/rebarMSMBetonXsection", StringComparison.InvariantCultureIgnoreCase))
					{
						rebarMsmBetonXsection = true;
						modelPath = args[argIndex + 1];
					}
					else if (!string.Equals(arg, "/rebarMSMBetonWithRebarXsectionSteel", StringComparison.InvariantCultureIgnoreCase))
					{
						// Returns early, without building any strategy; the finally block still
						// releases the seat.
						if (string.Equals(arg, "/uploadCacheData", StringComparison.InvariantCultureIgnoreCase))
						{
							Task task = Task.Run(() => new IdeaRemoteConnection().UploadCache());
							if (task != null)
							{
								task.Wait();
							}
							_ideaLogger.Debug("StartTransferFromTekla() end");
							return;
						}
						// An /EditIni argument anywhere in the list launches the settings
						// executable and returns without exporting.
						if (string.Equals(arg, "/EditIni", StringComparison.InvariantCultureIgnoreCase))
						{
							string programPath = Environment.GetEnvironmentVariable("IDEA_TEKLA", EnvironmentVariableTarget.User);
							programPath = programPath == null ? null : Path.Combine(programPath, "PrideZa.TeklaCBFEM.exe");
							if (!File.Exists(programPath))
							{
								Application.ReportMessage("File with settings doesn't exists: " + programPath);
								_ideaLogger.Debug("StartTransferFromTekla() end");
								return;
							}
							using (Process process = new Process())
							{
								ProcessStartInfo startInfo = new ProcessStartInfo(programPath);
								process.StartInfo = startInfo;
								process.Start();
							}
							_ideaLogger.Debug("StartTransferFromTekla() end");
							return;
						}
					}
					argIndex++;
				}
				// When several rebar switches are given, this order decides: /rebarMSM first, then
				// /rebarMSMXsection, then /rebarMSMBetonXsection, and otherwise the default Tekla
				// strategy.
				if (rebarMsm)
				{
					exportStrategy = ExportStrategy.ForSteelRebarModelingMethod(rebarExportMethod);
				}
				else if (rebarMsmXsection)
				{
					exportStrategy = ExportStrategy.ForSteelOrRebarXsectionType(modelPath);
				}
				else if (rebarMsmBetonXsection)
				{
					exportStrategy = ExportStrategy.ForSteelRebarModelingMethodBetonXsection(modelPath);
				}
				else
				{
					// The default path is the only one that receives the /SendByStream flag.
					exportStrategy = ExportStrategy.ForTeklaModelingMethod(ProfileConstants.GetTeklaForeverUsingAutoAppCer(), rebarExportMethod, sendByStream);
				}
				if (exportStrategy != null)
				{
					exportStrategy.RunWriter();
				}
			}
			catch (ApplicationException ex)
			{
				_ideaLogger.Error("StartTransferFromTekla ApplicationException", ex);
				Application.ReportMessage(StringTranslatorExtension.Translate(ex.InnerException ?? ex));
			}
			catch (System.Security.Authentication.AuthenticationException ex2)
			{
				_ideaLogger.Error("StartTransferFromTekla AuthenticationException", ex2);
				Application.ReportMessage(StringTranslatorExtension.Translate(ex2));
			}
			catch (Exception exception)
			{
				_ideaLogger.Error("StartTransferFromTekla ApplicationException", exception);
				// Reports the inner exception when there is one, such as the cause inside an
				// AggregateException from Task.Wait, then rethrows the original exception to the
				// caller.
				Exception ex3 = exception.InnerException ?? exception;
				Application.ReportMessage(StringTranslatorExtension.Translate(ex3));
				throw;
			}
			finally
			{
				if (_seatReservation != null)
				{
					((IDisposable)_seatReservation).Dispose();
					_seatReservation = null;
				}
			}
			_ideaLogger.Debug("StartTransferFromTekla() end");
		}
	}
}
