namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>The kind of a prestressed member by how its tendons are stressed.</summary>
	public enum PretensionedMemberType
	{
		Straight,
		Pretensioned,
		Posttensioned,
		PrePosttensioned
	}
}
