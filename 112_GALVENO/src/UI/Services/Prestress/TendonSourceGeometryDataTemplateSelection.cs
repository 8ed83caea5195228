/*
 * Picks the WPF data template for a projection data view model. Span view models get
 * SpansTemplate, polygon view models get PolygonTemplate, and null or any other object gets
 * NoneTemplate.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Services.Prestress
{   
	public class TendonSourceGeometryDataTemplateSelection : DataTemplateSelector
	{
		#region constructors
		public TendonSourceGeometryDataTemplateSelection() : base()
		{
			
		}
		#endregion

		#region public properties
		/// <summary>
		/// The template properties stay null until assigned, and an unassigned template makes
		/// SelectTemplate return null for that case.
		/// </summary>
		public DataTemplate SpansTemplate { get; set; }
		public DataTemplate PolygonTemplate { get; set; }
		public DataTemplate NoneTemplate { get; set; }
		#endregion

		#region DataTemplateSelector members
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			IProjectionDataVM viewModel = item as IProjectionDataVM;
			if (viewModel == null)
				return NoneTemplate;
			else
			{
				if (viewModel is TendonSourceGeometrySpansViewModel)
					return SpansTemplate;
				else if (viewModel is TendonSourceGeometryPolygonViewModel)
					return PolygonTemplate;
				else
					return NoneTemplate;
			}
		}

		#endregion
	}
}
