using System.Collections.Generic;
using CI.GraphicModel.Mesh;
using GALVENO.UI.Presentation2D.Mesh.IsoBand;
using Xunit;

namespace Tests
{
	public class IsoBandAveragingTests
	{
		private static ElementValues Element(params NodeValue[] nodes)
		{
			var values = new ElementValues();
			for (int i = 0; i < nodes.Length; i++)
			{
				values.SetValue(i, nodes[i]);
			}
			return values;
		}

		// 163's isoband presenter averages a node shared by two elements over both (2 and 4 give 3 in
		// each), keeps a node of one element as it is, and reports the smallest and largest value
		// with their elements.
		[Fact]
		public void SharedNodeTakesTheMeanOfItsElements()
		{
			ElementValues first = Element(new NodeValue(7, 2), new NodeValue(8, 1));
			ElementValues second = Element(new NodeValue(7, 4), new NodeValue(9, 9));
			var values = new Dictionary<int, ElementValuesBase> { { 1, first }, { 2, second } };
			int minId = 0, maxId = 0;
			double min = double.MaxValue, max = double.MinValue;

			IsoBandPresenter2D.AverageTheValuesInNodes(values, 3, ref minId, ref min, ref maxId, ref max);

			Assert.Equal(new[] { 3.0, 1.0 }, first.Values);
			Assert.Equal(new[] { 3.0, 9.0 }, second.Values);
			Assert.Equal(1.0, min);
			Assert.Equal(1, minId);
			Assert.Equal(9.0, max);
			Assert.Equal(2, maxId);
		}
	}
}
