namespace SyneLin.WsBase
{
	/// <summary>
	/// The kind of Eurocode combination a combination or result class node of the load tree
	/// belongs to.
	/// </summary>
	public enum TypeOfCombi_EC_UI
	{
		Ec1ULSCharacteristicComb,
		Ec1ULSCharacteristicComb3,
		Ec1ULSAccompanyingComb,
		Ec1FatigueComb,
		Ec1SeismicCombSLS,
		Ec1SLSCharacteristicComb,
		Ec1BasicFrequentValueComb,
		Ec1CombQPC,
		INf,
		Sup,
		SLS,
		Qp,
		FLS,
		RareCharacteristic,
		Frequent,
	}
}
