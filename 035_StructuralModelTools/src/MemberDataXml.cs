namespace StructuralModelTools
{
	/// <summary>
	/// A rib member as the XML import reads it: what it is attached to at its ends, the slab it
	/// carries, its eccentricities and the dimensions of its section.
	/// </summary>
	public class MemberDataXml
	{
		private int startAttachedMember;
		private int startAttachedSlab;
		private int endAttachedMember;
		private int endAttachedSlab;
		private double ribEccX;
		private double ribEccY;
		private double slabDepth;

		/// <summary>The width of the rib's web.</summary>
		public double Width { get; set; }

		/// <summary>The height of the rib.</summary>
		public double Height { get; set; }

		/// <summary>The effective width of the slab the rib carries.</summary>
		public double SlabWidth { get; set; }

		/// <summary>The eccentricity of the rib against its slab.</summary>
		public double Eccentricity { get; set; }

		/// <summary>The thickness of the rib's top flange.</summary>
		public double TopFlangeThickness { get; set; }

		/// <summary>The thickness of the rib's bottom flange.</summary>
		public double BottomFlangeThickness { get; set; }

		/// <summary>True when the rib's section is asymmetric on both sides.</summary>
		public bool IsDoubleAsym { get; set; }

		public void SetStartAttachedMember(int member)
		{
			this.startAttachedMember = member;
		}

		public void SetStartAttachedSlab(int slab)
		{
			this.startAttachedSlab = slab;
		}

		public void SetEndAttachedMember(int member)
		{
			this.endAttachedMember = member;
		}

		public void SetEndAttachedSlab(int slab)
		{
			this.endAttachedSlab = slab;
		}

		/// <summary>
		/// The number of the rib's ends that rest on something: the start when a member or a slab
		/// is attached there, and the same for the end.
		/// </summary>
		public int GetNumberOfSuppPlates()
		{
			int count = 0;
			if (this.startAttachedMember != 0 || this.startAttachedSlab != 0)
			{
				count++;
			}
			if (this.endAttachedMember != 0 || this.endAttachedSlab != 0)
			{
				count++;
			}
			return count;
		}

		public void SetRibEccX(double ecc)
		{
			this.ribEccX = ecc;
		}

		public void SetRibEccY(double ecc)
		{
			this.ribEccY = ecc;
		}

		public void SetSlabDepth(double depth)
		{
			this.slabDepth = depth;
		}
	}
}
