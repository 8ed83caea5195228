using CI.ApplicationSettings.Concrete;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the factor of the concrete's long-term effects on its compressive strength (the fac that .ModelPopulation, its plain twin, reads from the settings).</summary>
	internal static class SingletonHolder0265
	{
		internal static double Invoke(IConcreteSettings settings)
		{
			return settings.AlphaCc;
		}
	}
}
