using CI.GraphicModel;
using GALVENO.StructModel.Structure;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{
	/// <summary>
	/// Interaction logic for SceneControl3D.xaml
	/// </summary>
	public partial class SceneControl3D : UserControl, IDisposable
	{
		#region Fields
		private bool disposed = false;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// constructor
		/// </summary>
		public SceneControl3D()
		{
			// InitializeComponent must run first so Host exists before the viewport is assigned as
			// its child.
			InitializeComponent();
			// Setting ViewPort also triggers OnViewPortChange, which assigns Host.Child too; the
			// next line repeats it.
			ViewPort = GALVENO.EyeshotStarter.ViewPortCreator.CreateViewPort();
			Host.Child = (System.Windows.Forms.Control)ViewPort;
			// Anchoring on all four sides lets the Windows Forms control follow the host's size.
			Host.Child.Anchor = (System.Windows.Forms.AnchorStyles.Bottom
							   | System.Windows.Forms.AnchorStyles.Left)
							   | System.Windows.Forms.AnchorStyles.Right
							   | System.Windows.Forms.AnchorStyles.Top;
			(ViewPort as System.Windows.Forms.Control).Parent.SizeChanged += Parent_SizeChanged;
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Identifies ViewPort dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewPortProperty =
			DependencyProperty.Register("ViewPort", typeof(IViewport), typeof(SceneControl3D),
			new FrameworkPropertyMetadata(null, OnViewPortChange));

		/// <summary>
		/// Gets or sets a dependency property. It is a reference to the visual element.
		/// </summary>
		public IViewport ViewPort
		{
			get
			{
				return (IViewport)GetValue(ViewPortProperty);
			}
			set
			{
				SetValue(ViewPortProperty, value);
			}
		}

		/// <summary>
		/// Gets the ViewPortHeight
		/// </summary>
		private int ViewPortHeight { get; set; }

		/// <summary>
		/// Gets the ViewPortWidth
		/// </summary>
		private int ViewPortWidth { get; set; }

		#endregion Properties

		#region Methods

		/// <summary>
		/// Propagates changes in control size to the ViewPort
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">Event args.</param>
		private void Parent_SizeChanged(object sender, EventArgs e)
		{
			// A parent size of zero, as when collapsed or hidden, is ignored, so the last non-zero
			// size is kept instead of shrinking the viewport to nothing.
			if ((ViewPort as System.Windows.Forms.Control).Parent.Height != 0)
			{
				ViewPortHeight = (ViewPort as System.Windows.Forms.Control).Parent.Height;
			}

			if ((ViewPort as System.Windows.Forms.Control).Parent.Width != 0)
			{
				ViewPortWidth = (ViewPort as System.Windows.Forms.Control).Parent.Width;
			}

			(ViewPort as System.Windows.Forms.Control).Height = ViewPortHeight;
			(ViewPort as System.Windows.Forms.Control).Width = ViewPortWidth;
		}

		/// <summary>
		/// Property callback for ViewPort changes.
		/// Propagates the change to the visual element.
		/// </summary>
		/// <param name="source">The source</param>
		/// <param name="e">Event args.</param>
		private static void OnViewPortChange(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			(source as SceneControl3D).Host.Child = (System.Windows.Forms.Control)e.NewValue;
		}
		#endregion Methods

		#region IDisposable

		/// <summary>
		/// Releases all resources used by this <see cref="SceneControl3D"/> instance.
		/// </summary>
		public void Dispose()
		{
			// Dispose work runs once; the disposed flag makes further calls do nothing.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!this.disposed)
			{
				if (disposing)
				{
					// The data context is cleared before the host is torn down so bindings no
					// longer reach the view.
					this.DataContext = null;
					// The host's internal child container is not public, so it is fetched through
					// reflection to dispose it explicitly.
					object childContainer = typeof(System.Windows.Forms.Integration.WindowsFormsHost)
						.GetProperty("HostContainerInternal", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetProperty)
						.GetValue(Host, null);
					if (childContainer is IDisposable)
					{
						(childContainer as IDisposable).Dispose();
					}
					// The child is detached before the host is disposed.
					Host.Child = null;
					Host.Dispose();
				}
				this.disposed = true;
			}
		}

		#endregion
	}
}
