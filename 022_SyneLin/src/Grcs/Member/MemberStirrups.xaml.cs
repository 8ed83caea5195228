/*
 * Edits one stirrup's vertex list. It chooses one of three vertex grids by stirrup type: Linear,
 * AroundBar, or any other type. Whenever the DataContext changes, the matching grid is rebound to
 * the stirrup's Vertices and only that grid is shown. The add and delete buttons change the
 * underlying model stirrup, and only Linear stirrups accept them. Two closed generic grid classes
 * at the end let the markup name these generic controls directly.
 */
using System.Windows;
using System.Windows.Controls;
using SyneLin.Controls;
using SyneLin.WsBase;
using SyneLin.WsLibCssService.Grcs;
using CI.Geometry2D;

namespace SyneLin.Grcs.Member
{
	/// <summary>
	/// Interaction logic for MemberStirrups.xaml
	/// </summary>
	public partial class MemberStirrupsView : System.Windows.Controls.UserControl
	{
		/// <summary>
		/// Set by Loaded and cleared by Unloaded; nothing else in this class reads it.
		/// </summary>
		private bool bLoaded = false;
		public MemberStirrupsView()
		{
			this.InitializeComponent();
			this.DataContextChanged += MemberStirrupView_DataContextChanged;
			Loaded += MemberStirrupsView_Loaded;
			Unloaded += MemberStirrupsView_Unloaded;
		}

		private void MemberStirrupView_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			// The grid is filled before visibility is updated, so the grid that becomes visible
			// already holds the new stirrup's vertices.
			FillVerticesGrid();
			UpdateVisibility();
		}
		
		private void MemberStirrupsView_Loaded(object sender, RoutedEventArgs e)
		{
			if (!bLoaded) {
				bLoaded = true;
			}
		}

		private void MemberStirrupsView_Unloaded(object sender, RoutedEventArgs e)
		{
			if (bLoaded) {
				bLoaded = false;
			}
		}
		
		private void FillVerticesGrid()
		{
			if (DataContext is MemberGrcsStirrupVM stirrup) {
				if (stirrup.StirrupType == GrcsStirrupType.Linear) {
					// Setting the source to null first forces the grid to rebind even when
					// Vertices is the same collection instance as before.
					vertexesGrid.ItemsSource = null;
					vertexesGrid.ItemsSource = stirrup.Vertices;
				} else if (stirrup.StirrupType == GrcsStirrupType.AroundBar) {
					vertexesGridAroundBar.ItemsSource = null;
					vertexesGridAroundBar.ItemsSource = stirrup.Vertices;
				} else {
					vertexesGridNoButtons.ItemsSource = null;
					vertexesGridNoButtons.ItemsSource = stirrup.Vertices;
				}
			}
		}
		
		private void UpdateVisibility()
		{
			if (DataContext is MemberGrcsStirrupVM stirrup) {
				vertexesGrid.Visibility = stirrup.StirrupType == GrcsStirrupType.Linear ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				vertexesGridAroundBar.Visibility = stirrup.StirrupType == GrcsStirrupType.AroundBar ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
				// The three visibility rules are exclusive, so exactly one grid shows for a
				// stirrup. When the DataContext is not a stirrup view model, all three grids are
				// collapsed.
				vertexesGridNoButtons.Visibility = stirrup.StirrupType == GrcsStirrupType.Linear || stirrup.StirrupType == GrcsStirrupType.AroundBar ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
			} else {
				vertexesGrid.Visibility = System.Windows.Visibility.Collapsed;
				vertexesGridAroundBar.Visibility = System.Windows.Visibility.Collapsed;
				vertexesGridNoButtons.Visibility = System.Windows.Visibility.Collapsed;
			}				
		}

		void OnDeleteVertexButtonClick(object sender, RoutedEventArgs e)
		{
			// Deletion needs more than two vertices, so a Linear stirrup always keeps at least
			// two. For example, with 3 vertices one may be removed, but with 2 the click does
			// nothing.
			if (DataContext is MemberGrcsStirrupVM stirrup && stirrup.StirrupType == GrcsStirrupType.Linear && stirrup.Vertices.Items.Count > 2) {
				// The clicked button inherits its row's DataContext, so e.Source leads to the
				// vertex view model of that row; any other DataContext is ignored.
				if (((e.Source as System.Windows.FrameworkElement).DataContext as IDiViewModel) is MemberGrcsStirrupVertexVM vertexVm) {
					GrcsStirrupVertexWr vertex = vertexVm.OriginModelObject;
					stirrup.OriginModelObject.RemoveVertex(vertex);
				}
			}
		}
		void OnAddVertexButtonClick(object sender, RoutedEventArgs e)
		{
			if (DataContext is MemberGrcsStirrupVM stirrup && stirrup.StirrupType == GrcsStirrupType.Linear) {
				if (((e.Source as System.Windows.FrameworkElement).DataContext as IDiViewModel) is MemberGrcsStirrupVertexVM vertexVm) {
					GrcsStirrupVertexWr vertex = vertexVm.OriginModelObject;
					// The clicked vertex is passed to the model's AddVertex, which decides where
					// the new vertex goes; the Linear grid is then rebound so the added row
					// appears.
					stirrup.OriginModelObject.AddVertex(vertex);
					vertexesGrid.ItemsSource = null;
					vertexesGrid.ItemsSource = stirrup.Vertices;
				}
				
			}
		}
	}
	
	#region Derived Controls to avoid Ambiguous reference in markup

	/// <summary>
	/// These are closed generic subclasses with empty bodies, so XAML can refer to the stirrup grid
	/// view and the vertex editor by a plain type name.
	/// </summary>
	public class MemberStirrupGridView : SyneLin.WsBase.Controls.DiGridView<MemberGrcsStirrupVM>
	{
		public MemberStirrupGridView() : base()
		{
		}
	}
	
	public class MemberStirrupVertexesGridEditor : SyneLin.WsBase.Controls.DiGridEditor<MemberGrcsStirrupVertexVM>
	{
		public MemberStirrupVertexesGridEditor() : base()
		{
		}
	}
	
	#endregion

}
