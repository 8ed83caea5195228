namespace SyneLin.OpenModel.Parameters
{
	/// <summary>
	/// A value of a <see cref="NumberGroups"/> and how many times it repeats.
	/// </summary>
	public class ValueCount
	{
		public double Value { get; set; }

		public int Count { get; set; }

		public static ValueCount Create(double value, int count = 1)
		{
			return new ValueCount { Value = value, Count = count };
		}
	}
}
