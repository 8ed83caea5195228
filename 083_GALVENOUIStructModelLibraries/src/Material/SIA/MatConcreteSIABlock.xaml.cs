/*
 * Shows an SIA concrete material as a flow-document Section, with a converter that turns its enum
 * properties into display text. On each DataContext change, the section removes the blocks named
 * ExplanationTableHeader and ExplanationTable unless AddExplations is true. The constructor sets
 * AddExplations to false, so a caller must set it to true before the DataContext arrives to keep
 * those blocks. Removed blocks are never restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Globalization;
using GALVENO.UI.Common;
using CI.Common;
using CI.DataModel;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

/// <summary>
/// Interaction logic for MatConcreteSIABlock.xaml.
/// </summary>
public partial class MatConcreteSIABlock : System.Windows.Documents.Section
{
	/// <summary>
	/// Registered with Inherits, so a value set on an ancestor reaches descendants unless they set
	/// it locally.
	/// </summary>
	public static readonly DependencyProperty ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(MatConcreteSIABasePresenter), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
	public MatConcreteSIABlock()
	{
		AddExplations = false;
		InitializeComponent();
		DataContextChanged += OnDataContextChanged;
	}

	public IContainerStorage ContainerStorage
	{
		get { return GetValue(ContainerStorageProperty) as IContainerStorage; }
		set { SetValue(ContainerStorageProperty, value); }
	}

	public Boolean AddExplations { get; set; }

	private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		var control = sender as MatConcreteSIABlock;
		control.SetComponentVisibility();
	}

	private void SetComponentVisibility()
	{
		_ = this.mainTable.RowGroups[0].Rows;
		if (!AddExplations)
		{
			// Blocks are matched by Name among the section's top-level blocks only. Each name is
			// removed at most once, and a missing block is simply skipped.
			Block explTableHeader = this.Blocks.Where(b => b.Name == "ExplanationTableHeader").FirstOrDefault();
			if (explTableHeader != null)
			{
				this.Blocks.Remove(explTableHeader);
			}
			explTableHeader = this.Blocks.Where(b => b.Name == "ExplanationTable").FirstOrDefault();
			if (explTableHeader != null)
			{
				this.Blocks.Remove(explTableHeader);
			}
		}
	}
}

[ValueConversion(typeof(IMatConcreteSIA), typeof(string))]
internal class MatConcreteSIABlockConverter : IValueConverter
{
	/// <summary>
	/// The parameter chooses the enum to translate: "AggregateType", "CementClass" or
	/// "DiagramType". For example, CementClass ConcCementClassR returns "R". A non-IMatConcreteSIA
	/// value, an unknown parameter or an unlisted enum value gives an empty string.
	/// </summary>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var mat = value as IMatConcreteSIA;
		if (mat != null)
		{
			if (parameter.Equals("AggregateType"))
			{
				switch (mat.AggregateType)
				{
					case ConcAggregateTypeSIA.ConcAlluvialSIA:
						return Properties.Resources.AlluvialGravel;
					case ConcAggregateTypeSIA.ConcLimestoneSIA:
						return Properties.Resources.CrushedLimestone;
					case ConcAggregateTypeSIA.ConcMiaceousSIA:
						return Properties.Resources.Micaceous;
					default:
						return string.Empty;
				}
			}

			if (parameter.Equals("CementClass"))
			{
				switch (mat.CementClass)
				{
					case ConcCementClassSIA.ConcCementClassS:
						// Cement classes map to fixed single letters, while aggregate and diagram
						// names come from localized resources.
						return "S";
					case ConcCementClassSIA.ConcCementClassR:
						return "R";
					case ConcCementClassSIA.ConcCementClassN:
						return "N";
					default:
						return string.Empty;
				}
			}

			if (parameter.Equals("DiagramType"))
			{
				switch (mat.DiagramType)
				{
					case ConcDiagramType.ConcDiagramTypeBilinear:
						return Properties.Resources.Bilinear;
					case ConcDiagramType.ConcDiagramTypeParabolic:
						return Properties.Resources.Parabolic;
					default:
						return string.Empty;
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Display-only converter for one-way bindings, so converting back throws.
	/// </summary>
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotImplementedException();
	}
}
