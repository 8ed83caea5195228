using CI.Common;

namespace GALVENO.UI.Services.Concrete.ServicePoint.Results
{
	/// <summary>
	/// The row of <see cref="HtmlTablePlainDeformation"/>: a component's initial plane of strain, the
	/// additional one and their sum (a missing plane counts as no strain).
	/// </summary>
	public class PlainDeformationVM
	{
		private readonly PlaneDeformation initial;
		private readonly PlaneDeformation additional;
		private readonly PlaneDeformation total;

		public PlainDeformationVM(PlaneDeformation initial, PlaneDeformation additional)
		{
			this.initial = initial ?? new PlaneDeformation();
			this.additional = additional ?? new PlaneDeformation();
			this.total = new PlaneDeformation(this.initial);
			this.total.Add(this.additional);
		}

		public double EpsXIni => this.initial.EpsX;

		public double EpsXAdd => this.additional.EpsX;

		public double EpsXTot => this.total.EpsX;

		public double EpsYIni => this.initial.EpsY;

		public double EpsYAdd => this.additional.EpsY;

		public double EpsYTot => this.total.EpsY;

		public double EpsZIni => this.initial.EpsZ;

		public double EpsZAdd => this.additional.EpsZ;

		public double EpsZTot => this.total.EpsZ;
	}
}
