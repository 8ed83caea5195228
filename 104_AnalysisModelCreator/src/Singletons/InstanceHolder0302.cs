using CI.ApplicationSettings.Concrete;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.11): the concrete's partial safety factor, persistent and transient situations (the safety factor that .10, its plain twin, reads from the settings).</summary>
	internal static class InstanceHolder0302
	{
		internal static double Invoke(IConcreteSettings settings)
		{
			return settings.GammaCPersistentTransient;
		}
	}
}
