/*
 * Exports a structural model to a file picked in a save dialog. ExportModelAsync fills an
 * ExportContext with the dialog and this command, checks the nullable dialog result, then starts a
 * Task<bool> that either returns false or runs WriteModel, which passes the StructuralModel from
 * the stored input parameter to a StreamWriter obtained for the dialog's file name.
 */
namespace Singletons {
	using GALVENO.StartupApp;
	using GALVENO.Services.Common;
	using System.Text;
	using System.Threading.Tasks;
	using GALVENO.StructModel;
	using GALVENO.PresenterSetup;

	internal class ExportModelCommand:CommandBase<bool> {
		/// <summary>
		/// Kept so WriteModel can reach the model later, through ExportContext.Owner.
		/// </summary>
		private GALVENO.Services.Common.IServiceInputParam inputParam;

		internal ExportModelCommand(GALVENO.StartupApp.MainViewController controller,GALVENO.Services.Common.IServiceInputParam inputParam):base(controller) {
			this.inputParam = inputParam;
		}

		internal override global::System.Threading.Tasks.Task<bool> ExportModelAsync() {
			ExportContext context = new ExportContext();
			context.Owner = this;
			context.SaveDialog = SaveDialogFactory.Invoke();
			InstanceHolder0672.Run(context.SaveDialog,ResourceStringTable.GetString(14645));
			bool? dialogResult = InstanceHolder1352.Run(context.SaveDialog);
			if(!IconSentinel.Invoke(ref dialogResult)) {
				// The false-returning delegate is built once and reused from CachedPredicate on
				// later calls.
				return InstanceHolder0132.Invoke().StartNew<bool>(DelegateCache.CachedPredicate ?? (DelegateCache.CachedPredicate = new global::System.Func<bool>(DelegateCache.Instance.ReturnFalse)));
			}
			return InstanceHolder0132.Invoke().StartNew<bool>(context.WriteModel);
		}
		[global::System.Serializable]
		internal sealed class DelegateCache {
			public static global::System.Func<bool> CachedPredicate;
			public static readonly DelegateCache Instance = InstanceHolder0042.Invoke();

			public DelegateCache() {
			}

			internal bool ReturnFalse() {
				return false;
			}

		}

		private sealed class ExportContext {
			public global::Microsoft.Win32.SaveFileDialog SaveDialog;
			public ExportModelCommand Owner;

			public ExportContext() {
			}

			internal bool WriteModel() {
				global::System.IO.StreamWriter writer = ServiceHolder071.Invoke(DialogFileNameReader.Run(SaveDialog));
				InstanceHolder0892.Run(InstanceHolder0292.Run((GALVENO.StructModel.StructuralModel)(object)ModelAccessor.Run(Owner.inputParam)),writer);
				InstanceHolder0632.Run(writer);
				// Reached only when none of the preceding calls throws.
				return true;
			}

		}

		public override string GetCmdDescription() {
			return string.Empty;
		}
	}
}
