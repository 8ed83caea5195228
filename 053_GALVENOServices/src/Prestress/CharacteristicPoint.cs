namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// A characteristic point along a tendon, whose position its losses' calculation gives.
	/// </summary>
	public enum CharacteristicPoint
	{
		Begin,
		End,
		Transfer,
		Xi,
		PointOfContraflexure,
		PointOfZeroMoment,
		PrincipleStart,
		PrincipleEnd,
		LinearAnchorageStart,
		LinearAnchorageEnd,
		ActiveForceOfTendonWhichEqualsZeroDuringTransfer,
		ActiveForceOfTendonWhichEqualsZeroDuringRelease,
		MAX_TRANSMISSION_LENGTH,
		MIN_TRANSMISSION_LENGTH,
	}
}
