/*
 * Hosts a 2D scene view for a ReinforcementCopyVM. When the model changes, that view model becomes
 * the DataContext. On load, its scene is drawn into the 2D control and ZoomAll(3) is applied.
 * Commit forwards to the view model. If the control loads before a ReinforcementCopyVM is set,
 * nothing is drawn.
 */
using CI.ControlLibraryWpf;
using GALVENO.UI.Common;
using System.Windows;

namespace GALVENO.ConcServicePresentation.Presenters.AddData
{
    /// <summary>
    /// Interaction logic for ReinforcementCopyControl.xaml
    /// </summary>
    public partial class ReinforcementCopyControl : ObjectViewModelControlBase
    {
        public ReinforcementCopyControl()
        {
            InitializeComponent();
            // The scene is switched to 2D coordinate shapes once, right after the XAML is built,
            // before any scene is loaded into it.
            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape._2D;
        }

        private void ReinfSection_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null && DataContext is ReinforcementCopyVM)
            {
                // Passing true to RewriteScene replaces the control's contents with the view
                // model's Scene.
                sceneControl2D.PresenterScene.RewriteScene((DataContext as ReinforcementCopyVM).Scene, true);
                sceneControl2D.PresenterScene.ZoomAll(3);
            }
        }

        public override bool Commit()
        {
            ReinforcementCopyVM reinforcementCopyVM = DataContext as ReinforcementCopyVM;
            if (reinforcementCopyVM == null)
            {
                // A missing DataContext, or one of another type, makes Commit report false without
                // doing anything.
                return false;
            }
            return reinforcementCopyVM.Commit();
        }

        protected override void OnModelChanged(object oldValue, object newValue)
        {
            // A null model leaves the previous DataContext in place rather than clearing it.
            if (newValue == null)
            {
                return;
            }
            if (oldValue == newValue)
            {
                return;
            }
            // A non-null model of another type ends up setting DataContext to null through the as
            // cast.
            ReinforcementCopyVM value = newValue as ReinforcementCopyVM;
            DataContext = value;
        }
    }
}
