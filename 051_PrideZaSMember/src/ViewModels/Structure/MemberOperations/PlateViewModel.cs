/*
 * Pairs a plate with a display name.
 */
using SyneLin.Connections.Model;

namespace PrideZa.SMember.ViewModels.Structure.MemberOperations
{
	public class PlateViewModel
	{
		public IPlate Plate { get; set; }

		public string DisplayName { get; set; }
	}
}
