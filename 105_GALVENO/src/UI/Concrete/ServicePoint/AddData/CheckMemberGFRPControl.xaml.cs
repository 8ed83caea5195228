/*
 * Code-behind for the GFRP check member panel. When the data context is a ConcreteMemberDataVM, it
 * stores that view model's member data and binds the nested GFRP member-data control twice. Its
 * Model gets a view model over the original member data, and its DataContext gets one over the
 * current member data, both using the same RcsModeler. Any other data context leaves MemberData
 * and the child bindings as they were.
 */
using GALVENO.Services.MemberData.Concrete;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Common.Controls.IdeaGrid;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for CheckMemberGFRPControl.xaml
    /// </summary>
    public partial class CheckMemberGFRPControl : ObjectViewModelControlBase
    {
        public CheckMemberGFRPControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Holds the current member data taken from the ConcreteMemberDataVM data context; it keeps
        /// its previous value when the context is of another type.
        /// </summary>
        public IConcreteMemberData MemberData
        {
            get;
            private set;
        }

        private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as CheckMemberGFRPControl).SetChildrenBinding();
        }

        private void SetChildrenBinding()
        {
            if (DataContext is ConcreteMemberDataVM)
            {
                MemberData = (DataContext as ConcreteMemberDataVM).MemberData;
            }

            // An empty path binds the target to the Source object itself, not to one of its
            // properties.
            Binding memberDataBinding = new Binding("");
            IConcreteMemberData originalMemberData = null;
            if (DataContext is ConcreteMemberDataVM)
            {
                originalMemberData = (DataContext as ConcreteMemberDataVM).OriginalMemberData;
            }
            // Without a ConcreteMemberDataVM there is no RcsModeler to build the child view
            // models, so the child keeps its previous bindings.
            if (!(DataContext is ConcreteMemberDataVM))
            {
                return;
            }
            // The child gets two view models: its Model wraps the original member data, and its
            // DataContext wraps the current member data, so both can be shown side by side.
            memberDataBinding.Source = new ConcreteMemberDataBaseGFRPVM(originalMemberData, (DataContext as ConcreteMemberDataVM).RcsModeler);
            concreteMemberDataGFRPControl1.SetBinding(ConcreteMemberDataGFRPControl.ModelProperty, memberDataBinding);

            Binding memberDataBindingMod = new Binding("");
            memberDataBindingMod.Source = new ConcreteMemberDataBaseGFRPVM(MemberData, (DataContext as ConcreteMemberDataVM).RcsModeler);
            concreteMemberDataGFRPControl1.SetBinding(FrameworkElement.DataContextProperty, memberDataBindingMod);
        }
    }
}
