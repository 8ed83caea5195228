using System;
using System.Collections.Specialized;
using System.Windows;
using Prism.Regions;

namespace SyneLin.Controls.Behaviors
{
	/// <summary>
	/// A region behaviour that disposes each view removed from its region, and the view's data
	/// context, where they are disposable.
	/// </summary>
	public class DisposeClosedViewsBehavior : RegionBehavior
	{
		protected override void OnAttach()
		{
			Region.Views.CollectionChanged += OnViewsChanged;
		}

		private static void OnViewsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action != NotifyCollectionChangedAction.Remove)
			{
				return;
			}

			foreach (object view in e.OldItems)
			{
				((view as FrameworkElement)?.DataContext as IDisposable)?.Dispose();
				(view as IDisposable)?.Dispose();
			}
		}
	}
}
