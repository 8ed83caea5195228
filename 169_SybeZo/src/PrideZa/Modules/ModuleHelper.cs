/*
 * Asks the user before closing a module flagged as opened and reports whether the caller may
 * proceed; a module that is not opened counts as closed.
 */
using PrideZa.AppAutomation;
using Prism.Services.Dialogs;

namespace PrideZa.Modules
{
	public static class ModuleHelper
	{
		public static bool IsClosedModule(IModule module, IDialogService dialogService)
		{
			if ((module.Flags & ModuleFlags.Opened) != 0)
			{
				bool ret = true;
				string message = string.Format(Resources.CloseModuleQuestion, module.Name);
				dialogService.ShowMessageDialog(message, null, false, result =>
				{
					if (result.Result != ButtonResult.Yes)
					{
						ret = false;
						return;
					}
					module.Close();
					ret = true;
				});
				// ret starts true; the dialog callback sets it false for any answer but Yes.
				return ret;
			}
			return true;
		}
	}
}
