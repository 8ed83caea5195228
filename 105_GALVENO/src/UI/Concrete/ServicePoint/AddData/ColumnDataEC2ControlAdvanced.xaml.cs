/*
 * Code-behind for an advanced EC2 column editor that hosts a ColumnDataEc2Control and a 2D sketch,
 * bound to a ColumnDataEc2Advanced DataContext. On Loaded it draws the sketch, gives the inner
 * control the data's RcsModeler, and locks length inputs when the modeler lacks Generic
 * functionality. ModelItemChanged events from ColumnDataEc2 bindings redraw the sketch from the
 * current design span and its reinforced section.
 */
using GALVENO.UI.NodeCheck.EC3;
using GALVENO.UI.NodeCheck.EC3.AddData;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Linq;
using System.Windows;
using CI.SceneDrw2D;
using CI.ControlLibraryWpf;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.Ec2;
namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>Display control to show data for EC2.</summary>
    public partial class ColumnDataEc2ControlAdvanced : ObjectPresentationControl
    {
        private Scene2D scene = new Scene2D();

        /// <summary>Constructor</summary>
        public ColumnDataEc2ControlAdvanced()
        {
            this.InitializeComponent();
            SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.NoCoordShape;

            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }
        /// <summary>
/// Event handler for ObjectPresentationControl_Loaded
/// </summary>
/// <param name="sender">The sender.</param>
/// <param name="e">The e.</param>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.RefreshScene();

            ColumnDataEc2Advanced memberDataEc2 = this.DataContext as ColumnDataEc2Advanced;
            // When the DataContext is not a ColumnDataEc2Advanced, the inner control receives
            // null.
            this.columnDataEc2Control1.RcsModeler = memberDataEc2?.RcsModeler;


            if (memberDataEc2 != null)
            {
                // Without Generic functionality the column length cannot be edited; if there is
                // more than one column data entry, the length input combo is locked too.
                if (!memberDataEc2.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Generic))
                {
                    this.columnDataEc2Control1.columnDataControl.columnLength.IsEnabled = false;

                    if (memberDataEc2.MemberData != null && memberDataEc2.MemberData.ColumnDataList.Count > 1)
                        this.columnDataEc2Control1.columnDataControl.comboInputLength.IsEnabled = false;
                }
            }
        }
        /// <summary>
        /// Handling of modelled item-related changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // This filter checks the ColumnDataEc2 type rather than the interface used by the
            // inner control.
            if (e.BindingExpression.DataItem is ColumnDataEc2)
                this.RefreshScene();
        }

        private void RefreshScene()
        {
            ColumnDataEc2Advanced columnDataEc2Advanced = this.DataContext as ColumnDataEc2Advanced;
            if (columnDataEc2Advanced != null)
            {
                this.scene.ClearItems();
                // Picks the column data for DesignMemberSpanIndex, so the sketch shows the span
                // being designed together with the section.
                IColumnData columnData = ((IConcreteMemberData)columnDataEc2Advanced.MemberData).GetColumnData(columnDataEc2Advanced.DesignMemberSpanIndex);
                ColumnDataPresenter.Present(columnDataEc2Advanced.ReinfSection, columnData, 1, this.scene);

                this.SceneControl2D.PresenterScene.RewriteScene(this.scene, true);
                this.SceneControl2D.PresenterScene.ZoomAll(3);
            }
        }
    }
}
