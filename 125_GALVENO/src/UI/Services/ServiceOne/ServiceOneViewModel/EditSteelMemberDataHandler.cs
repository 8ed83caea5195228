using System;
using CI.DataModel;
using GALVENO.HandlerBase;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.StructModel;
using GALVENO.UI.Services.ServiceOne.ServiceOneViewModel;
using GALVENO.UI.Services.ServiceOne.Properties;
using System.Windows;

namespace GALVENO.UI.Services.ServiceOne.ServiceOneViewModel
{
	/// <summary>
	/// Handles the editing of SteelMemberData
	/// </summary>
	public class EditSteelMemberDataHandler : GALVENO.HandlerBase.Handler
	{
		private GALVENO.StructModel.StructuralModel structModel;
		private GALVENO.StructModel.Structure.IMember1D member;
		private GALVENO.StructModel.Structure.ISteelMemberData model;
		private GALVENO.StructModel.Structure.ISteelMemberData existingData;

		/// <summary>
		/// The default constructor.
		/// </summary>
		/// <param name="handlerController">Pointer to the application controller.</param>
		/// <param name="structuralModel">Pointer to the active structural model</param>
		public EditSteelMemberDataHandler(GALVENO.HandlerBase.IHandlerController handlerController,
			StructuralModel structuralModel, IMember1D member, ISteelMemberData memberData)
			: base(handlerController)
		{
			this.structModel = structuralModel;
			this.member = member;
			this.existingData = memberData;

			// The dialog edits this copy, not the stored data; changes reach existingData only
			// when UpdateSteelMemberData copies them back after OK. With null data the copy stays
			// null.
			if (memberData != null)
				this.model = (memberData as ICopyable).GetShallowCopy() as ISteelMemberData;
		}

		/// <summary>
		/// The execute method. 
		/// </summary>
		public override void Execute()
		{
			this.ExecuteCommand();
		}

		/// <summary>
		/// Applies the working copy straight away without showing the dialog.
		/// </summary>
		public void ExecuteUT()
		{
			this.ExecuteCommand(true);
		}

		private void ExecuteCommand(bool unitTest = false)
		{
			if (!CheckInputParameters())
				return;

			if (unitTest)
			{
				UpdateSteelMemberData();
				return;
			}

			Window wnd = new PropEditDialog(this.ContainerStorage, this.HandlerController.Container,
				new SteelMemberDataNewEditVM(model, member),
				false, null, this.HandlerController.MainViewWindow);
			wnd.Title = Resources.EditMemberDataTitle;
			// Cancel or closing the dialog leaves the stored data untouched.
			if (wnd.ShowDialog() == true)
			{
				this.UpdateSteelMemberData();
			}
		}

		private void UpdateSteelMemberData()
		{
			// Only the two check-field values are written back; any other change made to the copy
			// is dropped.
			existingData.CheckFieldBegin = model.CheckFieldBegin;
			existingData.CheckFieldEnd = model.CheckFieldEnd;
			existingData.Modify();
			(member as CI.DataModel.ElementBase).NotifyPropertyChanged("Attribute");
			this.structModel.ContainerStorage.GetContainer<GALVENO.StructModel.Structure.ISteelMemberData>().Refresh(false);
		}

		/// <summary>
		/// Checks parameters of the input receipt.
		/// </summary>
		/// <returns>True - everything is fine.</returns>
		private bool CheckInputParameters()
		{
			// The member, model and existingData are checked; all are non-null from here on.
			if (member == null || model == null || existingData == null)
				return false;

			return true;
		}
	}
}
