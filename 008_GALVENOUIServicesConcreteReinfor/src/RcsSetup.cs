namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
	/// <summary>The section check's drawing settings.</summary>
	public static class RcsSetup
	{
		/// <summary>The settings a reinforced section is drawn with when nothing else is set.</summary>
		public static ReinfSectDrawingSetup DefaultSetup()
		{
			return new ReinfSectDrawingSetup();
		}
	}
}
