using System;
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.DRDesignCalculator;
using Xunit;

namespace Tests
{
	public class DrdSolverPipeTests
	{
		private sealed class ProgressLog : IWsCallback
		{
			public readonly List<Tuple<double, string>> Reports = new List<Tuple<double, string>>();

			public event EventHandler CancellationEvent { add { } remove { } }

			public void RaiseProgress(double percent, string message) => Reports.Add(Tuple.Create(percent, message));

			public void RaiseProgress(double percent, string message, string iteration) => Reports.Add(Tuple.Create(percent, message));

			public void RaiseHeader(string header) { }

			public void RaiseException(string function, Exception e) { }

			public void RaiseException(string function, string message) { }
		}

		// The topology optimization's pipe relays the solver's iteration and volume fraction to
		// the plug-in as text only (no percentage).
		[Fact]
		public void TopologyPipeReportsTheSolversIterationAndVolumeFraction()
		{
			var log = new ProgressLog();
			var pipe = new SolverPipeControlTopo("drd-topo", log);

			pipe.Notify("<IterationPlastificationData><Value>7</Value></IterationPlastificationData>");
			pipe.Notify("<TopoVolumeFractionData><Value>0.45</Value></TopoVolumeFractionData>");

			Assert.Equal(2, log.Reports.Count);
			Assert.True(double.IsNaN(log.Reports[1].Item1));
			string[] lines = log.Reports[1].Item2.Split('\n');
			Assert.Equal("Number of iterations: 007", lines[1]);
			Assert.Equal("0.45", lines[3]);
		}
	}
}
