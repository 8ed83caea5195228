/*
 * Picks a template for a list of project items by the type that every item's Data shares, testing
 * design member, connection point, substructure, then 3D point in that order. An empty or mixed
 * list, or an item that is not a list, gets NoneTemplate, or the base choice when NoneTemplate is
 * unset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrideZa.ViewModels;
using GALVENO.StructModel.Structure;
using CI.Common.CheckMember;

namespace PrideZa.Views
{
	/// <summary>
	/// Template selector for project items
	/// </summary>
	public class DataViewTemplateSelector : DataTemplateSelector
	{
		public DataViewTemplateSelector()
		{
		}

		public DataTemplate DesignMemberTemplate { get; set; }
		public DataTemplate ConnectionPointTemplate { get; set; }
		public DataTemplate SubstructureTemplate { get; set; }
		public DataTemplate NodeTemplate { get; set; }
		public DataTemplate NoneTemplate { get; set; }

		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			if (item is IList<ProjectItem> projectItems)
			{
				// An empty list is excluded because All returns true for no elements, which would
				// otherwise always pick DesignMemberTemplate.
				if (projectItems.Count > 0)
				{
					if (projectItems.All(x => x.Data is IDesignMember))
					{
						return this.DesignMemberTemplate;
					}
					else if (projectItems.All(x => x.Data is IConnectionPoint))
					{
						return this.ConnectionPointTemplate;
					}
					else if (projectItems.All(x => x.Data is ISubStructure))
					{
						return this.SubstructureTemplate;
					}
					else if (projectItems.All(x => x.Data is CI.Geometry3D.IPoint3D))
					{
						return this.NodeTemplate;
					}
				}
			}
			return this.NoneTemplate ?? base.SelectTemplate(item, container);
		}
	}
}
