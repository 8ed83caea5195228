namespace PrideZa.Structure.Services.CalculationSettings
{
	using GALVENO;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// All calculation settings.
	/// </summary>
	[KnownType(typeof(MeshSettings))]
    [KnownType(typeof(CodeSettingsAS))]
    [KnownType(typeof(CodeSettingsAISC))]
    [KnownType(typeof(CodeSettingsCISC))]
    [KnownType(typeof(CodeSettingsIND))]
    [KnownType(typeof(CodeSettingsCHN))]
    [KnownType(typeof(CodeSettingsSP))]
    [KnownType(typeof(CodeSettingsHKG))]
    [KnownType(typeof(CodeSettingsEN))]
    public class CalculationSettings : ICalculationSettings, ICloneable
	{
		public CalculationSettings() { }

		#region ICalculationSettings

		public ICodeSettings Code { get; set; }
		public IMeshSettings Mesh { get; set; }
        public bool IsFireAnalysis { get; set; } = false;

		/// <summary>
		/// How the member model's members are modelled, and whether its z axis is flipped and its
		/// rotation angle kept (020's ConnectionReducer2 hands both to the model builder's context).
		/// </summary>
		public MemberDimensionalityType DimensionalityType { get; set; }
		public bool FlipZaxisAndRotationAngleNotToggleLCSY { get; set; }

		#endregion ICalculationSettings

		#region ICloneable

		public object Clone()
		{
			CalculationSettings copy = this.MemberwiseClone() as CalculationSettings;
			// Code and Mesh are cloned as well, so the copy shares no settings object with the
			// original. A null Code or Mesh, or one of another type, throws here.
			copy.Code = (this.Code as CodeSettingsBase).Clone() as ICodeSettings;
			copy.Mesh = (this.Mesh as MeshSettings).Clone() as IMeshSettings;

			return copy;
		}

		#endregion ICloneable
	}
}
