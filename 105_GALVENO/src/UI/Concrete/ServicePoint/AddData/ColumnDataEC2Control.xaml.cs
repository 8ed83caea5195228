/*
 * Code-behind for a WPF editor of EC2 column data that shows or hides rows of MainGrid as combo
 * boxes and check boxes change, and redraws a 2D sketch of the column. Each handler works out a
 * visibility flag from the selected item or from the IColumnDataEc2 DataContext, then sets rows
 * inside a MainGrid.BeginEdit/EndEdit pair. The rows form nested groups: imperfection input, then
 * effect-considered and bracing data, then second-order rows, then the c0 or c rows. On Loaded the
 * control reads the project containers to set code1992_2 and to choose between the method combo
 * and its text form, then applies the starting visibility and draws the scene. ModelItemChanged
 * events from IColumnDataEc2 bindings redraw the scene.
 */
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls.IdeaGrid;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.Services.Setup;
using System;
using System.Collections.Generic;
using GALVENO.Concrete.SingleCheckProject;
using PrideZa.Translation;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using CI.ProjectData;
using GALVENO.UI.NodeCheck.EC3.AddData;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.Services.Standard;
using GALVENO.UI.NodeCheck.EC3;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>Display control to show data for EC2 for single RCS columns.</summary>
    public partial class ColumnDataEc2Control : ObjectPresentationControl
    {
        /// <summary>Modeler allows to change single check num. of functionality and other parameters.</summary>
        public IRcsModeler RcsModeler { get; set; }
        /// <summary>
        /// Set only in the Loaded handler, from the EC2 concrete project data; while true, the
        /// effect-considered row and the bracing rows stay hidden in every VisibilityImperfection
        /// call.
        /// </summary>
        private bool code1992_2;
        /// <summary>
        /// One scene instance is reused: RefreshScene clears it, refills it and hands it to
        /// SceneControl2D each time.
        /// </summary>
        private Scene2D scene = new Scene2D();

        /// <summary>Constructor</summary>
        public ColumnDataEc2Control()
        {
            InitializeComponent();
            this.code1992_2 = false;
            SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoCoordShape;
            // Registered with AddHandler on the routed event, so ModelItemChanged events raised by
            // child elements of the control reach OnModelItemChanged.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }
        /// <summary>
/// Event handler for EffectComboBox_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void EffectComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty AddedItems list, as when the selection is cleared, leaves every row as it
            // is.
            if (e.AddedItems.Count > 0)
            {
                // Rows are shown only for InputValue.Calculated; any other key, such as Imported,
                // hides them.
                bool visible = (InputValue)((ValueDescriptionPair)e.AddedItems[0]).Key == InputValue.Calculated;
                // BeginEdit and EndEdit wrap the whole batch of row changes, so all the row
                // changes are applied as one edit.
                this.MainGrid.BeginEdit();
                this.EffectInputVisibility(visible);
                this.MainGrid.EndEdit();
            }
        }

        private void EffectInputVisibility(bool visible)
        {
            // Runs from the last row down to index 1, so row 0 is never changed; with 20 rows,
            // indexes 19 to 1 all get the same value.
            for (int i = this.MainGrid.RowDefinitions.Count - 1; i > 0; i--)
            {
                this.MainGrid.RowDefinitions[i].IsVisible = visible;
            }

            // The loop has just shown every row, so the nested groups have to be hidden again here
            // according to the current data.
            if (visible)
            {
                IColumnDataEc2 columnDataEc2 = this.DataContext as IColumnDataEc2;

                // Example: code1992_2 false, ULS imperfections on, SLS off and EffectConsidered
                // TwoOrderAnalisys shows the effect-considered row and the three bracing rows;
                // with code1992_2 true both are hidden whatever the flags are.
                VisibilityImperfection(!code1992_2 && (columnDataEc2.GeometricImperfectionsSLS || columnDataEc2.GeometricImperfectionsULS), columnDataEc2.EffectConsidered == EffectConsideredType.TwoOrderAnalisys);

                Visibility2ndOrderEffect(columnDataEc2.Calculation2ndOrderEffect);
                // The c-factor split is applied only when second-order effects are on, because
                // Visibility2ndOrderEffect(false) has already hidden all eight c rows.
                if (columnDataEc2.Calculation2ndOrderEffect)
                    VisibilitycFactors(columnDataEc2.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.UserdefinedcFactors);
            }
        }

        /// <summary>
/// Event handler for ComboMethod_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                bool visible = (SecondOrderEffectMethodEc2)((ValueDescriptionPair)e.AddedItems[0])?.Key == SecondOrderEffectMethodEc2.UserdefinedcFactors;
                this.MainGrid.BeginEdit();
                VisibilitycFactors(visible);
                this.MainGrid.EndEdit();
            }
        }

        /// <summary>
        /// The c0 rows and the c rows exclude each other: true shows the four c0y/c0z rows and
        /// hides the four cy/cz rows, false does the reverse. Call it after
        /// Visibility2ndOrderEffect(true), which shows all eight.
        /// </summary>
        private void VisibilitycFactors(bool visible)
        {
            this.rowC0y.IsVisible = visible;
            this.rowC0yValue.IsVisible = visible;
            this.rowC0z.IsVisible = visible;
            this.rowC0zValue.IsVisible = visible;
            this.rowCy.IsVisible = !visible;
            this.rowCyValue.IsVisible = !visible;
            this.rowCz.IsVisible = !visible;
            this.rowCzValue.IsVisible = !visible;
        }

        /// <summary>
