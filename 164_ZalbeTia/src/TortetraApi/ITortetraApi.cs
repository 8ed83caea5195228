/*
 * Declares asynchronous reads that return a SAF file path, and an executor that sends an SDK
 * ApiCommand and returns its ApiResponse.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalbeTia.TortetraApi
{
	internal interface ITortetraApi
	{
		Task<string> GetBackUpFolder();

		Task<string> GetEverything();

		Task<(string SafFile, IReadOnlyCollection<Guid> Guids)> GetSelection(bool withSurroundings = false);

		Task<string> GetObjects(IEnumerable<Guid> guids);
	}

	internal interface ITortetraApiExecutor
	{
		Task<DraneNia.ThirdParty.SDK.Models.Commands.ApiResponse> Execute(DraneNia.ThirdParty.SDK.Models.Commands.ApiCommand command);
	}
}
