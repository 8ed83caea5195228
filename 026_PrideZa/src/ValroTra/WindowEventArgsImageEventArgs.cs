using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;

namespace ValroTra
{
	/// <summary>A holder of the project service: Sets the design working life of the concrete project data (EN 1990), where it keeps one.</summary>
	internal static class WindowEventArgsImageEventArgs
	{
		public static void ToggleVector(IProjectDataConcrete projectData, int years)
		{
			if (projectData is IProjectDataConcreteEc2 ec2)
			{
				ec2.DesignWorkingLife = years;
			}
		}
	}
}