/// Event handler for ComboEffectConsidered_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboEffectConsidered_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                // Bracing rows are shown only for TwoOrderAnalisys; this handler looks at the
                // selected item alone and not at the imperfection check boxes.
                bool visible = (EffectConsideredType)((ValueDescriptionPair)e.AddedItems[0])?.Key == EffectConsideredType.TwoOrderAnalisys;
                this.MainGrid.BeginEdit();
                VisibilityBracingStructureData(visible);
                this.MainGrid.EndEdit();
            }
        }

        private void VisibilityBracingStructureData(bool visible)
        {
            this.rowTotalL.IsVisible = visible;
            this.rowMy.IsVisible = visible;
            this.rowMz.IsVisible = visible;
        }

        /// <summary>
/// Event handler for ComboC0y_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboC0y_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The c0 combos share EnableTextc0 and the c combos share EnableTextc; the two differ
            // only in the enum whose UserDefined value unlocks the text.
            this.EnableTextc0(this.textC0y, e);
        }

        /// <summary>
/// Event handler for ComboC0z_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboC0z_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableTextc0(this.textC0z, e);
        }

        /// <summary>
/// Event handler for ComboCy_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboCy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableTextc(this.textCy, e);
        }

        /// <summary>
/// Event handler for ComboCz_SelectionChanged
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ComboCz_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.EnableTextc(this.textCz, e);
        }

        private void EnableTextc0(EditableTextBlockControl textBlock, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ValueDescriptionPair selectedValue = e.AddedItems[0] as ValueDescriptionPair;
                // Equals on the boxed key matches only the same enum type and value, so the text
                // is editable only for ValueTypec0.UserDefined.
                textBlock.IsEnabled = selectedValue.Key.Equals(ValueTypec0.UserDefined);

                //update binding
                this.RefreshControl(textBlock);
            }
        }

        private void EnableTextc(EditableTextBlockControl textBlock, SelectionChangedEventArgs e)
        {
            if (e.AddedItems.Count > 0)
            {
                ValueDescriptionPair selectedValue = e.AddedItems[0] as ValueDescriptionPair;
                textBlock.IsEnabled = selectedValue.Key.Equals(ValueTypec.UserDefined);

                //update binding
                this.RefreshControl(textBlock);
            }
        }

        private void RefreshControl(EditableTextBlockControl element)
        {
            var bindingExpression = element.GetBindingExpression(EditableTextBlockControl.TextProperty);
            // The null-conditional call does nothing when the Text property has no binding.
            bindingExpression?.UpdateTarget();
        }

        /// <summary>
