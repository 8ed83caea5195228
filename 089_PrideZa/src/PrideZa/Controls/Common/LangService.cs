using System.Collections.Generic;
using SyneLin.WsBase.Controls;

namespace PrideZa.Controls.Common
{
	/// <summary>
	/// The languages the launcher's texts can be shown in.
	/// </summary>
	public static class LangService
	{
		public static IEnumerable<LangRec> GetLangs()
		{
			return WsAppPreferencesVM.GetLanguages();
		}
	}
}
