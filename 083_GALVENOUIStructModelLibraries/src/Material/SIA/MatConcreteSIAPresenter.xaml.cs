/*
 * Top-level SIA concrete presenter that, right after loading its XAML, passes the Unity container
 * to the embedded base presenter so editability rules apply at construction.
 */
using System.Windows;
using System.Windows.Controls;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.Common;
using Unity;
using IIdeaContainer = Unity.IUnityContainer;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

/// <summary>
/// Interaction logic for MatConcreteSIAPresenter.
/// </summary>
public partial class MatConcreteSIAPresenter : ObjectPresentationControl
{
	public MatConcreteSIAPresenter(IIdeaContainer unityContainer) : base()
	{
		InitializeComponent();

		this.MatConcreteSIABasePresenter.SetEditability(unityContainer);
	}
}
