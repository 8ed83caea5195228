/*
 * Code-behind for the layer editor grid, which adapts its columns to the one layer row it shows.
 * On Loaded, UserControl_Loaded reads the CssAllReinfLayersVMCollection from DataContext. It sets
 * the heading text and collapses the columns that do not apply to the selected row's view model
 * class. It then uses ShowTypeInpPoint, ShowTypeInpPointEnd and ShowEdgeCovers, which inspect the
 * position type of the selected bar group, to decide which position and cover columns appear or
 * become read-only. Two flags gather hide requests from both stages and are applied last, so they
 * override the earlier visibility choices. The mouse and edit handlers make a single click focus
 * and select a cell, and they block editing of the installation time on single duct rows.
 */
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation
{
	/// <summary>
	/// Interaction logic for CssAllReinfLayersVMPresenter.xaml
	/// </summary>
    public partial class CssAllReinfLayersVMPresenter : UserControl
	{
		public CssAllReinfLayersVMPresenter()
		{
			this.InitializeComponent();
		}

        /// <summary>
        /// Aktivuje podle potřeby sloupce
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Requires DataContext to already be a CssAllReinfLayersVMCollection with a non-null
            // SelectedItem, because the checks below and the three Show methods use both directly.
            CssAllReinfLayersVMCollection dataCollection = (this.DataContext as CssAllReinfLayersVMCollection);

            // hideTypeInputPointCss covers the start position columns and CentreX/CentreY, and
            // hideTypeInputPointSorte covers the end position columns and CentreXEnd/CentreYEnd.
            // Both flags are applied only after every test below.
            bool hideTypeInputPointCss = false;
            bool hideTypeInputPointSorte = false;

            // The first matching class wins. The combined single tendon-and-duct row keeps the
            // duct diameter column that the tendon-only row collapses.
            if (dataCollection.SelectedItem is CssSingleTendonAndDuctLayersVMData)
            {
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SingleTendonAndDuctLayers;
                numBar.Visibility = Visibility.Collapsed;
                barDistance.Visibility = Visibility.Collapsed;
                detailLayer.Visibility = Visibility.Collapsed;
                hideTypeInputPointSorte = true;
            }
            else if (dataCollection.SelectedItem is CssSingleTendonLayerVMData)
            {
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SingleTendonLayer;
                numBar.Visibility = Visibility.Collapsed;
                barDistance.Visibility = Visibility.Collapsed;
                diameterDuct.Visibility = Visibility.Collapsed;
                detailLayer.Visibility = Visibility.Collapsed;

                hideTypeInputPointSorte = true;
            }
            else if (dataCollection.SelectedItem is CssSingleTendonDuctLayerVMData)
            {
                // A duct-only row also loses the installation time and tendon material columns,
                // and so does the uniform duct row below.
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.SingleTendonDuctLayer;
                numBar.Visibility = Visibility.Collapsed;
                barDistance.Visibility = Visibility.Collapsed;
                TimeInst.Visibility = Visibility.Collapsed;
                materialTendon.Visibility = Visibility.Collapsed;
                diameterDuct.Visibility = Visibility.Collapsed;
                detailLayer.Visibility = Visibility.Collapsed;
                hideTypeInputPointSorte = true;
            }
            else if (dataCollection.SelectedItem is CssUniformTendonAndDuctLayersVMData)
            {
                // Uniform rows keep the bar count and detail columns and set neither hide flag, so
                // their position columns depend only on the tests that follow. If no class
                // matches, the heading and all columns stay as defined in XAML.
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.UniformTendonAndDuctLayers;
                barDistance.Visibility = Visibility.Collapsed;
            }
            else if (dataCollection.SelectedItem is CssUniformTendonLayerVMData)
            {
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.UniformTendonLayer;
                barDistance.Visibility = Visibility.Collapsed;
                diameterDuct.Visibility = Visibility.Collapsed;
            }
            else if (dataCollection.SelectedItem is CssUniformTendonDuctLayerVMData)
            {
                this.ReinforcementLayers.Text = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.UniformTendonDuctLayer;
                barDistance.Visibility = Visibility.Collapsed;
                diameterDuct.Visibility = Visibility.Collapsed;
                TimeInst.Visibility = Visibility.Collapsed;
                materialTendon.Visibility = Visibility.Collapsed;
            }

            //Control the visibility of BarTypePosSingle

            // position in css
            if (!ShowTypeInpPoint())
            {
                // The start position type and its input coordinates are hidden unless the position
                // is a BarTypePosSingleFromCssVert, or a uniform line layer whose BegPoint is a
                // ReinfSectPointCssVert.
                TypeInputPos.Visibility = Visibility.Collapsed;
                InputPosX.Visibility = Visibility.Collapsed;
                InputPosY.Visibility = Visibility.Collapsed;
            }
            else
            {
                // impossible to change reinforced section point coordinates
                CentreX.IsReadOnly = true;
                CentreY.IsReadOnly = true;
            }
            // position in css point in line
            if (!ShowTypeInpPointEnd())
            {
                // Same rule for the end point. ShowTypeInpPointEnd returns true only for uniform
                // groups, so a single group always loses these end columns here.
                TypeInputPosEnd.Visibility = Visibility.Collapsed;
                InputPosXEnd.Visibility = Visibility.Collapsed;
                InputPosYEnd.Visibility = Visibility.Collapsed;
            }
            else
            {
                // impossible to change reinforced section point coordinates
                CentreXEnd.IsReadOnly = true;
                CentreYEnd.IsReadOnly = true;
            }

            if (!ShowEdgeCovers())
            {
                // Without edge covers, the component, edge index and cover columns are hidden.
                // With edge covers, both hide flags are raised, so every start and end position
                // column and centre coordinate disappears, even one made read-only above.
                CssComponentIndex.Visibility = Visibility.Collapsed;
                ComponentEdgeIndex.Visibility = Visibility.Collapsed;
                EdgeCover.Visibility = Visibility.Collapsed;
                LeftCover.Visibility = Visibility.Collapsed;
                RightCover.Visibility = Visibility.Collapsed;
            }
            else
            {
                hideTypeInputPointSorte = true;
                hideTypeInputPointCss = true;
            }
            if (hideTypeInputPointCss)
            {
                // Example: a single tendon row placed by BarTypePosSingleFromCssVert and without
                // edge covers keeps its start columns with read-only CentreX/CentreY. The flag set
                // in the first stage still removes all end columns and end centres.
                TypeInputPos.Visibility = Visibility.Collapsed;
                InputPosX.Visibility = Visibility.Collapsed;
                InputPosY.Visibility = Visibility.Collapsed;
                CentreX.Visibility = Visibility.Collapsed;
                CentreY.Visibility = Visibility.Collapsed;
            }
            if (hideTypeInputPointSorte)
            {
                TypeInputPosEnd.Visibility = Visibility.Collapsed;
                InputPosXEnd.Visibility = Visibility.Collapsed;
                InputPosYEnd.Visibility = Visibility.Collapsed;
                CentreXEnd.Visibility = Visibility.Collapsed;
                CentreYEnd.Visibility = Visibility.Collapsed;
            }
        }



        /// <summary>
        /// Zobrazovat sloupce umožňující zadat polohu bodu v průřezu nebo nezobrazovat
        /// Zobrazovat pouze u tvarů s homigenniho prostoru uživatele. Zakládá se na typu pozice skupiny prutů (či bodu)
        /// </summary>
        /// <returns></returns>
        private bool ShowTypeInpPoint()
        {
            CssAllReinfLayersVMCollection dataCollection = (this.DataContext as CssAllReinfLayersVMCollection);

            // A single position of this type shows the start columns whatever kind of group holds
            // it.
            if (dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition is BarTypePosSingleFromCssVert)
                return true;

            // For uniform groups, a BarTypePosLayerInLine counts only when its BegPoint is a
            // ReinfSectPointCssVert. Every other position type returns false.
            if (dataCollection.SelectedItem.ReinfBarLayer is ReinfBarsGroupUniformBase)
            {
                if (dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine
                    && ((dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).BegPoint is ReinfSectPointCssVert))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Zobrazovat sloupce umožňující zadat polohu bodu v průřezu nebo nezobrazovat
        /// Zobrazovat pouze u tvarů s homigenniho prostoru uživatele. Zakládá se na typu pozice skupiny prutů (či bodu)
        /// </summary>
        /// <returns></returns>
        private bool ShowTypeInpPointEnd()
        {
            CssAllReinfLayersVMCollection dataCollection = (this.DataContext as CssAllReinfLayersVMCollection);


            // True only for a uniform group whose BarTypePosLayerInLine has an EndPoint of type
            // ReinfSectPointCssVert.
            if (dataCollection.SelectedItem.ReinfBarLayer is ReinfBarsGroupUniformBase)
            {
                if (dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition is BarTypePosLayerInLine
                    && ((dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition as BarTypePosLayerInLine).EndPoint is ReinfSectPointCssVert))
                    return true;
            }

            return false;
        }

        private bool ShowEdgeCovers()
        {
            CssAllReinfLayersVMCollection dataCollection = (this.DataContext as CssAllReinfLayersVMCollection);

            // Both type tests must pass on the same position object of a uniform group. A position
            // that is only one of the two kinds returns false.
            if (dataCollection.SelectedItem.ReinfBarLayer is ReinfBarsGroupUniformBase &&
                 (dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnCssEdgeInclCover &&
                 dataCollection.SelectedItem.ReinfBarLayer.TypeInputPosition is BarTypePosLayerOnPureCssEdgeInclCover))
                return true;

            return false;
        }

        //Obsluha označování buňky po kliknutí do ní
        private void DataGridCell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Read-only cells and cells already in edit mode are left to the grid. The event is
            // never marked handled, so the grid's own mouse handling still runs afterwards.
            DataGridCell cell = sender as DataGridCell;
            if (cell != null && !cell.IsEditing && !cell.IsReadOnly)
            {
                if (!cell.IsFocused)
                {
                    cell.Focus();
                }

                // The default Checkbox implementation
                // When the underlying check-box of DataGridCheckbox is clicked directly, prevent setting it to focus and selection
                // because there is no need to select, only thing should happen is interactive click (incl. MouseDown) by user and an automatic toggle
                if ((cell.Column is DataGridTemplateColumn) || (cell.Column is DataGridCheckBoxColumn))
                {
                    return;
                }

                // Selection follows the grid's SelectionUnit. With FullRow, the containing row is
                // selected. With any other unit, the cell itself is selected.
                DataGrid dataGrid = DataGridHelper.FindVisualParent<DataGrid>(cell);
                if (dataGrid != null)
                {
                    if (dataGrid.SelectionUnit != DataGridSelectionUnit.FullRow)
                    {
                        if (!cell.IsSelected)
                            cell.IsSelected = true;
                    }
                    else
                    {
                        DataGridRow row = DataGridHelper.FindVisualParent<DataGridRow>(cell);
                        if (row != null && !row.IsSelected)
                        {
                            row.IsSelected = true;
                        }
                    }
                }
            }
        }


        
        private void ClipboardDataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
        {
            if (e.Row.Item != null)
            {
                // Items that are not CssReinfLayerVMDataBase pass through unchanged, with editing
                // allowed and the input event untouched.
                var obj = e.Row.Item as CssReinfLayerVMDataBase;
                if (obj != null)
                {
                    // The column is found by its SortMemberPath string "TimeInstallation", so this
                    // block works only while that column keeps that sort path.
                    if (obj is CssSingleTendonDuctLayerVMData && e.Column.SortMemberPath == "TimeInstallation")
                    {
                        e.Cancel = true;
                    }

                    // Marks the input event that triggered editing as handled for every layer row,
                    // cancelled or not, which stops its routing here.
                    e.EditingEventArgs.Handled = true;
                }
            }
        }
	}
}
