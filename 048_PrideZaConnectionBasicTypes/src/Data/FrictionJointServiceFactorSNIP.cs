namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum FrictionJointServiceFactorSNIP
	{
		ProgramDetermined,
		Gammab10,
		Gammab09,
		Gammab08
	}
}
