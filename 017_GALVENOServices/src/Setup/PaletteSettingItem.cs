namespace GALVENO.Services.Setup
{
	/// <summary>
	/// What a colour of the palette is used for.
	/// </summary>
	public enum PaletteSettingItem
	{
		Foreground,
		HighlightForeground,
		BackgroundOfText,
		SelectedItemHighlight,
		ProjectItem,
		DesignMember,
		ActiveMember,
		ActualMember,
		SelectedMember,
		DeselectedMember,
		MemberDefault,
		MemberSelected,
		BeamMemberOrSingleElement,
		Geometry,
		SectionFill,
		DimensionLine,
		CssTendonOffsetOutline,
		SolutionPointId,
		SolutionPointIdYellow,
		BoundaryInteractionDiagram,
		OrdinaryReinforcement,
		PrestressTendon,
		TendonActiveComponent,
		BeamNormalStress,
		SupportNodes,
		Restraints,
	}
}
