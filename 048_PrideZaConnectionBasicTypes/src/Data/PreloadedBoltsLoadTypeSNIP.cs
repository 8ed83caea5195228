namespace PrideZa.ConnectionBasicTypes.Data
{
	public enum PreloadedBoltsLoadTypeSNIP
	{
		Static,
		Dynamic,
		PreloadedBoltsLoadTypeSNIP_GK
	}
}
