using System;

namespace SyneLin.WsLibCssService.Mat
{
	/// <summary>
	/// The ids of the material library items: one for each kind of material (steel, concrete,
	/// bolt grade) of each design code, and timber. A project's material keeps it as the type of
	/// its library data; <see cref="MaterialItemFactory"/> makes the item of an id.
	/// </summary>
	public static class MaterialItem_GUID
	{
		public static readonly Guid SteelECEN = new Guid("C485DDB5-F2FC-5119-B7C8-776635011BC6");
		public static readonly Guid ConcreteECEN = new Guid("EDF1C5BE-B189-59AC-A114-E965485A3884");
		public static readonly Guid BoltGradeECEN = new Guid("C11F70CA-C6C6-5598-AAF9-7AA459DA1151");
		public static readonly Guid SteelASTM = new Guid("E33910D0-2A66-5FDD-B012-150D9965C4AE");
		public static readonly Guid ConcreteACI = new Guid("5E89C62D-7974-5FB1-9771-C84EFA0F8A0C");
		public static readonly Guid BoltGradeASTM = new Guid("011A1ABA-6D64-50B7-845D-2BE39E9AD796");
		public static readonly Guid SteelCAN = new Guid("4D5CDFEC-DC37-5E15-9A56-712D47920F57");
		public static readonly Guid ConcreteCAN = new Guid("2C0B083E-080B-5073-B80B-72A489660504");
		public static readonly Guid BoltGradeCAN = new Guid("2EB694D2-0DD6-5091-9C8A-D9470B9A2BDC");
		public static readonly Guid SteelAUS = new Guid("183A00F2-FA07-5289-804A-7399B70EA5DC");
		public static readonly Guid ConcreteAUS = new Guid("4F8FF9E7-5559-5442-90B7-6E87D57C7382");
		public static readonly Guid BoltGradeAUS = new Guid("7CDE4A1A-247F-525E-B142-ED118A1F9417");
		public static readonly Guid SteelRUS = new Guid("2FB0A1E6-D323-5AC6-A787-96A456C0D515");
		public static readonly Guid ConcreteRUS = new Guid("8462D13A-1FA5-5707-8271-ECFE3CA949FC");
		public static readonly Guid BoltGradeRUS = new Guid("35C03DE6-4CE2-5384-8CF3-C7DA16FB81FC");
		public static readonly Guid SteelCHN = new Guid("DB193DEB-990F-5460-AB13-07BC30A52BAE");
		public static readonly Guid ConcreteCHN = new Guid("F34B5E0C-B39E-541A-BF11-040E9045538E");
		public static readonly Guid BoltGradeCHN = new Guid("43A506EE-B52D-57DF-B759-08C8CC073049");
		public static readonly Guid SteelIND = new Guid("4526A20F-D892-5FFE-A6D3-704ECBAF2C94");
		public static readonly Guid ConcreteIND = new Guid("0AF4D90C-6A6D-5192-97BD-923A8B566104");
		public static readonly Guid BoltGradeIND = new Guid("6E1BB797-517A-579A-AF01-DAC575FCC30C");
		public static readonly Guid SteelHKG = new Guid("EF74440A-B6BB-556C-9E3B-7540D7DE7110");
		public static readonly Guid ConcreteHKG = new Guid("01511774-0A6E-5CDC-B65D-526371DDCB77");
		public static readonly Guid BoltGradeHKG = new Guid("3D545DB9-5D89-5CF7-AA2F-E312672F674A");
		public static readonly Guid Timber = new Guid("6E242F56-1565-599B-8150-7E441807D02E");
	}
}
