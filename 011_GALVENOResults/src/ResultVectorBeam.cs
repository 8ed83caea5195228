namespace GALVENO.Results
{
	/// <summary>
	/// The six internal forces of a beam at one position: x, y, z the forces along the member's
	/// axes (N, Qy, Qz) and rx, ry, rz the moments about them (Mx, My, Mz).
	/// </summary>
	public class ResultVectorBeam
	{
		public float x;

		public float y;

		public float z;

		public float rx;

		public float ry;

		public float rz;

		public float N
		{
			get { return this.x; }
			set { this.x = value; }
		}

		public float Qy
		{
			get { return this.y; }
			set { this.y = value; }
		}

		public float Qz
		{
			get { return this.z; }
			set { this.z = value; }
		}

		public float Mx
		{
			get { return this.rx; }
			set { this.rx = value; }
		}

		public float My
		{
			get { return this.ry; }
			set { this.ry = value; }
		}

		public float Mz
		{
			get { return this.rz; }
			set { this.rz = value; }
		}
	}
}