/// Event handler for CheckBoxAnalysis2nd_Checked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckBoxAnalysis2nd_Checked(object sender, RoutedEventArgs e)
        {
            IColumnDataEc2 memberDataEC2 = this.DataContext as IColumnDataEc2;
            // A DataContext that is not an IColumnDataEc2 leaves the rows as they are.
            if (memberDataEC2 != null)
            {
                this.MainGrid.BeginEdit();
                Visibility2ndOrderEffect(true);
                // Order matters: all second-order rows are shown first, then half of the c rows
                // are hidden according to the current method.
                VisibilitycFactors(memberDataEC2.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.UserdefinedcFactors);
                this.MainGrid.EndEdit();
            }
        }

        /// <summary>
/// Event handler for CheckBoxAnalysis2nd_Unchecked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckBoxAnalysis2nd_Unchecked(object sender, RoutedEventArgs e)
        {
            this.MainGrid.BeginEdit();
            // Hides all second-order rows, method row and c rows included, whatever the method is.
            Visibility2ndOrderEffect(false);
            this.MainGrid.EndEdit();
        }

        /// <summary>
/// Handles the behaviour of Analysis EC2 related Input parameters
/// </summary>
/// <param name="visible"> boolean value used to determine the application of settings </param>
        private void Visibility2ndOrderEffect(bool visible)
        {
            this.rowBracedY.IsVisible = visible;
            this.rowBracedZ.IsVisible = visible;
            this.rowMethod.IsVisible = visible;
            this.rowC0y.IsVisible = visible;
            this.rowC0yValue.IsVisible = visible;
            this.rowC0z.IsVisible = visible;
            this.rowC0zValue.IsVisible = visible;
            this.rowCy.IsVisible = visible;
            this.rowCyValue.IsVisible = visible;
            this.rowCz.IsVisible = visible;
            this.rowCzValue.IsVisible = visible;
        }

        /// <summary>
/// Event handler for CheckboxImperfectionULS_Checked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckboxImperfectionULS_Checked(object sender, RoutedEventArgs e)
        {
            // With no DataContext the rows are left as they are.
            if (this.DataContext == null)
            {
                return;
            }
            this.MainGrid.BeginEdit();
            // The box has just been checked, so at least one imperfection type is on and only
            // code1992_2 decides whether the group shows.
            VisibilityImperfection(!code1992_2, (this.DataContext as IColumnDataEc2).EffectConsidered == EffectConsideredType.TwoOrderAnalisys);
            this.MainGrid.EndEdit();
        }

        /// <summary>
/// Event handler for CheckboxImperfectionULS_Unchecked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckboxImperfectionULS_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }
            this.MainGrid.BeginEdit();
            // The box has just been cleared, so the SLS flag decides; example: ULS cleared, SLS
            // still on and code1992_2 false keeps the rows visible.
            VisibilityImperfection(!code1992_2 && (this.DataContext as IColumnDataEc2).GeometricImperfectionsSLS, (this.DataContext as IColumnDataEc2).EffectConsidered == EffectConsideredType.TwoOrderAnalisys);
            this.MainGrid.EndEdit();
        }

        /// <summary>
/// Event handler for CheckboxImperfectionSLS_Checked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckboxImperfectionSLS_Checked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }
            this.MainGrid.BeginEdit();
            // Same rule as the ULS check box: checking either box shows the group unless
            // code1992_2 is set.
            VisibilityImperfection(!code1992_2, (this.DataContext as IColumnDataEc2).EffectConsidered == EffectConsideredType.TwoOrderAnalisys);
            this.MainGrid.EndEdit();
        }

        /// <summary>
/// Event handler for CheckboxImperfectionSLS_Unchecked
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void CheckboxImperfectionSLS_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext == null)
            {
                return;
            }
            this.MainGrid.BeginEdit();
            // Mirror of the ULS case: with SLS cleared, the ULS flag decides whether the rows
            // stay.
            VisibilityImperfection(!code1992_2 && (this.DataContext as IColumnDataEc2).GeometricImperfectionsULS, (this.DataContext as IColumnDataEc2).EffectConsidered == EffectConsideredType.TwoOrderAnalisys);
            this.MainGrid.EndEdit();
        }
        /// <summary>
