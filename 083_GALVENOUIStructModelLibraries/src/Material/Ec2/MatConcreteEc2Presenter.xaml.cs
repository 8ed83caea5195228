/*
 * Builds the view's XAML-defined content, then passes the dependency container to a static
 * editability helper on the base presenter type.
 */
using Unity;
using IIdeaContainer = Unity.IUnityContainer;
using System.Windows.Controls;

namespace GALVENO.UI.StructModel.Libraries.Material.Ec2;

/// <summary>
/// Interaction logic for MatConcreteEc2Presenter.xaml
/// </summary>
public partial class MatConcreteEc2Presenter : UI.Common.ObjectPresentationControl
{
	public MatConcreteEc2Presenter(IIdeaContainer unityContainer)
	{
		// Standard WPF call that creates the controls declared in the XAML markup.
		InitializeComponent();
		MatConcreteEc2BasePresenter.SetEditability(unityContainer);
	}
}
