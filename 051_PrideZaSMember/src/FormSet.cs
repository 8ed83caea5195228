using SyneLin;
using SyneLin.WsBase;

namespace PrideZa.SMember
{
	/// <summary>A holder of the member app's report: tells whether the application runs in the given user mode.</summary>
	internal static class FormSet
	{
		internal static bool UpdateDirectory(AppUserModeType mode)
		{
			return SharedAppData.IsAppUserMode(mode);
		}
	}
}
