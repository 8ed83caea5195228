/*
 * Pairs a type string with a ConcreteInfoViewModel; both are assigned only inside this assembly.
 */
namespace PrideZa.SMember.ViewModels
{
	internal sealed class ConcreteNLAInfoViewModel
	{
		public string Type { get; internal set; }

		public ConcreteInfoViewModel Info { get; internal set; }
	}
}
