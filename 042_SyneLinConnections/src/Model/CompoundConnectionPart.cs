using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A part made of plates (a member or its stub), with the welds between its own plates.
	/// </summary>
	public abstract class CompoundConnectionPart : ConnectionPartBase, ICompoundConnectionPart
	{
		protected CompoundConnectionPart(ICompoundPartFactory factory)
		{
			Factory = factory ?? new CompoundPartFactory();
		}

		public ICompoundPartFactory Factory { get; }

		public IDictionary<int, IWeld> InternalWelds { get; set; } = new Dictionary<int, IWeld>();

		public IDictionary<int, IPlate> Plates { get; set; } = new Dictionary<int, IPlate>();

		public IDictionary<int, IRebar> Rebars { get; set; } = new Dictionary<int, IRebar>();

		public bool IsUncoiled { get; set; }

		public IList<IUncoiledSegment> UncoiledSegments { get; set; } = new List<IUncoiledSegment>();

		public bool IsAnyCutBegin { get; set; }

		public bool IsAnyCutEnd { get; set; }

		public IPlate GetPlate(int key)
		{
			Plates.TryGetValue(key, out IPlate plate);
			return plate;
		}

		/// <summary>
		/// The plate at the position in the order of the keys.
		/// </summary>
		public IPlate GetIndexPlate(int key)
		{
			return Plates.OrderBy(p => p.Key).Select(p => p.Value).ElementAtOrDefault(key);
		}

		public void RemoveWeld(IWeld weld)
		{
			foreach (var key in InternalWelds.Where(w => w.Value == weld).Select(w => w.Key).ToList())
			{
				InternalWelds.Remove(key);
			}
		}
	}
}
