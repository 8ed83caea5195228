namespace GALVENO.Services.Concrete.SectionModel
{
	/// <summary>
	/// Tells which kind of section component an id belongs to, and how component kinds relate.
	/// </summary>
	public static class CssCompModelAttributeHelper
	{
		/// <summary>Ids of tendons start here.</summary>
		private const int FirstTendonId = 10000;

		/// <summary>Ids of reinforcement bars start here.</summary>
		private const int FirstBarId = 20000;

		/// <summary>
		/// Gives the kind of the component of an id: reinforcement from 20000, tendon from 10000,
		/// concrete below.
		/// </summary>
		public static CssCompModelAttribute AtributeAccordingToId(int idComponent)
		{
			if (idComponent >= FirstBarId)
			{
				return CssCompModelAttribute.Reinforcement;
			}

			return idComponent >= FirstTendonId ? CssCompModelAttribute.Tendon : CssCompModelAttribute.Concrete;
		}

		/// <summary>
		/// Returns true when <paramref name="attribute"/> names at least one kind and every kind it
		/// names is in <paramref name="set"/>.
		/// </summary>
		public static bool IsSubset(this CssCompModelAttribute attribute, CssCompModelAttribute set)
		{
			return attribute != CssCompModelAttribute.None && (attribute & set) == attribute;
		}
	}
}
