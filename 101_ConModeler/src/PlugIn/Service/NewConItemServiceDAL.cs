/*
 * Client access to INewConItemService over an IWsPipe. The callback methods resolve the interface
 * on each call and pass the result on, doing nothing when the callback is null. The Sync methods
 * call the interface cached by the constructor's ResolveInterface callback, so that callback must
 * already have run.
 */
using ConModeler.Data;
using ConModeler.PlugIn.WsServer;
using SyneLin.Common.PlugIn;
using SyneLin.WsBase.ReportPugIn;
using System;

using SyneLin.WsLibCssService;
using SyneLin.Common;
using ConModeler.ConnectionPlugIn.Service;
using SyneLin.Common.Wcf;

namespace ConModeler.PlugIn.Service
{
	public class NewConItemServiceDAL
	{
		public NewConItemServiceDAL(IWsPipe wsPipe)
		{
			myService = wsPipe;

			myService.ResolveInterface<INewConItemService>((ret) =>
			{
				myServiceInterface = ret;
			});
		}

		public void GetBoltAssemblyData(FastenerMprlData mprlId, NewConItemDataContract data, Action<BoltAssemblyData> callback)
		{
			myService.ResolveInterface<INewConItemService>((ret) =>
			{
				// A null callback skips the service call entirely.
				if(callback != null)
					callback(ret.GetBoltAssemblyData(mprlId, data));
			});
		}

		public void ExtractMaterialMprlData(FastenerMprlData mprlId, CodeType designCode, Action<MaterialMprlData> callback)
		{
			myService.ResolveInterface<INewConItemService>((ret) =>
			{
				if (callback != null)
					callback(ret.ExtractMaterialMprlData(mprlId, designCode));
			});
		}

		public CrossSectionData GetRolledCrossSectionDataSync(string cssName, SyneLin.MprlModel.CssType formCode, MaterialMprlData material, string userName = null)
		{
			// This uses myServiceInterface directly, with no resolution of its own.
			return myServiceInterface.GetRolledCrossSectionData(cssName, formCode, material, userName);
		}

		public ConDataContract ConvertProjectFromENSync(ConDataContract sourceProject, string settingJson)
		{
			return myServiceInterface.ConvertProjectFromEN(sourceProject, settingJson);
		}

		IWsPipe myService;

		/// <summary>
		/// Set only by the constructor's ResolveInterface callback.
		/// </summary>
		INewConItemService myServiceInterface;
	}
}
