/*
 * Asks the user to close each module that has an open view, and closes the module on a Yes answer.
 * Any other answer returns false at once, and later modules are not asked.
 */
using PrideZa.AppAutomation;
using Prism.Services.Dialogs;

namespace PrideZa.Modules
{
	public static class ModuleHelper
	{
		public static bool IsModuleClosedOrAskUser(IDialogService dialogService, params IModule[] modules)
		{
			foreach (var module in modules)
			{
				if (module.Status.HasFlag(ModuleStatus.OpenView))
				{
					var ret = true;
					dialogService.ShowMessage(string.Format(AskUser.ConfirmCloseModule, module.Name), null, false, (result) =>
					{
						if (result.Result != ButtonResult.Yes)
						{
							ret = false;
							return;
						}

						var moduleStatus = module.Close();
						ret = true;
					});

					if (ret == false)
						return false;
				}
			}

			return true;
		}
	}
}
