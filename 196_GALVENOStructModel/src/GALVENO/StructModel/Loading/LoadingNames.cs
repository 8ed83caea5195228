namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// The other names under which the analysis model's builders read the loads.
	/// </summary>
	public static class LoadingNames
	{
		extension(ILoadOnLine load)
		{
			/// <summary>The load's impulse at its beginning.</summary>
			public LoadImpulse ImpulseBegin => load.Bimp;

			/// <summary>The load's impulse at its end.</summary>
			public LoadImpulse ImpulseEnd => load.Eimp;
		}
	}
}
