using CI.ControlLibraryWpf;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for ColumnDataSIAAdvancedControl.xaml
    /// </summary>
	public partial class ColumnDataSIAAdvancedControl : GALVENO.UI.Common.ObjectPresentationControl
    {
        /// <summary>
        /// One scene is kept and cleared on each refresh rather than rebuilt.
        /// </summary>
        CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();

		public ColumnDataSIAAdvancedControl()
            : base()
        {
            this.InitializeComponent();
            // Constant passed to the scene presenter's CoordShapeFlag when the control is created.
            this.SceneControl2D.PresenterScene.CoordShapeFlag =
               CI.ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.LEFT_NO;
            // Edits in any bound child raise ModelItemChanged, which bubbles up here so the
            // drawing follows the input.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }

        /// <summary>
        /// The first drawing and the modeler hand-off wait for Loaded, when the data context is
        /// available.
        /// </summary>
        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshScene();

            var memberVM = this.DataContext as ColumnDataSIAAdvancedVM;
            if (memberVM != null)
            {
                columnDataSIAControl1.RcsModeler = memberVM.RcsModeler;
                // Without SLS functionality the column length cannot be edited, and with several
                // spans neither can the input-length choice.
                if (!memberVM.RcsModeler.GetFunctionality().Any(c => c == GALVENO.Concrete.SingleCheckProject.RcsFuncion.SLS))
                {
                    columnDataSIAControl1.columnDataControl.columnLength.IsEnabled = false;
                    // Assumes ColumnDataList is not null whenever MemberData is set.
                    if (memberVM.MemberData != null && memberVM.MemberData.ColumnDataList.Count > 1)
                        columnDataSIAControl1.columnDataControl.comboInputLength.IsEnabled = false;
                }
            }
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // Only changes to column data redraw the section; other edits are ignored.
            var columnData = e.BindingExpression.DataItem as ColumnDataSIA;
            if (columnData != null)
                RefreshScene();
        }

        /// <summary>
        /// Refreshes the scene.
        /// </summary>
		void RefreshScene()
        {
			var columnDataVM = this.DataContext as ColumnDataSIAAdvancedVM;
			if (columnDataVM != null)
            {
                scene.ClearItems();

				// Reads the span's column data again from the member so the drawing reflects
				// current values.
				var columnData = columnDataVM.MemberData.GetColumnData(columnDataVM.DesignMemberSpanIndex);

				ColumnDataPresenter.Present(columnDataVM.ReinfSection, columnData, 1, scene);
				this.SceneControl2D.PresenterScene.RewriteScene(scene, true);
                // Fits the whole section in view after each redraw, using a zoom argument of 3.
                this.SceneControl2D.PresenterScene.ZoomAll(3);
            }
        }
    }

    /// <summary>
	/// Provides data for <see cref="ColumnDataSIAAdvancedControl"/>.
    /// </summary>
	public class ColumnDataSIAAdvancedVM
    {
		/// <summary>
		/// Captures the column for one span; the member data must be non-null, as it is read here.
		/// ColumnData is null when that span's data is not IColumnDataSIA.
		/// </summary>
		public ColumnDataSIAAdvancedVM(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection, IConcreteMemberDataSIA memberData, int designMemberSpanIndex, GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter setupPresenter, GALVENO.Concrete.SingleCheckProject.IRcsModeler rcsModeler)
        {
				MemberData = memberData;
				ReinfSection = reinfSection;
				SetupPresenter = setupPresenter;
				DesignMemberSpanIndex = designMemberSpanIndex;
				ColumnData = MemberData.GetColumnData(designMemberSpanIndex) as IColumnDataSIA;
                RcsModeler = rcsModeler;
        }

        /// <summary>
        /// Gets the concrete member data.
        /// </summary>
		/// <value>The concrete member data, if set.</value>
        public IConcreteMemberDataSIA MemberData { get; private set; }

        /// <summary>
        /// Gets the member calculation index of the column.
        /// </summary>
		/// <value>The member calculation index of the column, if set.</value>
        public int DesignMemberSpanIndex { get; private set; }
        /// <summary>
        /// Gets the column to present.
        /// </summary>
		/// <value>The column to present, if set.</value>
		public IColumnDataSIA ColumnData { get; private set; }

        /// <summary>
        /// Gets the reinforced section for presenting.
        /// </summary>
		/// <value>The reinforced section for presenting, if set.</value>
        public GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection ReinfSection { get; private set; }
        /// <summary>
        /// Gets the setup of column in the <see cref="ReinfSection"/>.
        /// </summary>
		/// <value>The setup of column in the reinforced section, if set.</value>
        public GALVENO.UI.Services.Concrete.ReinforcedSection.SetupPresenter SetupPresenter { get; private set; }

        public GALVENO.Concrete.SingleCheckProject.IRcsModeler RcsModeler { get; private set; }
    }
}
