using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Models.Configuration;
using DraneNia.ThirdParty.SDK.Services.Factory;
using Xunit;

namespace Tests
{
	public class DraneNiaSdkTests
	{
		/// <summary>
		/// 121's third-party SDK over its folders: the integrator, started from a configuration
		/// file, announces itself to the program's end point (the ready command), and the end
		/// point's response reaches the integrator, which then works in the response's project
		/// backup folder.
		/// </summary>
		[Fact]
		public void IntegratorAndEndPointExchangeThroughTheFolders()
		{
			string root = Path.Combine(Path.GetTempPath(), "drane-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			var config = new ApiConfiguration(Path.Combine(root, "read"), Path.Combine(root, "write"), Path.Combine(root, "temp"), -1);
			string configPath = Path.Combine(root, "config.json");
			ApiFactory.CreateJsonMakerConfiguration().WriteJson(configPath, config);

			var commands = new BlockingCollection<ApiCommand>();
			var responses = new BlockingCollection<ApiResponse>();
			using (var endPoint = ApiFactory.CreateApiCommunicatorEndPoint())
			using (var integrator = ApiFactory.CreateSdkIntegrator())
			{
				endPoint.Init(config, commands.Add);
				Assert.NotNull(integrator.Init(configPath, responses.Add, null));

				Assert.True(commands.TryTake(out ApiCommand ready, TimeSpan.FromSeconds(20)));
				Assert.Equal(ApiCommandIdentification.ThirdPartyReadyId(), ready.Identification.Id);

				string backUp = Path.Combine(root, "project");
				endPoint.Execute(new ApiResponse(new ApiResponseInfo(ApiResponseType.ApiCommand, backUp, configPath), ready));

				Assert.True(responses.TryTake(out ApiResponse response, TimeSpan.FromSeconds(20)));
				Assert.Equal(backUp, response.ProjectBackUpFolder);
				Assert.Equal(backUp, integrator.ActualProjectBackUpFolder);
			}
		}

		/// <summary>
		/// A configuration file that names only the two folders: Init hands back the configuration
		/// it uses, with the SDK's defaults for the rest (no communicator process, -1; the Temp
		/// folder), as its private constructor gives them.
		/// </summary>
		[Fact]
		public void InitFillsWhatTheConfigurationFileLeavesOutWithTheDefaults()
		{
			string root = Path.Combine(Path.GetTempPath(), "drane-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			string configPath = Path.Combine(root, "config.json");
			File.WriteAllText(configPath, "{\"read-folder\":" + Newtonsoft.Json.JsonConvert.ToString(Path.Combine(root, "read"))
				+ ",\"write-folder\":" + Newtonsoft.Json.JsonConvert.ToString(Path.Combine(root, "write")) + "}");
			using (var integrator = ApiFactory.CreateSdkIntegrator())
			{
				ApiConfiguration used = integrator.Init(configPath, null, null);
				Assert.Equal(Path.Combine(root, "write"), used.WriteFolder);
				Assert.Equal(-1, used.CommunicatorProcessId);
				Assert.Equal(Path.Combine(Environment.CurrentDirectory, "Temp"), used.TempFolder);
			}
		}

		/// <summary>
		/// Init fails when a folder of the configuration can't be made (a file stands there): it
		/// hands back null, and a command sent after it is dropped with a log entry, not thrown.
		/// </summary>
		[Fact]
		public void ACommandAfterAFailedInitIsDroppedNotThrown()
		{
			string root = Path.Combine(Path.GetTempPath(), "drane-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(root);
			string configPath = Path.Combine(root, "config.json");
			ApiFactory.CreateJsonMakerConfiguration().WriteJson(configPath, new ApiConfiguration(Path.Combine(root, "read"), configPath, root, -1));
			using (var integrator = ApiFactory.CreateSdkIntegrator())
			{
				Assert.Null(integrator.Init(configPath, null, null));
				integrator.ExecuteWriteSafAll(new ApiFileInfo(root, "a.xlsx"));
			}
		}
	}
}
