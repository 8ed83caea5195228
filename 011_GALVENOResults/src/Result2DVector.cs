namespace GALVENO.Results
{
	/// <summary>
	/// The internal forces of a 2D element at one of its nodes for one load case: membrane forces, moments
	/// and shear forces, in the order the solver's file holds them. A value: each copy stands alone.
	/// </summary>
	public struct Result2DVector
	{
		public float Nx { get; set; }

		public float Ny { get; set; }

		public float Nxy { get; set; }

		public float Mx { get; set; }

		public float My { get; set; }

		public float Mxy { get; set; }

		public float Qx { get; set; }

		public float Qy { get; set; }

		public void Set(float nx, float ny, float nxy, float mx, float my, float mxy, float qx, float qy)
		{
			Nx = nx;
			Ny = ny;
			Nxy = nxy;
			Mx = mx;
			My = my;
			Mxy = mxy;
			Qx = qx;
			Qy = qy;
		}
	}
}
