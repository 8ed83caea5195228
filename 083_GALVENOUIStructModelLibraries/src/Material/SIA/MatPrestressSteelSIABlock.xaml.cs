/*
 * Shows an SIA prestressing steel material as a WPF flow-document Section, and converts its enum
 * properties to localized display text. The section gives ContainerStorage a two-way binding and,
 * on every DataContext change, removes the explanation header and table blocks unless
 * AddExplations is true. The flag is false after construction, so it must be set before the
 * DataContext changes to keep those blocks. The converter picks which property to translate from
 * the binding parameter string.
 */
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Material.SIA;
using CI.DataModel;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using GALVENO.UI.StructModel.Libraries.Properties;
using System.Globalization;
using System.Windows.Documents;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA;

/// <summary>
/// Interaction logic for MatPrestressSteelSIABlock.xaml
/// </summary>
public partial class MatPrestressSteelSIABlock : Section
{
	/// <summary>
	/// Registers this type as another owner of the ContainerStorage property defined on
	/// WpfModelItemHelper, with a null default and two-way binding by default.
	/// </summary>
	public static readonly DependencyProperty ContainerStorageProperty = WpfModelItemHelper.ContainerStorageProperty.AddOwner(typeof(MatPrestressSteelSIABlock),
				new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

	public IContainerStorage ContainerStorage
	{
		get { return (IContainerStorage)this.GetValue(ContainerStorageProperty); }
		set { this.SetValue(ContainerStorageProperty, value); }
	}

	public MatPrestressSteelSIABlock()
	{
		this.AddExplations = false;
		InitializeComponent();
		// Visibility is applied on each DataContext change rather than once here, so a flag value
		// set after construction still takes effect at the next change.
		this.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
	}

	public bool AddExplations { get; set; }

	private static void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
	{
		MatPrestressSteelSIABlock c = sender as MatPrestressSteelSIABlock;
		// The handler is attached only in this class's constructor, so sender is always this
		// section.
		c.SetComponentVisibility();
	}

	private void SetComponentVisibility()
	{
		var rows = this.mainTable.RowGroups[0].Rows;

		// Removal is permanent: once the blocks are gone, setting AddExplations to true later does
		// not bring them back.
		if (!AddExplations)
		{
			Block b;

			// Blocks are found by their XAML Name; a block that is already gone is skipped, so a
			// repeated call does nothing.
			b = this.Blocks.Where<Block>(e => e.Name == "ExplanationTableHeader").FirstOrDefault<Block>();
			if (b != null)
				this.Blocks.Remove(b);

			b = this.Blocks.Where<Block>(e => e.Name == "ExplanationTable").FirstOrDefault<Block>();
			if (b != null)
				this.Blocks.Remove(b);
		}
	}
}

/// <summary>
/// Converter to convert enums to strings
/// </summary>
[ValueConversion(typeof(IMatPrestressSteelSIA), typeof(string))]
internal class MatPrestressSteelSIABlockConverter : IValueConverter
{
	/// <summary>
	/// Convert.
	/// </summary>
	/// <param name="value"></param>
	/// <param name="targetType"></param>
	/// <param name="parameter"></param>
	/// <param name="culture"></param>
	/// <returns></returns>
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Any value that is not an IMatPrestressSteelSIA, including null, yields an empty string.
		if (value is IMatPrestressSteelSIA prestress)
		{
			// The parameter names the property to translate; an unknown name, or an enum value
			// with no case, falls through to the empty string. For example, "Type" with
			// StrandTendons returns Resources.Strand.
			if (parameter.Equals("Type"))
			{
				switch (prestress.Type)
				{
					case PrestressSteelTypeSIA.WireTendons:
						return Resources.Wire;
					case PrestressSteelTypeSIA.StrandTendons:
						return Resources.Strand;
					case PrestressSteelTypeSIA.BarTendons:
						return Resources.Bar;
					default:
						break;
				}
			}

			if (parameter.Equals("SurfaceCharacteristic"))
			{
				switch (prestress.SurfaceCharacteristic)
				{
					case SurfaceCharacteristicTypeSIA.PlainWire:
						return Resources.Plain;
					case SurfaceCharacteristicTypeSIA.IndentedWire:
						return Resources.Indented;
					case SurfaceCharacteristicTypeSIA.Ribbed:
						return Resources.Ribbed;
					default:
						break;
				}
			}

			if (parameter.Equals("RelaxationClass"))
			{
				switch (prestress.RelaxationClass)
				{
					case RelaxationClassTypeSIA.R1andR2:
						return Resources.StrandsWires;
					case RelaxationClassTypeSIA.R3:
						return Resources.BarsUp15;
					case RelaxationClassTypeSIA.R4:
						return Resources.BarsUpTo15;
					default:
						break;
				}
			}

			if (parameter.Equals("DiagramType"))
			{
				switch (prestress.DiagramType)
				{
					case ReinfDiagramType.BilinearWithInclinedBranch:
						return Resources.BilinerWithAnInclinedTopBranch;
					case ReinfDiagramType.BilinearWithoutInclinedBranch:
						return Resources.BilinerWithOutAnInclinedTopBranch;
					default:
						break;
				}
			}
		}

		return string.Empty;
	}

	/// <summary>
	/// Convert back.
	/// </summary>
	/// <param name="value"></param>
	/// <param name="targetType"></param>
	/// <param name="parameter"></param>
	/// <param name="culture"></param>
	/// <returns></returns>
	/// <exception cref="NotSupportedException"></exception>
	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// The conversion is one-way: text cannot be turned back into a material.
		throw new NotSupportedException();
	}
}
