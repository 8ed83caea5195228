namespace GALVENO.Services.Concrete.ServicePoint.Results.Ec2
{
	/// <summary>
	/// The capacity of a section for its ULS combinations (EN 1992-1-1 6.1): per combination the
	/// resisting forces on the ray of the design forces and the design forces' share of them.
	/// </summary>
	public class ResULSDiagramCapacityEC2 : ResULSDiagramCapacity
	{

		/// <summary>Creates an empty check.</summary>
		public ResULSDiagramCapacityEC2()
		{
		}

		/// <summary>Creates an empty check of the calculator.</summary>
		public ResULSDiagramCapacityEC2(System.Guid calculatorId)
		{
			this.CalculatorId = calculatorId;
		}
	}
}
