namespace SyneLin.MprlModel
{
	/// <summary>
	/// Narrows a search in the MPRL tables to one kind of table; Unknown (the default) searches them all.
	/// </summary>
	public class MprlFilter : IMprlFilter
	{
		/// <summary>Gets or sets the kind of table searched.</summary>
		public TableContainerType ContainerType { get; set; }

		/// <summary>Limits the search to the tables of one kind.</summary>
		public void SetOneTableTypes(TableContainerType tableType)
		{
			ContainerType = tableType;
		}

		/// <summary>Gets or sets the design code whose tables are searched; None searches the tables of every code.</summary>
		public GALVENO.CountryCode CountryCodeFilter { get; set; }

		/// <summary>Gets or sets the kind of cross-section whose tables are searched; All searches them all.</summary>
		public CssType CrossSectionTypeFilter { get; set; } = CssType.All;

		/// <summary>Gets or sets the kind of material whose tables are searched; null searches the tables of every material.</summary>
		public SyneLin.WsLibCssService.MaterialType? MaterialFilter { get; set; }

		/// <summary>Gets or sets the kind of fastener whose tables are searched; null searches the tables of every fastener.</summary>
		public FastenerType? FastenerTypeFilter { get; set; }

		/// <summary>Gets or sets the unit system whose tables are searched; None searches the tables of every unit system.</summary>
		public CI.Units.EUnitSystem UnitSystemFilter { get; set; }
	}
}
