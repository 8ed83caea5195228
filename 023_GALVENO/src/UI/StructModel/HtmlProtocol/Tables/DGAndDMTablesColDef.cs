/*
 * Builds the column definitions for the design member table and for four kinds of design group
 * table in the HTML protocol. Each method creates a new array on every call, pairing a key string
 * with a header text looked up in the requested culture, and sets a fixed width and alignment for
 * each column. The key strings match the property names of DMViewModel and DGViewModel, such as
 * Name, Content, Number and Type. Only the numeric columns of the design member table get a unit
 * converter; every other column passes null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows;

using GALVENO.ServiceTypes;
using CI.Common.UnitConverters;

using GALVENO.UI.Common.HtmlProtocol;

namespace GALVENO.UI.StructModel.HtmlProtocol.Tables
{
	/// <summary>
	/// Definition of DesignMemberTable and DesignGroupTable table columns
	/// </summary>
	internal static class DGAndDMTablesColDef
	{
		#region DGMTablesColDef implementation

		/// <summary>
		/// Returns the column definitions of the design member table
		/// </summary>
		internal static IEnumerable<TableColumnDefinition> GetDMTableColDef(CultureInfo requiredCulture)
		{
			// ResourceManager.GetString falls back through parent cultures to the neutral
			// resources and returns null if the key is found nowhere, so a missing key gives a
			// null header rather than an exception.
			ResourceManager rm = Properties.Resources.ResourceManager;
			// Array order is the order the columns are returned in: four left-aligned text
			// columns, then Length, Weight and Volume, which are right-aligned and each carry a
			// converter for their numeric values.
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", rm.GetString("DesignMember", requiredCulture), null)
					{
						// GridLength(double) creates an absolute pixel width, so these columns do
						// not stretch: here 50 for the name and 100 for the text lists.
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("Content", rm.GetString("Contains", requiredCulture), null)
					{
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("Material", rm.GetString("Material", requiredCulture), null)
					{	
						Width = new GridLength(100),
                    	HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("CSSs", rm.GetString("UsedCss", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("Length", rm.GetString("Length", requiredCulture), new GLConverter())
					{ 
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Right,
					},
				new TableColumnDefinition("Weight", rm.GetString("Weight", requiredCulture), new MassConverter())
					{ 
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Right,
					},
                new TableColumnDefinition("Volume", rm.GetString("Volume", requiredCulture), new GLLLConverter())
					{ 
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Right,
					}
			};
		}

		/// <summary>
		/// Returns the column definitions of the design group table
		/// </summary>
		internal static IEnumerable<TableColumnDefinition> GetDGTableColDef(CultureInfo requiredCulture)
		{
			// Unlike the design member table, the Name column here takes the "CheckMember" header
			// text, because each row describes a design group rather than a single member.
			ResourceManager rm = Properties.Resources.ResourceManager;
			// Three columns, in this order: name, member count (centred) and the comma-separated
			// list of members.
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", rm.GetString("CheckMember", requiredCulture), null)
					{	
						// Width and alignment repeat those of the Name column in every design
						// group table, so the tables line up with one another in the protocol.
						Width = new GridLength(50),
                    	HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("Number", rm.GetString("NumberOfDM", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Content", rm.GetString("Contains", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
			};
		}

        /// <summary>
        /// Returns the column definitions of the concrete 1D design group table
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetDGConcr1DTableColDef(CultureInfo requiredCulture)
        {
			// Concrete 1D groups carry member types, so this table inserts a centred Type column
			// between Name and Number.
			ResourceManager rm = Properties.Resources.ResourceManager;
            // Same layout as the steel table: Name, Type, Number and Content.
            return new TableColumnDefinition[]
			{
                new TableColumnDefinition("Name", rm.GetString("CheckMember", requiredCulture), null)
					{	
						Width = new GridLength(50),
						HorizontalAlignment = HorizontalAlignment.Left,
					},
                 new TableColumnDefinition("Type", rm.GetString("Type", requiredCulture), null)
					{ 
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Number", rm.GetString("NumberOfDM", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Content", rm.GetString("Contains", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
			};
        }


        /// <summary>
        /// Returns the column definitions of the concrete 2D design group table
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetDGConcr2DTableColDef(CultureInfo requiredCulture)
		{
			// No Type column here. For groups that are not 1D compound members, DGViewModel.Type
			// returns at most the Slab label.
			ResourceManager rm = Properties.Resources.ResourceManager;
			return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", rm.GetString("CheckMember", requiredCulture), null)
					{	
						// Otherwise identical to the generic design group table from
						// GetDGTableColDef.
						Width = new GridLength(50),
						HorizontalAlignment = HorizontalAlignment.Left,
					},
				new TableColumnDefinition("Number", rm.GetString("NumberOfDM", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Content", rm.GetString("Contains", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
			};
		}

        /// <summary>
        /// Returns the column definitions of the steel design group table
        /// </summary>
        internal static IEnumerable<TableColumnDefinition> GetDGSteelTableColDef(CultureInfo requiredCulture)
        {
			// Steel groups use the same four columns as concrete 1D, Type included.
			ResourceManager rm = Properties.Resources.ResourceManager;
            return new TableColumnDefinition[]
			{
				new TableColumnDefinition("Name", rm.GetString("CheckMember", requiredCulture), null)
					{	
						// Keep these widths and alignments in step with the concrete 1D table if
						// either one changes.
						Width = new GridLength(50),
						HorizontalAlignment = HorizontalAlignment.Left,
					},
                 new TableColumnDefinition("Type", rm.GetString("Type", requiredCulture), null)
					{ 
						Width = new GridLength(50), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Number", rm.GetString("NumberOfDM", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Center,
					},
				new TableColumnDefinition("Content", rm.GetString("Contains", requiredCulture), null)
					{ 
						Width = new GridLength(100), 
						HorizontalAlignment = HorizontalAlignment.Left,
					},
			};
        }
        #endregion
    }
}
