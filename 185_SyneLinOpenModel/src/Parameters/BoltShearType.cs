namespace SyneLin.OpenModel.Parameters
{
	public enum BoltShearType
	{
		Bearing,
		Friction,
		Interaction,
		NoTransfer,
		OnShearSurface,
		OnShearPlane,
		ShearDev,
		FrictionSlipResistant,
		InteractionShearBearingSlipCapacity
	}
}
