using CI.ApplicationSettings.Concrete;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the concrete's partial safety factor, persistent and transient situations (the safety factor that .ModelPopulation, its plain twin, reads from the settings).</summary>
	internal static class InstanceHolder0302
	{
		internal static double Invoke(IConcreteSettings settings)
		{
			return settings.GammaCPersistentTransient;
		}
	}
}
