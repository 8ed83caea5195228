/*
 * Holds one model item's reaction results per load case and scales them for drawing. SetCoeff
 * stores the larger and smaller magnitudes and a base length midl. ScaleCoefficient and
 * ValueCoefficient then turn result values into drawing lengths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.Results;

namespace GALVENO.Results {
	public class ResultsReactionDrawData3D : IResultsReactionDrawData3D {
		public IModelItem Item { get; set; }

		private Dictionary<int, FunctionValues> listVal = new Dictionary<int, FunctionValues>();

		private double maxCoeff;

		private double minValue;

		private double maxValue;
		//maximální celková délka nejdelšího vektoru reakce

		private double midl;


		public ResultsReactionDrawData3D(IModelItem item) {
			maxCoeff = 1;
			minValue = 1;
			maxValue = 1;
			Item = item;
			this.Points = new List<IPoint3D>();
			this.ListLocalCoordinateSystem = new List<ICoordSystemByVector>();
		}

		/// <summary>
		/// Orders the magnitudes so that maxValue is the larger. Example: midl 2, maxValue -10 and
		/// minValue 4 give maxValue 10, minValue 4 and a scale of 0.2.
		/// </summary>
		public void SetCoeff(double midl, double maxValue, double minValue) {
			if (Math.Abs(maxValue) > Math.Abs(minValue)) {
				this.maxValue = Math.Abs(maxValue);
				this.minValue = Math.Abs(minValue);
			} else {
				this.minValue = Math.Abs(maxValue);
				this.maxValue = Math.Abs(minValue);
			}
			this.midl = midl;
			maxCoeff = midl / Math.Abs(this.maxValue);

		}

		public double ScaleCoefficient {
			get { return maxCoeff; }
		}

		public double ValueCoefficient(double val) {
			// Maps magnitudes from minValue to maxValue linearly onto 0.3 to 1.0 of midl, signed
			// by val. Example with the values above: val 7 gives 0.65 times 2, that is 1.3, and
			// val -7 gives -1.3.
			double num = 0.7 / (maxValue - minValue) * (Math.Abs(val) - minValue) + 0.3;
			if (val > 0) {
				return num * midl;
			}
			return -num * midl;
		}

		class FunctionValues {
			private ArrayList listVal = new ArrayList();

			internal void Add(NodeReactionData val) {
				listVal.Add(val);
			}

			internal int Count => listVal.Count;

			internal void Get(int inx, ref NodeReactionData val) {
				val = (NodeReactionData)listVal[inx];
			}

			internal void Set(int inx, NodeReactionData val) {
				listVal[inx] = val;
			}
		}

		public void AddResults(int Lc, NodeReactionData Val) {
			if (!listVal.TryGetValue(Lc, out var outData)) {
				outData = new FunctionValues();

				listVal.Add(Lc, outData);
			}
			outData.Add(Val);
		}

		public IPoint3D Geometry { get; set; }
		public IList<IPoint3D> Points { get; set; }
		public IList<ICoordSystemByVector> ListLocalCoordinateSystem { get; set; }

		public int NumCase() {
			return listVal.Count;
		}

		public int NumSection(int Lc) {
			listVal.TryGetValue(Lc, out var outData);
			return outData.Count;
		}

		/// <summary>
		/// Val stays null for a load case with no results.
		/// </summary>
		public void GetResults(int Lc, int sec, ref NodeReactionData Val) {
			Val = null;
			listVal.TryGetValue(Lc, out var outData);

			if (outData != null) {
				outData.Get(sec, ref Val);
			}
		}
	}
}