/// Handles the behaviour of Imperfection EC2 related Input parameters
/// </summary>
/// <param name="visibility">ULS or SLS sections consideration</param>
/// <param name="visibilityBracedStructure">consideration</param>
        private void VisibilityImperfection(bool visibility, bool visibilityBracedStructure)
        {
            // The effect-considered row follows the first flag alone, while the bracing rows need
            // both flags to be true.
            this.rowEffectConsidered.IsVisible = visibility;
            VisibilityBracingStructureData(visibility && visibilityBracedStructure);
        }

        /// <summary>
/// Event handler for ObjectPresentationControl_Loaded
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Without DataContext or ContainerStorage the handler returns before any visibility
            // setup or drawing.
            if (this.DataContext == null || this.ContainerStorage == null)
            {
                return;
            }
            if (this.RcsModeler == null)
                this.RcsModeler = new RcsModeler() { Functionality = new List<RcsFuncion>() { RcsFuncion.Generic } };

            // The nested column data control gets the same modeler instance.
            this.columnDataControl.RcsModeler = this.RcsModeler;

            // interpret Code ?
            IProjectDataConcreteEc2 projectData = this.ContainerStorage.GetContainer<IProjectDataConcrete>().FirstOrDefault(c => c is IProjectDataConcreteEc2) as IProjectDataConcreteEc2;
            if (projectData != null)
                this.code1992_2 = projectData.CodeEN1992_2;

            IProjectData projectData1 = this.ContainerStorage.GetContainer<IProjectData>().FirstOrDefault(c => c != null);
            if (projectData1 != null)
            {
                // For annex code EN10025_2007 the method is shown as text and the combo is
                // collapsed; any other annex, or code data that is not IProjectDataEc, shows the
                // combo.
                if (projectData1.CodeDependentData is IProjectDataEc ec && ec.AnnexCode == NationalAnnexCode.EN10025_2007)
                {
                    comboMethodText.Visibility = Visibility.Visible;
                    comboMethod.Visibility = Visibility.Collapsed;
                }
                else
                {
                    comboMethodText.Visibility = Visibility.Collapsed;
                    comboMethod.Visibility = Visibility.Visible;
                }
            }

            IColumnDataEc2 columnData = this.DataContext as IColumnDataEc2;
            this.MainGrid.BeginEdit();
            // The starting visibility follows the stored ImperfectionsInput, by the same rule as
            // EffectComboBox_SelectionChanged.
            this.EffectInputVisibility(columnData.ImperfectionsInput == InputValue.Calculated);
            this.MainGrid.EndEdit();

            // The imported display is used only when the modeler lacks Ec3NCheck, has one of the
            // two import functionalities, and the input is Imported. Then the tooltip is set and
            // the editable value is swapped for the imported one.
            if (!this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Ec3NCheck))
                if ((this.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.NativeIdeaImport ||
                             c == RcsFuncion.ImportNative)) &&
                    columnData != null && columnData.ImperfectionsInput == InputValue.Imported)
                {
                    this.columnsEffectInputTT.ToolTip = PrideZa.Translation.Resources.AddDataDictionary_ImportedTT;
                    this.effectInputValue.Visibility = Visibility.Collapsed;
                    this.effectInputValueImport.Visibility = Visibility.Visible;
                }

            // Draws the scene after the visibility setup.
            this.RefreshScene();
        }
        /// <summary>
        /// Handling of modelled item-related changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // Only changes whose binding source is an IColumnDataEc2 trigger a redraw; other bound
            // objects are ignored.
            if (e.BindingExpression.DataItem is IColumnDataEc2)
                this.RefreshScene();
        }

        private void RefreshScene()
        {
            IColumnDataEc2 columnData = this.DataContext as IColumnDataEc2;
            if (columnData != null)
            {
                this.scene.ClearItems();
                // The column is presented with no reinforced section, so this sketch shows only
                // the column data.
                ColumnDataPresenter.Present(null, columnData, 1, this.scene);

                this.SceneControl2D.PresenterScene.RewriteScene(this.scene, true);
                // Fits the view to the newly drawn items.
                this.SceneControl2D.PresenterScene.ZoomAll(3);
            }
        }
    }
}
