/*
 * Turns an open model and optional results into a connection project and writes it to a file,
 * either as a new import or as an update of an existing project file. Init sets the self-hosted
 * mode and the temp root that GetProjTempDir reads, so it should run before either call. Both
 * paths check the model and the target directory first. They then use a connection service that is
 * disposed after writing, and each write gets a fresh temp folder.
 */
namespace PrideZa.IOMToConnection;

using ConModeler.DataProviderService;
using SyneLin.ConnectionService.Service;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;
using System;
using System.Collections.Generic;
using System.IO;

public class IOMToConnection
{
	public static void Init()
	{
		ConnectionSrvSingleton.IsSelfHosted = true;
		ConnectionSrvSingleton.AppTempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Example_Vendor", "ConnectionServiceTemp");
	}

	public void Import(OpenModel openModel, OpenModelResult openModelResult, string filePath)
	{
		if (openModel == null)
		{
			throw new NullOpenModelException("Open Model is null");
		}
		if (!IsDirectoryWritable(Path.GetDirectoryName(filePath)))
		{
			throw new FileLocationAccesException("Not allow to write in file path");
		}

		using (ConnectionSrv conSrv = new ConnectionSrv())
		{
			var conProject = conSrv.ImportFromIOM(openModel, openModelResult);
			ConProjectTools.WriteProjToFile(conProject, GetProjTempDir(), filePath, true, "HiddenCalculator");
		}
	}

	public void Update(OpenModel openModel, OpenModelResult openModelResult, string filePath)
	{
		if (openModel == null)
		{
			throw new NullOpenModelException("Open Model is null");
		}
		if (!IsDirectoryWritable(Path.GetDirectoryName(filePath)))
		{
			throw new FileLocationAccesException("Not allow to write in file path");
		}
		// A null result becomes an empty one, so Update can work from the model alone, whereas
		// Import passes null through.
		if (openModelResult == null) 
		{
			openModelResult = new OpenModelResult() { ResultOnMembers = new List<ResultOnMembers>() };
		}

		using (ConnectionSrv conSrv = new ConnectionSrv())
		{
			var conProject = conSrv.UpdateFromIOM(openModel, openModelResult, filePath);
			ConProjectTools.WriteProjToFile(conProject, GetProjTempDir(), filePath, true, "HiddenCalculator");
		}
	}

	internal static string GetProjTempDir()
	{
		return Path.Combine(ConnectionSrvSingleton.AppTempDir, Guid.NewGuid().ToString());
	}

	private bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
	{
		try
		{
			// Creating a one-byte random file that is deleted on close tests writability, and any
			// failure, such as denied access or a missing directory, counts as not writable.
			using (FileStream fs = File.Create(
				Path.Combine(
					dirPath,
					Path.GetRandomFileName()),
					1,
					FileOptions.DeleteOnClose))
			{ }
			return true;
		}
		catch
		{
			if (throwIfFails)
				throw;
			else
				return false;
		}
	}
}
