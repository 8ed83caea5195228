/*
 * Code-behind for the column data panel, which offers ways to enter effective length and shows
 * only the grid rows for the chosen way. The constructor attaches ItemChange to the length combo.
 * On Loaded the panel reads the fire-resistance flag from the first project data and fills the
 * floor-type and length combos, but only while their ItemsSource is still null, so a second Loaded
 * keeps the existing lists. The length options depend on RcsModeler and on the IColumnData
 * DataContext, so both must be set before Loaded. A selection change hides rows by zeroing their
 * height and collapsing the controls placed in them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using GALVENO.UI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ReinfSectData;
using GALVENO.MainApplicationProject;
using GALVENO.ReinforcedSection;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.CrossSection.Components;
using GALVENO.UI.Services.ReinforcedSection;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinfSectAttribCross;
using GALVENO.Services.Concrete.ReinfSectMprl;
using GALVENO.Services.Concrete.ServicePoint;



namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	/// <summary>
	/// Interaction logic for ColumnDataControl.xaml
	/// </summary>
	public partial class ColumnDataControl : ObjectPresentationControl
	{
        public ColumnDataControl()
        {
            this.InitializeComponent();
            this.comboInputLength.SelectionChanged += new SelectionChangedEventHandler(this.ItemChange);          
        }

        public IRcsModeler RcsModeler { get; set; }

        /// <summary>
        /// Stays false until Loaded reads it from the project data, so the fire row (row7) is never
        /// shown before then.
        /// </summary>
        private bool FireResistance { get; set; }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            IProjectData firstProjectData = ContainerStorage.GetContainer<IProjectData>().FirstOrDefault(c => c != null);
            if (firstProjectData != null)
            {
                this.FireResistance = firstProjectData.FireResistanceCheck;
                if (!this.FireResistance)
                {
                    // With fire checks off, row7 is collapsed here. ItemChange never reopens it in
                    // that case, so it stays hidden for every choice.
                    this.RowVisibility(row7, false);
                }
            }

            if (comboFloorType.ItemsSource == null)
            {
                comboFloorType.ItemsSource = new List<ValueDescriptionPair>()
            {
                new ValueDescriptionPair(FrFloorType.Other, Properties.Resources.Other),
                new ValueDescriptionPair(FrFloorType.TopFloor,Properties.Resources.TopFloor)
            };
            }

            if (comboInputLength.ItemsSource == null)
            {
                var values = new List<ValueDescriptionPair>()
                {
                    new ValueDescriptionPair(InputValue.UserInput, Properties.Resources.UserInput),
                };

                IColumnData colData = this.DataContext as IColumnData;
                if (colData != null)
                {
                    // When a modeler lacks GetLengthRawInfo, FromBIM is offered only if the length
                    // is not from a flexible support, or if FromBIM is already the stored value,
                    // so the current selection still has a matching item. FromISA needs both FEM
                    // lengths to be real numbers. For example, FEML0Y = 3.2 and FEML0Z = NaN
                    // leaves FromISA out.
                    if (RcsModeler != null && !RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.GetLengthRawInfo))
                    {
                        if (!colData.FEMLenghtFromFlexibleSupport || colData.EffectiveLength == InputValue.FromBIM)
                        {
                            values.Add(new ValueDescriptionPair(InputValue.FromBIM, Properties.Resources.CalculatedFromSupport));
                        }
                        if (!(double.IsNaN(colData.FEML0Y) || double.IsNaN(colData.FEML0Z)))
                        {
                            values.Add(new ValueDescriptionPair(InputValue.FromISA, Properties.Resources.CalculatedFromFEM));
                        }

                    }
                    else
                    {
                        values.Add(new ValueDescriptionPair(InputValue.FromBIM, Properties.Resources.CalculatedFromSupport));
                        if (!(double.IsNaN(colData.FEML0Y) || double.IsNaN(colData.FEML0Z)))
                        {
                            values.Add(new ValueDescriptionPair(InputValue.FromISA, Properties.Resources.CalculatedFromFEM));
                        }
                    }
                    // Prop4 is disabled only when the modeler reports GetWallMeshing, and enabled
                    // otherwise, including with a null modeler. It is left untouched when the
                    // DataContext is not IColumnData.
                    if (RcsModeler != null && RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.GetWallMeshing))
                    {
                        Prop4.IsEnabled = false;
                    }
                    else
                    {
                        Prop4.IsEnabled = true;
                    }
                }
                else
                {
                    // Without column data there are no FEM lengths to test, so only user input and
                    // FromBIM are offered.
                    values.Add(new ValueDescriptionPair(InputValue.FromBIM, Properties.Resources.CalculatedFromSupport));
                }

                comboInputLength.ItemsSource = values;
            }
        }

        private void ItemChange(object sender, SelectionChangedEventArgs e)
        {
            // AddedItems is empty when the selection is cleared, and nothing changes in that case.
            if (sender is ComboBox && e.AddedItems.Count > 0)
            {
                // These integers are Grid.Row indices matched against MainGrid's children. They
                // must match the row2 to row7 definitions so that row heights and control
                // visibility agree.
                IList<int> visibilitiRows = new List<int>();
                IList<int> hideRows = new List<int>();
                var si = e.AddedItems[0] as ValueDescriptionPair;

                if (si.Key.Equals(InputValue.UserInput))
                {
                    this.RowVisibility(row2, true);
                    this.RowVisibility(row3, true);
                    this.RowVisibility(row4, false);
                    this.RowVisibility(row5, false);
                    this.RowVisibility(row6, false);
                    this.RowVisibility(row7, false);

                    visibilitiRows.Add(2);
                    visibilitiRows.Add(3);
                    hideRows.Add(4);
                    hideRows.Add(5);
                    hideRows.Add(6);
                    hideRows.Add(7);
                }
                else if (si.Key.Equals(InputValue.FromISA))
                {
                    this.RowVisibility(row2, false);
                    this.RowVisibility(row3, false);
                    this.RowVisibility(row4, false);
                    this.RowVisibility(row5, true);
                    this.RowVisibility(row6, true);
                    this.RowVisibility(row7, false);

                    hideRows.Add(2);
                    hideRows.Add(3);
                    hideRows.Add(4);
                    visibilitiRows.Add(5);
                    visibilitiRows.Add(6);
                    hideRows.Add(7);
                }
                else
                {
                    this.RowVisibility(row2, false);
                    this.RowVisibility(row3, false);
                    this.RowVisibility(row4, true);
                    this.RowVisibility(row5, false);
                    this.RowVisibility(row6, false);

                    if (FireResistance)
                    {
                        this.RowVisibility(row7, true);
                    }

                    hideRows.Add(2);
                    hideRows.Add(3);
                    visibilitiRows.Add(4);
                    hideRows.Add(5);
                    hideRows.Add(6);
                    if (FireResistance)
                    {
                        visibilitiRows.Add(7);
                    }
                }

                // Showing before hiding is harmless because the two lists never share an index.
                this.VisibilityControlOnRows(visibilitiRows, true);
                this.VisibilityControlOnRows(hideRows, false);
            }
        }

        /// <summary>
        /// Visible rows size to their content through "Auto". Hidden rows get a zero height so they
        /// take no space.
        /// </summary>
        private void RowVisibility(RowDefinition row, bool visible)
        {
            if (visible)
            {
                var convertter = new GridLengthConverter();
                row.Height = (GridLength)convertter.ConvertFromString("Auto");
            }
            else
            {
                row.Height = new GridLength(0);
            }
        }

        /// <summary>
        /// Only direct children of MainGrid are scanned. Hidden controls also lose IsTabStop, so
        /// keyboard focus cannot reach a collapsed field.
        /// </summary>
        private void VisibilityControlOnRows(IList<int> rows, bool visibility)
        {
            foreach (UIElement ch in MainGrid.Children)
            {
                var row = Grid.GetRow(ch);
                if (rows.Contains(row))
                {
                    ch.Visibility = visibility ? Visibility.Visible : Visibility.Collapsed;
                    if (ch is Control)
                    {
                        (ch as Control).IsTabStop = visibility;
                    }
                }
            }
        }
    }
}
