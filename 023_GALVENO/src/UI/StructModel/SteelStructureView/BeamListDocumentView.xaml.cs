/*
 * A flow-document section that fills its sectionListControl from its DataContext. Whenever the
 * context changes to an IEnumerable, that enumerable becomes the list's ItemsSource.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;

namespace GALVENO.UI.StructModel.SteelStructureView
{
    public partial class BeamListDocumentView : Section
	{
		public BeamListDocumentView()
		{
		    this.InitializeComponent();
			this.DataContextChanged += OnDataContextChanged;
		}

		private void SetItemsSource()
		{
			// A context that isn't enumerable leaves the previous ItemsSource in place.
			if (this.DataContext is IEnumerable)
			{
				this.sectionListControl.ItemsSource = this.DataContext as IEnumerable;
			}
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as BeamListDocumentView).SetItemsSource();
		}
	}
}
