/*
 * Hosts the GFRP concrete presenter and uses the Unity container to set editability on it and on
 * its base material presenter.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.UI.Common;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.UI.StructModel.Libraries.Material.GFRP
{
    public partial class MatConcreteGFRPPresenter : ObjectPresentationControl
    {
        public MatConcreteGFRPPresenter(IIdeaContainer unityContainer)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates the named presenter.
            MatConcreteGFRPBasePresenter.MaterialBasePresenter.SetEditability(unityContainer);
            MatConcreteGFRPBasePresenter.SetEditability(unityContainer);
        }
    }
}
