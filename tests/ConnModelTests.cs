using System.Collections.Generic;
using System.Windows;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionCheck.CodeSpecificCalculations;
using SyneLin.Connections.Model;
using SyneLin.Connections.Param;
using Xunit;

namespace Tests
{
	public class ConnModelTests
	{
		// The Australian code takes each edge distance of a bolt less half the hole plus half the
		// bolt, and limits it by the distance to the nearest other bolt less the hole plus half the
		// bolt: a 20 mm bolt in a 22 mm hole with edges of 40 and 61 mm and bolts 66 and 70 mm away
		// bears over 39 and 54 mm; a bolt without distances bears over none.
		[Fact]
		public void AustralianBoltBearingDistancesAreEdgesLimitedByTheNearestBolt()
		{
			var distances = new BoltBearingDistances();
			distances.BoltEdgeDistances.Add(7, new List<double> { 40, 61 });
			distances.BoltInterDistances.Add(7, new List<double> { 70, 66 });
			var properties = new ConnectorProperties { Diameter = 20, BoreHole = 22 };
			IBoltBearingDistancesCalculator calculator = new BoltBearingCalculatorAUS();

			Assert.Equal(new List<double> { 39, 54 }, calculator.GetCodeSpecificBoltBearingDistances(distances, new Bolt(7, properties)));
			Assert.Empty(calculator.GetCodeSpecificBoltBearingDistances(distances, new Bolt(8, properties)));
		}

		private class Bolt : IConnector
		{
			public Bolt(int uniqueId, IConnectorProperties properties)
			{
				UniqueId = uniqueId;
				Properties = properties;
			}

			public int UniqueId { get; }
			public string Name => "B" + UniqueId;
			public double Length => 0;
			public Point PositionInGrid => new Point();
			public IConnectorProperties Properties { get; }
		}
	}
}
