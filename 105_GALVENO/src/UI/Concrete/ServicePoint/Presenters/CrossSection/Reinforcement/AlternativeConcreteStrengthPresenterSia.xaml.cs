/*
 * Shows the editor for an alternative concrete strength view model and picks its layout by member
 * type. When the model changes, OnModelChanged keeps the new value only if it is an
 * AlternativeConcreteStrengthViewModel and makes it the DataContext. Commit later passes the view
 * model's buffered edits to the data. AlternativeConcreteStrengthTemplateSelector returns
 * ColumnTemplate for column members and BeamTemplate for every other member type or item.
 */
using GALVENO.CrossSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Mvp.Application;
using GALVENO.UI.ServicesPresentation.Presenters.Common.Metro;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Resources;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement
{
	/// <summary>
	/// Interaction logic for AlternativeConcreteStrengthPresenterSia.xaml
	/// </summary>
	public partial class AlternativeConcreteStrengthPresenterSia : ObjectViewModelControlBase, IComponentConnector
	{

        private AlternativeConcreteStrengthViewModel viewModel;


		public AlternativeConcreteStrengthPresenterSia()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Always reports success. If no view model has arrived yet, there is nothing to write
		/// back, and the call still returns true.
		/// </summary>
		public override bool Commit()
		{
			if (viewModel != null)
			{
				// commit temporary changes made to data
				viewModel.Commit();
			}
			return true;
		}

        /// <summary>
        /// A new model of any other type is ignored, so the previous view model and DataContext
        /// stay in place rather than being cleared.
        /// </summary>
        protected override void OnModelChanged(object oldValue, object newValue)
        {
            if (newValue is AlternativeConcreteStrengthViewModel)
            {
                viewModel = newValue as AlternativeConcreteStrengthViewModel;
                this.DataContext = viewModel;
            }
        }
	}

    internal class AlternativeConcreteStrengthTemplateSelector : DataTemplateSelector
    {

        public DataTemplate BeamTemplate { get; set; }

        public DataTemplate ColumnTemplate { get; set; }

        /// <summary>
        /// A null item, or an item of another type, falls back to BeamTemplate just like a
        /// non-column member.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            AlternativeConcreteStrengthViewModel viewModel = item as AlternativeConcreteStrengthViewModel;
            if (viewModel != null)
            {
                if (viewModel.Type == MemberType.column)
                {
                    // column
                    return ColumnTemplate;
                }
                else
                {
                    return BeamTemplate;
                }
            }
            return BeamTemplate;
        }
    }
}
