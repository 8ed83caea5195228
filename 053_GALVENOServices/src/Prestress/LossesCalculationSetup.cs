using GALVENO.Services.Setup;

namespace GALVENO.Services.Prestress
{
	/// <summary>
	/// The setup of a short-term losses' calculation; by default the tendon is divided at most
	/// every 0.3 m and wherever its tangent turns by more than one degree.
	/// </summary>
	public class LossesCalculationSetup : ILossesCalculationSetup
	{
		public CountryCode Code { get; set; } = CountryCode.ECEN;

		public NationalAnnexCode Annex { get; set; } = NationalAnnexCode.EN;

		public GALVENO.Services.Setup.Concrete.Ec2.EC2CodeType CodeType { get; set; }

		public double DeltaAngle { get; set; } = System.Math.PI / 180.0;

		public double MaxLength { get; set; } = 0.3;

		public double RelaxationValue { get; set; }

		public void SetBreakPoint(double maxLength)
		{
			this.MaxLength = maxLength;
		}
	}
}
