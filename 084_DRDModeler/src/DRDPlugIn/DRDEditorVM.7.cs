using System;
using SyneLin.Common.PlugIn;
using SyneLin.Resources.TextFileSerializers;

namespace DRDModeler.DRDPlugIn
{
	public partial class DRDEditorVM : VMControllerMulti<DRDDataContract, DRDDrawingSetupWr, TaskIdent>, IDRDEditorVM
	{
#region IDRDEditorVM Members

		public bool RaiseDRDesignDeleted(Guid drdId)
		{
			bool retOK = false;
			// The result is only seen if this callback runs before DeleteFile returns; otherwise
			// false is returned.
			TextFileSerializer.Source.DeleteFile(myService, drdId, result =>
			{
				retOK = result;
			});

			return retOK;
		}

#endregion

		public override string TaskID
		{
			get => this.myActiveTaskId;
			set
			{
				this.myActiveTaskId = value;
				// The name must match a TaskIdent member exactly, since case is not ignored. An
				// unknown name throws after the field has already been stored.
				this.TaskNavigator.ActivateTask((TaskIdent)Enum.Parse(typeof(TaskIdent), value, false));
			}
		}

		private System.Windows.Controls.Control GetEyeShotControl()
		{
			// Without a control there is no view to return.
			if (this.myEyeshotControl == null)
			{
				return null;
			}

			return this.EyeshotView;
		}
	}
}
