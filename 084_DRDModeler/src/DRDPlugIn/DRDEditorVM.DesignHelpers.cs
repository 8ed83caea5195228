using System;
using System.Collections.Generic;
using System.Linq;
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

		/// <summary>
		/// The cross-sections that a haunch may end in beside the given one, as the service gives
		/// them; empty until it answers.
		/// </summary>
		public IList<int> GetAvailableCssForHaunch(int cssId)
		{
			var cssIds = new List<int>();
			myService.AvailableCssForHaunch(cssId, ids =>
			{
				if (ids != null)
					cssIds.AddRange(ids.Select(id => id.Value));
			});

			return cssIds;
		}

		/// <summary>
		/// The service checks the serviceability limit of the kind again (crack width or
		/// deflection); once it has, the results are drawn anew.
		/// </summary>
		public void CheckServicabilityLimit(DRDModeler.Data.CheckSLSType checkType)
		{
			myService.RecalculateCheck(checkType, done =>
			{
				if (done)
					RaiseMainSceneRegenerate();
			});
		}

		/// <summary>
		/// An item was made active or inactive: the service takes the change, which drops the
		/// design results, and the drawing and the ribbon are brought up to date.
		/// </summary>
		public void UpdateBasedOnIsActive()
		{
			myService.ActualItemDataChanged(true, changed =>
			{
				RaiseMainSceneRegenerate();
				UpdateRibbon();
			});
		}

#endregion

		/// <summary>
		/// The service of the DR design, resolved when the data wrapper is created.
		/// </summary>
		private IDRDEditorDAL myService;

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
