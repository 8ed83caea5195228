namespace GALVENO.Results
{
	/// <summary>
	/// Names a section of an item's results: by its index (UseInx), or by the finite element
	/// (Inx) and node (Inx2) it lies at.
	/// </summary>
	public struct FEMIdent
	{
		public FEMIdent(bool useInx)
			: this(useInx, 0)
		{
		}

		public FEMIdent(bool useInx, int inx)
		{
			this.UseInx = useInx;
			this.Inx = inx;
			this.Inx2 = 0;
		}

		public FEMIdent(FEMIdent source)
		{
			this = source;
		}

		public bool UseInx { get; set; }

		public int Inx { get; set; }

		public int Inx2 { get; set; }
	}
}
