using System.Windows;
using System.Windows.Controls;
using Prism.Regions;

namespace GALVENO.UI.Common
{
	/// <summary>
	/// A region of a service window that is bound to one of its dock panes or host controls
	/// (Bind): the region's active view is shown as the pane's content, and the pane is shown or
	/// hidden with the region (Show, Hide).
	/// </summary>
	public class AvalonDockRegion : Region
	{
		private ContentControl host;

		/// <summary>Binds the region to the window's pane; the view active so far is shown in it.</summary>
		public void Bind(UIElement content)
		{
			this.host = (ContentControl)content;
			foreach (object view in this.ActiveViews)
			{
				this.host.Content = view;
			}
		}

		/// <summary>Adds the view and makes it the one the pane shows.</summary>
		public override IRegionManager Add(object view, string viewName)
		{
			IRegionManager regionManager = base.Add(view, viewName);
			this.Activate(view);
			return regionManager;
		}

		public override void Activate(object view)
		{
			foreach (object active in this.ActiveViews)
			{
				if (!Equals(active, view))
				{
					base.Deactivate(active);
				}
			}
			base.Activate(view);
			if (this.host != null)
			{
				this.host.Content = view;
			}
		}

		public override void Deactivate(object view)
		{
			base.Deactivate(view);
			this.ClearHost(view);
		}

		public override void Remove(object view)
		{
			base.Remove(view);
			this.ClearHost(view);
		}

		/// <summary>Shows the bound pane.</summary>
		public void Show()
		{
			if (this.host != null)
			{
				this.host.Visibility = Visibility.Visible;
			}
		}

		/// <summary>Hides the bound pane; its view stays in the region.</summary>
		public void Hide()
		{
			if (this.host != null)
			{
				this.host.Visibility = Visibility.Collapsed;
			}
		}

		private void ClearHost(object view)
		{
			if (this.host != null && Equals(this.host.Content, view))
			{
				this.host.Content = null;
			}
		}
	}
}
