namespace SyneLin.OpenModel.Concrete
{
	/// <summary>
	/// The national annex of the concrete data. Its XML type name is its own: a project's design
	/// method (<see cref="ProjectDataEc"/>) holds GALVENO's annex code of the same name in the same file.
	/// </summary>
	[System.Xml.Serialization.XmlType("ConcreteNationalAnnexCode")]
	public enum NationalAnnexCode
	{
		None,
		Undefined,
		GENERAL,
		AT,
		BE,
		BG,
		CZ,
		DE,
		DK,
		EE,
		ES
	}
}
