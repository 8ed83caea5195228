namespace GALVENO.Analysis
{
	/// <summary>
	/// What a kind of section model says of the section's state.
	/// </summary>
	public static class ReinfSectModelTypeExtensions
	{
		/// <summary>Whether the model is the cracked one (the long-term cracked serviceability model).</summary>
		public static bool IsCracked(this ReinfSectModelType modelType)
		{
			return modelType == ReinfSectModelType.SLSCollCracked;
		}
	}
}
