namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// Copies of the structure's items.
	/// </summary>
	public static class StructureFactory
	{
		/// <summary>
		/// Copies stirrups into others: name, diameter, material, member, element, a copy of the
		/// shape and copies of the runs. The target keeps its id.
		/// </summary>
		public static void CopyRebarStirrups(IRebarStirrups source, IRebarStirrups target)
		{
			if (source == null || target == null)
			{
				return;
			}

			target.Name = source.Name;
			target.Diameter = source.Diameter;
			target.Material = source.Material;
			target.RebarAllocationElement = source.RebarAllocationElement;
			target.ParentElement = source.ParentElement;
			target.Shape = source.Shape == null ? null : new RebarShape(source.Shape);
			target.Patterns.Clear();
			foreach (IRebarStirrupPattern pattern in source.Patterns)
			{
				target.Patterns.Add(CopyPattern(pattern));
			}
		}

		private static IRebarStirrupPattern CopyPattern(IRebarStirrupPattern source)
		{
			RebarStirrupPattern copy = new RebarStirrupPattern();
			copy.Alignment = source.Alignment;
			copy.Distance = source.Distance;
			copy.StartLocation = source.StartLocation;
			copy.EndLocation = source.EndLocation;
			copy.Relative = source.Relative;
			copy.StartOffset = source.StartOffset;
			copy.IsSmoothened = source.IsSmoothened;
			copy.IsAbsoluteCoordinates = source.IsAbsoluteCoordinates;
			copy.UnitCoordinateStart = source.UnitCoordinateStart;
			copy.UnitCoordinateEnd = source.UnitCoordinateEnd;
			RebarStirrupPattern full = source as RebarStirrupPattern;
			if (full != null)
			{
				copy.IsFirst = full.IsFirst;
				copy.Direction = full.Direction;
			}

			return copy;
		}
	}
}
