/*
 * Edits a prestressing-steel material through a copy. When a new model arrives, a clone of it
 * becomes the DataContext, so edits stay off the model until Commit runs. Commit passes the clone
 * and the model to UpdateModel, copies the clone's relaxation table into the model, and then runs
 * the base commit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GALVENO.StructModel.Libraries.Material.ECEN;
using GALVENO.UI.Common;
using Unity;


namespace GALVENO.UI.StructModel.Libraries.Material.Ec2
{
	/// <summary>
	/// Interaction logic for MatPrestressSteelEc2Presenter.xaml
	/// </summary>
	public partial class MatPrestressSteelEc2Presenter : ObjectViewModelControlBase
	{
		public MatPrestressSteelEc2Presenter(IUnityContainer unityContainer)
		{
			this.InitializeComponent();
			MatPrestressSteelEc2BasePresenter.MaterialBasePresenter.SetEditability(unityContainer);
			MatPrestressSteelEc2BasePresenter.SetEditability(unityContainer);
		}

		#region ObjectViewModelControlBase Members

		public override bool Commit()
		{
			Cursor oldCursor = Mouse.OverrideCursor;
			Mouse.OverrideCursor = Cursors.Wait;
			GALVENO.UI.Common.ObjectViewModelControlBase.UpdateModel(this.DataContext, this.Model);
			(Model as MatPrestressSteelECEN).UpdateRelaxationTable(this.DataContext as MatPrestressSteelECEN);
			Mouse.OverrideCursor = oldCursor;
			return base.Commit();
		}

		protected override void OnModelChanged(object oldValue, object newValue)
		{
			// A null or unchanged model keeps the current clone, so pending edits are not thrown
			// away.
			if (null == newValue)
				return;

			if (oldValue == newValue)
				return; 

			var clone = (newValue as ICloneable).Clone();
			this.DataContext = clone;
		}

		#endregion ObjectViewModelControlBase Members
	}
}
