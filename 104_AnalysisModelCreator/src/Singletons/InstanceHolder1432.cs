using CI.ApplicationSettings.Concrete;

namespace Singletons
{
	/// <summary>Holder of 104's material diagrams (StructuralAnalysisDispatch.MaterialDiagrams): the reinforcement's partial safety factor (persistent and transient situations).</summary>
	internal static partial class InstanceHolder1432
	{
		internal static double Invoke(IConcreteSettings settings)
		{
			return settings.GammaSPersistentTransient;
		}
	}
}
