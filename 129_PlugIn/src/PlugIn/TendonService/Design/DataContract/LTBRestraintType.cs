namespace PlugIn.TendonService.Design.DataContract
{
	/// <summary>
	/// The kind of a lateral-torsional buckling restraint of a tendon member: a point restraint
	/// (the point collection), a line restraint (the line collection), or a nodal one, which may
	/// stand anywhere on the member.
	/// </summary>
	public enum LTBRestraintType
	{
		PointRestraint,
		LineRestraint,
		Nodal,
	}
}
