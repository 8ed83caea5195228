/*
 * Shows a design member's construction stages in a data grid sorted by ascending stage time. The
 * grid is re-read whenever the current data context raises PropertyChanged. Rows whose stage is of
 * the Initial type are disabled and greyed out as they load. When an item selector text box
 * finishes editing, the stage in that row is told its "Combinations" property changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GALVENO.UI.Common;
using SyneLin.StructModel.Libraries.ConstructionStage;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Interaction logic for BeamConstrStagesPresenter.xaml
	/// </summary>
  public partial class BeamConstrStagesPresenter : GALVENO.UI.Common.ObjectPresentationControl
	{
		public BeamConstrStagesPresenter()
		{
			this.InitializeComponent();
            // Insert code required on object creation below this point.
            grid.Items.SortDescriptions.Add(new SortDescription("Value.Stage.Time", ListSortDirection.Ascending));
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(BeamConstrStagesPresenter_DataContextChanged);
        }

        void BeamConstrStagesPresenter_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the old context stops it from refreshing this grid and from holding a
            // reference to this control through its event.
            if (e.OldValue is INotifyPropertyChanged)
            {
                (e.OldValue as INotifyPropertyChanged).PropertyChanged -= new PropertyChangedEventHandler(BeamConstrStagesPresenter_PropertyChanged);
            }
            if (e.NewValue is INotifyPropertyChanged)
            {
                (e.NewValue as INotifyPropertyChanged).PropertyChanged += new PropertyChangedEventHandler(BeamConstrStagesPresenter_PropertyChanged);
            }
        }

        void BeamConstrStagesPresenter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
          // Reacts to any property name, forcing the ItemsSource binding to read its source again
          // so the rows and the sort are rebuilt.
          grid.GetBindingExpression(ItemsControl.ItemsSourceProperty).UpdateTarget();
        }

        private void Grid_LoadingRow(object sender, DataGridRowEventArgs e)
        {
          if (e.Row.Item is DesignMemberConstrStagesViewModel.KeyValuePair)
          {
            GALVENO.Services.Prestress.IDesignMemberConstructionStage constructionStage = (e.Row.Item as DesignMemberConstrStagesViewModel.KeyValuePair).Value;
            // Each link is checked for null so rows without a stage keep their default look and
            // stay editable.
            if (constructionStage != null && constructionStage.Stage != null && constructionStage.Stage.Type == StageType.Initial)
            {
              e.Row.IsEnabled = false;
              e.Row.Background = Brushes.LightGray;
            }
          }
        }

        private void ItemSelectorTextBox_EditEnded(object sender, EventArgs e)
        {
          NotifyDataChanged(sender as FrameworkElement);
        }

        private void NotifyDataChanged(FrameworkElement element)
        {
          DesignMemberConstrStagesViewModel.KeyValuePair keyValuePair = element.DataContext as DesignMemberConstrStagesViewModel.KeyValuePair;
          // Elements whose DataContext is not a KeyValuePair row are ignored.
          if (keyValuePair != null)
          {
            (keyValuePair.Value.Stage as CI.DataModel.IPropertyDataChanged).NotifyPropertyChanged("Combinations");
          }
        }
    }
}
