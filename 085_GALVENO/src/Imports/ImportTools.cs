/*
 * Launches an importer executable from the application folder and acts as the named-pipe server
 * that receives its XML-serialized result. The pipe name and the -channel argument share one GUID.
 * An optional setup object is serialized to a temporary options file passed as -options; that file
 * is deleted in finally whatever the outcome. A non-Ok status also deletes the working directory.
 * Exceptions are logged and turned into a Failed result rather than thrown.
 */
using GALVENO.Services.Common;
using PrideZa.BimApi.ModelIntegration;
using PrideZa.Diagnostics;
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GALVENO.Imports
{
	public class ImportTools
	{
		static IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("solver.com.importtools");

		/// <summary>
		/// Returns the deserialized result, null when the payload deserializes to null, or a Failed
		/// result when any step throws, including the importer exiting before it connects.
		/// </summary>
		public static IImportResult RunImporter(string sourceProjectPath, string projWorkingDir, string importExeName,
			bool showUI = false, CultureInfo requiredCulture = null, ImportToIDSetup structModelImportSetup = null)
		{
			IImportResult importResult = null;

			// The GUID appears in the pipe name and, without the prefix, in the -channel argument,
			// which ties this server to the one child process.
			string channelGuid = Guid.NewGuid().ToString();
			string pipeName = $@"IdeaPipe{channelGuid}";
			string tempFileFpo = null;

			try
			{
				ideaLogger.LogInformation("RunImporter - creating pipe " + pipeName);

				// A single server instance, so only the first client to connect is served.
				using (var pipe = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
				{
					string fullExePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, importExeName);

					StringBuilder sb = new StringBuilder($@"-file:""{SanitizeArgument(sourceProjectPath)}"" -workdir:""{SanitizeArgument(projWorkingDir)}"" -channel:{channelGuid}");

					if (showUI)
					{
						sb.Append(@" -showui");

						if (requiredCulture != null)
						{
							sb.AppendFormat(@" -culture:""{0}""", SanitizeArgument(requiredCulture.Name));
						}
					}

					// The path is computed even without a setup, so the delete in finally may
					// target a file that was never written, which File.Delete tolerates. E.g. a
					// working dir C:\work\proj gives C:\work\<guid>.xml, outside the directory
					// that a failed import deletes.
					tempFileFpo = Path.ChangeExtension(Path.Combine(Path.GetDirectoryName(projWorkingDir), Guid.NewGuid().ToString()), ".xml");
					if (structModelImportSetup != null)
					{
						XmlWriterSettings settings = new XmlWriterSettings();
						settings.Indent = false;
						settings.NewLineOnAttributes = false;
						settings.NewLineChars = string.Empty;
						// No indentation or line breaks, and UTF-16 encoding for the options file.
						settings.Encoding = System.Text.Encoding.Unicode;
						using (XmlWriter xw = XmlWriter.Create(tempFileFpo, settings))
						{
							XmlSerializer serializer = new XmlSerializer(typeof(ImportToIDSetup));
							serializer.Serialize(xw, structModelImportSetup);
						}
						sb.AppendFormat(@" -options:""{0}""", SanitizeArgument(tempFileFpo));
					}

					ideaLogger.LogInformation($"RunImporter - Running a new process {fullExePath} {sb}...");

					var start = new ProcessStartInfo(fullExePath, sb.ToString());
					start.WindowStyle = ProcessWindowStyle.Normal; //was hidden - however, it prevented showing a native modal message box
					// UseShellExecute must be false for CreateNoWindow to take effect.
					// WorkingDirectory makes relative paths in the importer resolve against the
					// project working dir.
					start.UseShellExecute = false;
					start.CreateNoWindow = true;
					start.WorkingDirectory = projWorkingDir;

					using (var exeProcess = new Process())
					{
						exeProcess.StartInfo = start;
						exeProcess.Start();
						ideaLogger.LogInformation($"Started process with pid {exeProcess.Id}.");

						// waiting for the connection
						var connectTask = pipe.WaitForConnectionAsync();
						// Polls every 500 ms instead of blocking, so a child that dies before
						// connecting cannot hang the caller. The Wait(0) recheck avoids failing
						// when the child connected and then exited between two polls.
						while (!connectTask.Wait(500))
						{
							if (exeProcess.HasExited && !connectTask.Wait(0))
							{
								throw new InvalidOperationException($"Importer process exited with code {exeProcess.ExitCode} before connecting to the pipe.");
							}
						}
						ideaLogger.LogDebug($"Pipe connected.");

						using (BinaryReader br = new BinaryReader(pipe))
						{
							// Wire format: a 4-byte little-endian length, then that many bytes of
							// XML for ImportResult. ReadBytes returns fewer bytes if the stream
							// ends early.
							int length = br.ReadInt32();
							ideaLogger.LogDebug($"Reading {length} bytes");
							byte[] data = br.ReadBytes(length);
							ideaLogger.LogDebug(new UTF8Encoding().GetString(data));

							XmlSerializer serializer = new XmlSerializer(typeof(ImportResult));
							importResult = (ImportResult)serializer.Deserialize(new MemoryStream(data));
						}

						// A null payload is returned as null, not as a Failed result, so callers
						// must handle both.
						if (importResult == null)
						{
							ideaLogger.LogWarning("Obtained null import result.");

							return null;
						}

						if (importResult.Status != ImportStatus.Ok)
						{

							ideaLogger.LogError($"RunImporter - Import failed. Status = {importResult.Status.ToString()}, error = {importResult.Error.ToString()}, message = '{importResult.ErrorMessage}'.");

							// wait for the process to exit, otherwise the temp dir may still be locked by the importer process
							ProcessExtensionWithUiThreadChecks.WaitForExitOnNonUiThread(exeProcess);

							// remove the temporary imported data
							if (projWorkingDir != null && Directory.Exists(projWorkingDir))
							{
								// Recursive delete removes any partial import output. The failing
								// result is still returned below.
								Directory.Delete(projWorkingDir, true);
							}
						}
						else
						{
							ideaLogger.LogInformation($"RunImporter - Import succeeded. IsStructuralModel = {importResult.IsStructModel.ToString()}, AreResults = {importResult.AreResults.ToString()}.");
						}
					}

					// On success the importer is not waited for. Disposing the Process object only
					// releases its handle.
					return importResult;
				}
			}
			catch (Exception ex)
			{
				// Failures in process start, the pipe wait or deserialization all end here and
				// fall through to the Failed result below.
				ideaLogger.LogError("RunImporter failed", ex);
			}
			finally
			{
				try
				{
					// The field is cleared only after a successful delete, so a failing delete
					// still shows the path in the warning.
					if (tempFileFpo != null)
					{
						File.Delete(tempFileFpo);
						tempFileFpo = null;
					}
				}
				catch (Exception ex)
				{
					ideaLogger.LogWarning("Could not delete temp file '" + tempFileFpo + "' ", ex);
				}
			}

			// Reached only after an exception was caught.
			return new ImportResult { Status = ImportStatus.Failed };
		}

		/// <summary>
		/// Removes double quotes so that a value cannot break out of its quoted command line argument
		/// </summary>
		private static string SanitizeArgument(string value)
		{
			// Null passes through unchanged; e.g. say "x" becomes say x.
			return value?.Replace("\"", string.Empty);
		}
	}
}
