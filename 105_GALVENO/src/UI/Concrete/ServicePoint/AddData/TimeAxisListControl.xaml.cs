/*
 * Shows each time axis of a list in its own tab. When the DataContext changes to a list of time
 * axes, the tabs are rebuilt. Each axis gets a TimeAxisControlVM, built with the control's current
 * flags and modeler, which is bound as the DataContext of a new TimeAxisControl.
 */
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
	public partial class TimeAxisListControl : ObjectPresentationControl
	{
		public bool IsStage { get; set; }

		public bool IsFatigue { get; set; }

		public bool CanFix2D { get; set; }

		public IRcsModeler RcsModeler { get; set; }

		public TimeAxisListControl()
		{
			InitializeComponent();
			// IsStage, IsFatigue, CanFix2D and RcsModeler are read only when the tabs are built,
			// so they must be set before the DataContext; later changes do not reach existing
			// tabs.
			base.DataContextChanged += OnDataContextChanged;
		}

		private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			(sender as TimeAxisListControl).SetChildrenBinding();
		}

		private void SetChildrenBinding()
		{
			if (base.DataContext != null && base.DataContext is IList<ITimeAxis>)
			{
				// Clearing first stops tabs from an earlier list from remaining; a DataContext
				// that is not such a list leaves the current tabs untouched.
				timeAxis.Items.Clear();
				// Each tab header is the Span resource text followed by the axis number, counted
				// 1, 2 and so on in list order.
				int num = 1;
				foreach (ITimeAxis item in base.DataContext as IList<ITimeAxis>)
				{
					Binding binding = new Binding("");
					binding.Source = new TimeAxisControlVM(item, IsStage, IsFatigue, CanFix2D, RcsModeler);
					TabItem tabItem = new TabItem();
					tabItem.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.Span + " " + num++;
					tabItem.Content = new TimeAxisControl();
					tabItem.SetBinding(FrameworkElement.DataContextProperty, binding);
					timeAxis.Items.Add(tabItem);
				}
			}
		}
	}
}
