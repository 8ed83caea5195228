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

		// The names the model importers read the same components by: the normal force, the
		// shears and the moments (Nxx, Vxx, Mxy; Mxx, Myy, Mzz), and the shear (S) and bending
		// moment (H) pairs about the member's y and z axes.
		public float Nxx { get => this.x; set => this.x = value; }

		public float Vxx { get => this.y; set => this.y = value; }

		public float Mxy { get => this.z; set => this.z = value; }

		public float Mxx { get => this.rx; set => this.rx = value; }

		public float Myy { get => this.ry; set => this.ry = value; }

		public float Mzz { get => this.rz; set => this.rz = value; }

		public float Sx { get => this.y; set => this.y = value; }

		public float Sy { get => this.z; set => this.z = value; }

		public float Hx { get => this.ry; set => this.ry = value; }

		public float Hy { get => this.rz; set => this.rz = value; }
	}
}
