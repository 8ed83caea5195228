using GALVENO.Analysis;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	/// <summary>
	/// Makes the input loads that the section builders add to a section's setup.
	/// </summary>
	public static class InputLoadBuilder
	{
		/// <summary>
		/// A new input load of the load type and combination type at the time: <see cref="InputLoad.CreateInputLoad"/>.
		/// </summary>
		public static InputLoad CreateInputLoad(LoadType loadType, CombinationType combiType, double time)
		{
			return InputLoad.CreateInputLoad(loadType, combiType, time);
		}
	}
}
