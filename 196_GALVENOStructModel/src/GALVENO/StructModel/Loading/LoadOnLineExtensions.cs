namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// Values of a line load along its polyline.
	/// </summary>
	public static class LoadOnLineExtensions
	{
		/// <summary>
		/// Gets the load's value at a relative position of its polyline: the linear interpolation
		/// between its begin and end values, zero outside the loaded range.
		/// </summary>
		public static LoadImpulse GetImpulseOnPosition(this ILoadOnLine load, double position)
		{
			double begin = load.RelativeBeginPosition;
			double end = load.RelativeEndPosition;
			if (position < System.Math.Min(begin, end) || position > System.Math.Max(begin, end))
			{
				return new LoadImpulse();
			}

			double t = end == begin ? 0.0 : (position - begin) / (end - begin);
			LoadImpulse b = load.Bimp;
			LoadImpulse e = load.Eimp;
			return new LoadImpulse(b.X + (e.X - b.X) * t, b.Y + (e.Y - b.Y) * t, b.Z + (e.Z - b.Z) * t);
		}
	}
}
