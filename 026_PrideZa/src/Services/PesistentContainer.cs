/*
 * Plain holder for a list of PersistentConversion items; the list stays null until it is assigned.
 */
namespace PrideZa.Services
{
	using System.Collections.Generic;

	public class PesistentContainer
	{
		private List<PersistentConversion> conversions;

		public PesistentContainer()
		{

		}

		public List<PersistentConversion> Conversions
		{
			get => conversions;
			set => conversions = value;
		}
	}
}
