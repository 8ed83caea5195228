/*
 * Builds SDK commands that export model data to a SAF file and runs them through the injected
 * executor. One temporary file is created per instance, and every read command targets it, so each
 * call overwrites the previous output and returns the same path. Each command is identified by the
 * calling method's name. The selection read also returns the selected element ids taken from the
 * response.
 */
using PrideZa.Diagnostics;
using DraneNia.ThirdParty.SDK.Models.Commands;
using DraneNia.ThirdParty.SDK.Services.Factory;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace ZalbeTia.TortetraApi
{
	internal class TortetraSafApi : ITortetraApi
	{
		private static readonly IIdeaLogger _logger = IdeaDiagnostics.GetLogger("prideza.zalbetia.sciasafapi");

		private readonly ITortetraApiExecutor _tortetraSdk;

		private readonly ApiFileInfo _apiFileInfo;
		private readonly string _safFile;

		private string _currentBackupDirectory = string.Empty;

		public TortetraSafApi(ITortetraApiExecutor tortetraSdk)
		{
			_tortetraSdk = tortetraSdk;
			// Path.GetTempFileName creates an empty file on disk, which is then split into the
			// directory and name the SDK expects.
			_safFile = Path.GetTempFileName();
			_apiFileInfo = new ApiFileInfo(Path.GetDirectoryName(_safFile), Path.GetFileName(_safFile));
			_logger.LogDebug($"Path to SAF file: '{_safFile}'");
		}

		public async Task<string> GetBackUpFolder()
		{
			ApiCommand command = ApiCommandFactory.CreateRequestBackUpFolder(CreateCommandBaseId("GetBackUpFolder"));
			var result = await _tortetraSdk.Execute(command).ConfigureAwait(false);
			return result.GetCheckbotProjectPath();
		}

		public Task<string> GetEverything()
		{
			var command = ApiCommandFactory.CreateReadSafAll(CreateCommandBaseId(), _apiFileInfo, CreateSettings());
			return ExecuteSafCommand(command);
		}

		public Task<string> GetObjects(IEnumerable<Guid> guids)
		{
			// Only the middle list of the selection is filled, with each Guid written in the
			// hyphenated "D" format.
			var command = ApiCommandFactory.CreateReadSaf3RdPartySelection(
				CreateCommandBaseId(),
				new ApiSelection(new List<string>(), guids.Select(x => x.ToString("D")).ToList(), new List<string>()),
				_apiFileInfo,
				CreateSettings(),
				new ApiExportSetting(false));

			return ExecuteSafCommand(command);
		}

		public async Task<(string SafFile, IReadOnlyCollection<Guid> Guids)> GetSelection(bool withSurroundings = false)
		{
			var command = ApiCommandFactory.CreateReadSafEndPointSelection(
				CreateCommandBaseId(),
				_apiFileInfo,
				CreateSettings(),
				new ApiExportSetting(withSurroundings));

			var response = await _tortetraSdk.Execute(command);
			// new Guid throws a FormatException if any returned id is not a valid Guid string.
			var guids = response.Info.ElementsSelected.Select(x => new Guid(x)).ToList();

			return (_safFile, guids);
		}

		/// <summary>
		/// CallerMemberName fills id with the caller's name, so GetEverything sends the id
		/// "GetEverything".
		/// </summary>
		private ApiCommandIdentificationBase CreateCommandBaseId([CallerMemberName] string id = "command")
		{
			return new ApiCommandIdentificationBase(id, _currentBackupDirectory);
		}

		private async Task<string> ExecuteSafCommand(ApiCommand command)
		{
			// The response is discarded; the result is the path of the file the command wrote to.
			await _tortetraSdk.Execute(command).ConfigureAwait(false);
			return _safFile;
		}

		private ApiResultSetting CreateSettings()
		{
			return new ApiResultSetting(
				adjustSurfaceThickness: true,
				exportConcreteCover: false,
				exportSurfaceOpenings: true,
				optionalIds: new List<string>(),
				optionalPropertyNames: new List<string>());
		}
	}
}
