/*
 * Holds the GUID strings that identify each DRD material item by design code and material type,
 * and GetCodeID maps a code and material pair to one of them. The EN concrete and EN prestressing
 * steel strings equal the GuidAttribute values on DRDMaterialItemConcreteEN and
 * DRDMaterialItemPressStressSteelEN.
 */
using SyneLin.WsLibCssService;

namespace DRDModeler.DRDPlugIn
{
	public static class DRDMaterialItemGUID
	{
		public const string IDConcreteDrdEN				= "EE8CE289-3C71-420D-9E0F-49C8B8A59600";
		public const string IDReinforcementDrdEN = "B1F41794-7265-4CBD-AFB1-3BA48CFC1D5D";
		public const string IDSteelDrdEN					= "AE939313-58FD-4610-9B96-05690B8DA16B";
		public const string IDPrestressSteelDrdEN = "42A0B075-77F3-4645-B62E-C3AD9407A30E";
		
		public const string IDConcreteDrdACI		= "03134264-FED6-4D06-A732-8FC9B2782EF3";
		public const string IDReinforcementDrdACI = "34AF75D1-A0ED-4C3E-9E47-AA624D4109EE";
		public const string IDSteelDrdACI				= "784491CA-27E7-4E8B-982A-638FC2BF5232";
		#region GetCodeID, případně přidat další vypočitatelá data
		/// <summary>
		/// Any pair without a constant throws NotImplementedException; for example
		/// PrestressingSteel with ACI318 reaches the default of the inner switch and throws.
		/// </summary>
		public static string GetCodeID(CodeType code, MaterialType matType)
		{
			switch (matType)
			{
				case MaterialType.Concrete:
					{
						switch (code)
						{
							case CodeType.EN1992: return IDConcreteDrdEN;
							case CodeType.ACI318: return IDConcreteDrdACI;
							default: throw new System.NotImplementedException("GetCodeID");
						}
					}
				case MaterialType.Reinforcement:
					{
						switch (code)
						{
							case CodeType.EN1992: return IDReinforcementDrdEN;
							case CodeType.ACI318: return IDReinforcementDrdACI;
							default: throw new System.NotImplementedException("GetCodeID");
						}
					}
				case MaterialType.Steel:
					{
						switch (code)
						{
							case CodeType.EN1992: return IDSteelDrdEN;
							case CodeType.ACI318: return IDSteelDrdACI;
							default: throw new System.NotImplementedException("GetCodeID");
						}
					}
				case MaterialType.PrestressingSteel:
					{
						switch (code)
						{
							case CodeType.EN1992: return IDPrestressSteelDrdEN;
							default: throw new System.NotImplementedException("GetCodeID");
						}
					}
				default:
					throw new System.NotImplementedException("GetCodeID");
			}
		}
		#endregion
	}
}
