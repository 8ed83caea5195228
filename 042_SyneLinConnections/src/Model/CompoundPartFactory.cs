using System.Linq;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Makes the plates and welds of a compound part (a member and its stub): a new plate goes into
	/// the part's plates under the next free key.
	/// </summary>
	public class CompoundPartFactory : ICompoundPartFactory
	{
		public IPlate CreatePlate(ICompoundConnectionPart assembly = null)
		{
			return Add(new Plate(), assembly, 0);
		}

		public IPlate CreatePlate(IPlate source)
		{
			return new Plate(source);
		}

		public IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly = null)
		{
			return Add(new Plate(source), assembly, 0);
		}

		public IPlate CreatePlate(IPlate source, ICompoundConnectionPart assembly, int id)
		{
			return Add(new Plate(source), assembly, id);
		}

		public IWeld CreateWeld(IWeldable part1, IWeldable part2)
		{
			return new Weld(part1, part2);
		}

		public IWeld CreateAdaptedWeld(WeldUpdateParam newWeldParam)
		{
			return Weld.Create(newWeldParam);
		}

		private static IPlate Add(Plate plate, ICompoundConnectionPart assembly, int id)
		{
			if (assembly == null)
			{
				return plate;
			}

			plate.Assembly = assembly;
			int key = id > 0 ? id : (assembly.Plates.Count == 0 ? 1 : assembly.Plates.Keys.Max() + 1);
			plate.Id = key;
			assembly.Plates[key] = plate;
			return plate;
		}
	}
}
