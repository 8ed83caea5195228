namespace GALVENO.Services.Concrete.ServicePoint.Results.SIA
{
	/// <summary>
	/// The capacity of a section for its ULS combinations (SIA 262 4.3.2): per combination a
	/// <see cref="ResULSDiagramCapacityOneCombiSIA"/>.
	/// </summary>
	public class ResULSDiagramCapacitySIA : ResULSDiagramCapacity
	{
		public ResULSDiagramCapacitySIA()
		{
		}

		/// <summary>An empty result of the calculator, to which the results of several extremes are added.</summary>
		public ResULSDiagramCapacitySIA(System.Guid calculatorId)
		{
			this.CalculatorId = calculatorId;
		}
	}
}
