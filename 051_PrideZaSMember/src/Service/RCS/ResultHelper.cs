/*
 * Reads internal forces of one-dimensional members from the solver result files of an analysis
 * model. The constructor opens the files, ReadResult can be called repeatedly while they are open,
 * and Close or Dispose shuts them. For each member element, ReadResult gathers forces from every
 * mapped analysis element. It places each result point at a coordinate measured from the start of
 * that member element.
 */
using System;
using System.Collections.Generic;
using CI.Common;
using GALVENO.Results;
using GALVENO.StructModel.Structure;

namespace PrideZa.SMember.Service.RCS
{
	internal class ResultHelper : IDisposable
	{
		private bool disposed;

		private readonly AnalysisModel.IAnalysisModel analysisModel;

		private readonly SolverK2Files resFiles;

		/// <summary>
		/// Creates new instance of <see cref="ResultHelper"/>
		/// </summary>
		/// <param name="analysisModel">Analysis model to be read</param>
		internal ResultHelper(AnalysisModel.IAnalysisModel analysisModel)
		{
			this.analysisModel = analysisModel;
			this.resFiles = new SolverK2Files();

			this.resFiles.Open(analysisModel);
		}

		/// <summary>
		/// Reads results from result files
		/// </summary>
		/// <param name="member">Member to read results for.</param>
		/// <returns><see cref="Member1DResult"/> for <paramref name="member"/></returns>
		internal Member1DResult ReadResult(IMember1D member)
		{
			var res = new Member1DResult(member);
			// Passed by ref to every read, so one buffer is reused across calls.
			IList<Tuple<float, float[]>> result = null;
			foreach(var element in member.Elements1D)
			{
				var analysisElements = this.analysisModel.ElementMapping.GetFemElements(element.Id);
				var elementResults = Tuple.Create(element, new List<Tuple<double, InternalForce>>() as IList<Tuple<double, InternalForce>>);
				res.ElementResults.Add(elementResults);

				// Coordinates restart at zero for each member element, not at the start of the
				// member.
				double nodeCoordinate = 0.0;
				foreach(var analysisElement in analysisElements)
				{
					this.resFiles.ReadInternalForces(analysisElement, 0, ref result);
					foreach (var nodeResult in result)
					{
						// Item1 is scaled by the analysis element length and offset by the lengths
						// of the elements before it. For example, after elements totalling 2.0, an
						// Item1 of 0.5 on an element of length 1.5 gives 2.75.
						var absoluteCoordinate = nodeCoordinate + (double)nodeResult.Item1 * analysisElement.Length;

						// The six components are passed in the order the file returns them.
						InternalForce internalForce =
						new InternalForce(nodeResult.Item2[0],
											  nodeResult.Item2[1],
											  nodeResult.Item2[2],
											  nodeResult.Item2[3],
											  nodeResult.Item2[4],
											  nodeResult.Item2[5]);

						elementResults.Item2.Add(Tuple.Create(absoluteCoordinate, internalForce));
					}
					nodeCoordinate += analysisElement.Length;
				}
			}
			return res;
		}

		/// <summary>
		/// Closes the result data
		/// </summary>
		internal void Close()
		{
			this.resFiles.Close();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			// The flag makes repeated Dispose calls close the files only once.
			if (!this.disposed)
			{
				if (disposing)
				{
					this.resFiles.Close();
				}

				disposed = true;
			}
		}
	}
}
