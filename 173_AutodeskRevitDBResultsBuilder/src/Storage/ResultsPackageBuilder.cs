using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
	/// <summary>
	/// Builder that gathers result series in memory and hands them to the package on Finish. The
	/// package supplies the measurement indexes. The builder only fills resultsTree and the
	/// property trees, and it can be finished once.
	/// </summary>
	public class ResultsPackageBuilder
	{
		bool finished = false;
		CreationMode creationMode = CreationMode.modeUnknown;
		internal ResultsStatus? resultsStatus = null;
		internal ResultsPackage package = null;
		/// <summary>
		/// Keyed by element id, then by load case id. Each ESData maps a measurement index to one
		/// series of values. Series that share an element and load case also share one pair of
		/// direction vectors.
		/// </summary>
		internal Dictionary<int, Dictionary<int, ESData>> resultsTree = new Dictionary<int, Dictionary<int, ESData>>();
		internal Dictionary<int, BarProperties> barPropertiesTree = new Dictionary<int, BarProperties>();
		internal Dictionary<int, SurfaceProperties> surfacePropertiesTree = new Dictionary<int, SurfaceProperties>();
		/// <summary>
		/// Only code inside the assembly creates builders. The creation mode is passed unchanged to
		/// the package when Finish runs.
		/// </summary>
		internal ResultsPackageBuilder(ResultsPackage analysis, CreationMode builderMode)
		{
			this.creationMode = builderMode;
			this.package = analysis;
		}

		/// <summary>
		/// Uses the default directions, global X and the zero vector. The line counts are only kept
		/// when valueIndex is one of the line domain measurements.
		/// </summary>
		internal void AddDataSeries(ElementId element, ElementId loadCase, Int32 valueIndex, IEnumerable<double> values, IEnumerable<int> linesNumbers) => AddDataSeries(element, loadCase, valueIndex, values, XYZ.BasisX, XYZ.Zero, linesNumbers);

		internal void AddDataSeries(ElementId element, ElementId loadCase, Int32 valueIndex, IEnumerable<double> values) => AddDataSeries(element, loadCase, valueIndex, values, XYZ.BasisX, XYZ.Zero, new List<int>());

		internal void AddDataSeries(ElementId element, ElementId loadCase, int valueIndex, IEnumerable<double> values, XYZ directionX, XYZ directionZ) => AddDataSeries(element, loadCase, valueIndex, values, directionX, directionZ, new List<int>());

		/// <summary>
		/// Stores one series under element, load case and measurement. Calling again with the same
		/// triple replaces the earlier series. The values are copied into a new list, so later
		/// changes to the caller's sequence do not reach the tree.
		/// </summary>
		internal void AddDataSeries(ElementId element, ElementId loadCase, int valueIndex, IEnumerable<double> values, XYZ directionX, XYZ directionZ, IEnumerable<int> linesNumbers)
		{
			// A null loadCase files the series under the package's load-case-independent id. No
			// load case ElementId is needed for it.
			int theLoadCase = ResultsPackage.loadCaseIndependentId;
			if (loadCase != null)
				theLoadCase = loadCase.IntegerValue;

			if (!resultsTree.ContainsKey(element.IntegerValue))
			{
				resultsTree.Add(element.IntegerValue, new Dictionary<int, ESData>());
			}

			if (!resultsTree[element.IntegerValue].ContainsKey(theLoadCase))
			{
				resultsTree[element.IntegerValue].Add(theLoadCase, new ESData());
			}

			if (!resultsTree[element.IntegerValue][theLoadCase].data.ContainsKey(valueIndex))
			{
				resultsTree[element.IntegerValue][theLoadCase].data.Add(valueIndex, new List<double>(values));
			}
			else
			{
				// The last write wins for a given measurement. Series are never appended to one
				// another.
				resultsTree[element.IntegerValue][theLoadCase].data[valueIndex] = new List<double>(values);
			}
			// These are written on every call, including calls through the overloads that pass
			// global X and the zero vector. So the directions that stick are the ones from the
			// last series added for this element and load case.
			resultsTree[element.IntegerValue][theLoadCase].directionX = directionX;
			resultsTree[element.IntegerValue][theLoadCase].directionZ = directionZ;
			// An empty linesNumbers leaves any counts stored earlier as they were. A non-empty one
			// replaces them only for the line domain measurements below.
			if(linesNumbers.Count() > 0)
			{
				// Counts that arrive with XL, YL or ZL give the number of nodes in each surface
				// line for the load coordinates.
				if(valueIndex == package.GetMeasurementIndex(DomainResultType.XL.ToString(), MeasurementResultType.Domain) || valueIndex == package.GetMeasurementIndex(DomainResultType.YL.ToString(), MeasurementResultType.Domain) || valueIndex == package.GetMeasurementIndex(DomainResultType.ZL.ToString(), MeasurementResultType.Domain))
				{
					resultsTree[element.IntegerValue][theLoadCase].loadsLengths = new List<int>(linesNumbers);
				}
				// Counts that arrive with XR, YR or ZR are the reaction counterpart. They are kept
				// apart from loadsLengths, so loads and reactions can use different line splits.
				if (valueIndex == package.GetMeasurementIndex(DomainResultType.XR.ToString(), MeasurementResultType.Domain) || valueIndex == package.GetMeasurementIndex(DomainResultType.YR.ToString(), MeasurementResultType.Domain) || valueIndex == package.GetMeasurementIndex(DomainResultType.ZR.ToString(), MeasurementResultType.Domain))
				{
					resultsTree[element.IntegerValue][theLoadCase].reacsLengths = new List<int>(linesNumbers);
				}
			}
		}

		#region Public

		/// <summary>
		/// Add a measurement to the package.
		/// In case the measurement is already defined (same name), exception will be thrown.
		/// Some measurements may already be defined by the API.
		/// </summary>
		/// <param name="name">Measurement name which will be used in the results package.</param>
		/// <param name="unitType">The unit of result, determines the units convertion between packages</param>
		/// <param name="displayUnitType">Units used to display results in Revit</param>
		public void AddMeasurement(string name, MeasurementResultType measurementResultType, UnitType unitType, DisplayUnitType displayUnitType, MeasurementDependencyType dependencyType)
		{
			// A name is unique only together with its result type. The same name can be registered
			// once per MeasurementResultType.
			int measurementIndex = package.FindMeasurementIndex(name, measurementResultType);
			if (measurementIndex >= 0)
			{
				throw new ArgumentException("Measurement of specified name and result type already exists.");
			}

			package.measurements.Add(new MeasurementDescription(name, displayUnitType, unitType, measurementResultType, dependencyType));
		}

		/// <summary>
		/// Kept for older callers. These measurements default to load-case dependent, so setting
		/// them later needs a load case.
		/// </summary>
		[Obsolete("Use the same function with full parameter list.")]
		public void AddMeasurement(string name, MeasurementResultType measurementResultType, UnitType unitType, DisplayUnitType displayUnitType) => AddMeasurement(name, measurementResultType, unitType, displayUnitType, MeasurementDependencyType.LoadCaseDependent);

		/// <summary>
		/// Set password for the results package.
		/// The password can only be changed before the package is built.
		/// </summary>
		public void SetPassword(string password)
		{
			// Once a password is set, it can only be set again to the same value. Any other value
			// throws.
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			if (package.Password != "" && package.Password != password)
			{
				throw new InvalidOperationException("Password cannot be changed.");
			}
			else
			{
				package.Password = password;
			}
		}

		/// <summary>
		/// Finishes the package creation. After this call, the initial results package contains the data from the builder.
		/// </summary>
		public ResultsPackage Finish()
		{
			// Finish runs once. The tree is swapped for an empty one below, so a second run would
			// hand over no data.
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}

			// Provider packages complete through package.Finish. Others are written to ES storage
			// together with resultsStatus, which is null unless SetResultsStatus was called.
			if (package.IsProviderPackage)
			{
				package.Finish(resultsTree, creationMode);
			}
			else
			{
				package.FlushToESStorage(resultsTree, creationMode, resultsStatus);
			}

			// After this, every Set... metadata method throws. The data setters do not check the
			// flag. What they add goes into the fresh tree and is not handed over.
			finished = true;
			resultsTree = new Dictionary<int, Dictionary<int, ESData>>();
			return package;
		}

		#endregion

		#region Obsolete functions

		/// <summary>
		/// Set results of a linear elements (bar or cable).
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case. Can be null for measurement independent of load case</param>
		/// <param name="measurementName">Name of the measurement. Measurements can be defined with the AddMeasurement function.</param>
		/// <param name="values">An array with a value for each one of load points</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		[Obsolete("Use SetArbitraryResult instead.")]
		public void SetBarResult(ElementId elementId, ElementId loadId, string measurementName, IEnumerable<double> values)
		{
			// Same behaviour as SetArbitraryResult, including the need for a registered domain X
			// measurement.
			SetArbitraryResult(elementId, loadId, measurementName, values);
		}

		#endregion


		/// <summary>
		/// Set results of a linear elements (bar or cable).
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case. Can be null for measurement independent of load case</param>
		/// <param name="resultType">The measurement that was added already to the package using AddMeasurement</param>
		/// <param name="values">An array with a value for each one of load points</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>

		public void SetBarResult(ElementId elementId, ElementId loadId, LinearResultType resultType, IEnumerable<double> values) => SetArbitraryResult(elementId, loadId, resultType.ToString(), values);

		/// <summary>
		/// Set results of a point on a bar or cable.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case. Can be null for measurement independent of load case</param>
		/// <param name="resultType">The measurement that was added already to the package using AddMeasurement</param>
		/// <param name="values">An array with a value for each one of load points</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		public void SetBarResult(ElementId elementId, ElementId loadId, DomainResultType resultType, IEnumerable<double> values) => SetArbitraryResult(elementId, loadId, resultType.ToString(), values);

		/// <summary>
		/// The enum member's name is used as the measurement name. It must match a measurement
		/// already known to the package.
		/// </summary>
		public void SetSurfaceResult(ElementId elementId, ElementId loadId, SurfaceResultType resultType, IEnumerable<double> values) => SetArbitraryResult(elementId, loadId, resultType.ToString(), values);

		public void SetSurfaceResult(ElementId elementId, ElementId loadId, DomainResultType resultType, IEnumerable<double> values) => SetArbitraryResult(elementId, loadId, resultType.ToString(), values);

		/// <summary>
		/// Set results of a linear elements (bar or cable).
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case. Can be null for measurement independent of load case</param>
		/// <param name="measurementName">Name of the measurement. Measurements can be defined with the AddMeasurement function.</param>
		/// <param name="values">An array with a value for each one of load points</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		public void SetArbitraryResult(ElementId elementId, ElementId loadId, string measurementName, IEnumerable<double> values)
		{
			// Arbitrary results need the domain X measurement to be registered first. Without it,
			// this throws before the measurement name is even looked up.
			int domainIdx = package.FindMeasurementIndex(DomainResultType.X.ToString(), MeasurementResultType.Domain);
			if (domainIdx < 0)
			{
				throw new InvalidOperationException("Domain not defined yet.");
			}
			
			// This lookup takes the name without a result type, unlike AddMeasurement, which
			// checks name and type together.
			int measurementIdx = package.FindMeasurementIndex(measurementName);

			if (measurementIdx < 0)
			{
				throw new ArgumentException("Specified measurementName doesn't exist.");
			}
			
			// Only load-case dependent measurements are validated. For the other dependency types,
			// a null loadId is filed under the load-case-independent id.
			switch (package.measurements[measurementIdx].DependencyType)
			{
				case MeasurementDependencyType.Unknown:
					break;
				case MeasurementDependencyType.LoadCaseDependent:
					// An explicit InvalidElementId is refused here just like null.
					if (loadId == null || loadId == ElementId.InvalidElementId)
						throw new ArgumentException("Measurement of name '" + measurementName + "' is load case dependent, thus the loadId parameter can not be null.");
					break;
				case MeasurementDependencyType.LoadCaseIndependent:
					break;
				case MeasurementDependencyType.Any:
					break;
			}

			// The series goes in through the default overload, so this element and load case get
			// global X and zero as their stored directions.
			AddDataSeries(elementId, loadId, measurementIdx, values);
		}

		/// <summary>
		/// Set results values in the analysis.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case.</param>
		/// <param name="values">Linare results by points, containing xns in the load points locations, and value arrays for each demanded value.</param>
		public void SetBarResults(ElementId elementId, ElementId loadId, BarResultsBase values)
		{
			// Node results are checked first. A value that is neither of the two handled types
			// ends in the ArgumentException at the end.
			var fenceResultsValues = values as BarResultsByPoints;
			var nodesResultsBase = values as BarResultsInNodes;
			if(nodesResultsBase != null)
			{
				// Two passes over the points. The first finds which components appear on at least
				// one node, so a series is stored only for those.
				IList<BarNodeResults> nodesResults = nodesResultsBase.resultPoints;
				List<double> xns = new List<double>(nodesResults.Count);
				bool reactionXDefined = false;
				bool reactionYDefined = false;
				bool reactionZDefined = false;
				bool reactionMxDefined = false;
				bool reactionMyDefined = false;
				bool reactionMzDefined = false;
				bool loadXDefined = false;
				bool loadYDefined = false;
				bool loadZDefined = false;
				foreach(BarNodeResults node in nodesResults)
				{
					if (!reactionXDefined && node.ReactionFx.HasValue)
						reactionXDefined = true;
					if (!reactionYDefined && node.ReactionFy.HasValue)
						reactionYDefined = true;
					if (!reactionZDefined && node.ReactionFz.HasValue)
						reactionZDefined = true;
					if (!reactionMxDefined && node.ReactionMx.HasValue)
						reactionMxDefined = true;
					if (!reactionMyDefined && node.ReactionMy.HasValue)
						reactionMyDefined = true;
					if (!reactionMzDefined && node.ReactionMz.HasValue)
						reactionMzDefined = true;
					if (!loadXDefined && node.LoadX.HasValue)
						loadXDefined = true;
					if (!loadYDefined && node.LoadY.HasValue)
						loadYDefined = true;
					if (!loadZDefined && node.LoadZ.HasValue)
						loadZDefined = true;
				}
				// Lists for components that never appear stay null. Every guarded Add and
				// AddDataSeries below depends on the same flag.
				List<double> reactionFx = reactionXDefined ? new List<double>(nodesResults.Count) : null;
				List<double> reactionFy = reactionYDefined ? new List<double>(nodesResults.Count) : null;
				List<double> reactionFz = reactionZDefined ? new List<double>(nodesResults.Count) : null;
				List<double> reactionMx = reactionMxDefined ? new List<double>(nodesResults.Count) : null;
				List<double> reactionMy = reactionMyDefined ? new List<double>(nodesResults.Count) : null;
				List<double> reactionMz = reactionMzDefined ? new List<double>(nodesResults.Count) : null;
				List<double> loadX = loadXDefined ? new List<double>(nodesResults.Count) : null;
				List<double> loadY = loadYDefined ? new List<double>(nodesResults.Count) : null;
				List<double> loadZ = loadZDefined ? new List<double>(nodesResults.Count) : null;
				// Each defined series gets exactly one entry per node, in node order, so index i
				// lines up with xns[i]. A node that lacks a component that other nodes have
				// contributes 0. Example: three nodes with ReactionFx only on the second give [0,
				// 5, 0].
				foreach(BarNodeResults node in nodesResults)
				{
					xns.Add(node.X);
					if (reactionXDefined)
						reactionFx.Add(node.ReactionFx.GetValueOrDefault());
					if (reactionYDefined)
						reactionFy.Add(node.ReactionFy.GetValueOrDefault());
					if (reactionZDefined)
						reactionFz.Add(node.ReactionFz.GetValueOrDefault());
					if (reactionMxDefined)
						reactionMx.Add(node.ReactionMx.GetValueOrDefault());
					if (reactionMyDefined)
						reactionMy.Add(node.ReactionMy.GetValueOrDefault());
					if (reactionMzDefined)
						reactionMz.Add(node.ReactionMz.GetValueOrDefault());
					if (loadXDefined)
						loadX.Add(node.LoadX.GetValueOrDefault());
					if (loadYDefined)
						loadY.Add(node.LoadY.GetValueOrDefault());
					if (loadZDefined)
						loadZ.Add(node.LoadZ.GetValueOrDefault());
				}
				// The node positions go to the XN domain measurement. Point values use the X
				// domain, so the two kinds of bar results keep separate coordinate series.
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.XN.ToString(), MeasurementResultType.Domain),
					xns);
				// Node reactions and point loads are looked up as VectorBar measurements. The same
				// names used as Bar measurements would give different indexes.
				if (reactionXDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionFx.ToString(), MeasurementResultType.VectorBar),
						reactionFx);
				if (reactionYDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionFy.ToString(), MeasurementResultType.VectorBar),
						reactionFy);
				if (reactionZDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionFz.ToString(), MeasurementResultType.VectorBar),
						reactionFz);
				if (reactionMxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionMx.ToString(), MeasurementResultType.VectorBar),
						reactionMx);
				if (reactionMyDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionMy.ToString(), MeasurementResultType.VectorBar),
						reactionMy);
				if (reactionMzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReactionMz.ToString(), MeasurementResultType.VectorBar),
						reactionMz);
				if (loadXDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.PointLoadX.ToString(), MeasurementResultType.VectorBar),
						loadX);
				if (loadYDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.PointLoadY.ToString(), MeasurementResultType.VectorBar),
						loadY);
				if (loadZDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.PointLoadZ.ToString(), MeasurementResultType.VectorBar),
						loadZ);
			}
			else if(fenceResultsValues != null)
			{
				// Point results follow the same two-pass pattern. Components present on no point
				// are left out entirely rather than stored as zeros.
				IList<BarPointResults> fenceResults = fenceResultsValues.resultPoints;
				List<double> xns = new List<double>(fenceResults.Count);
				bool fxDefined = false;
				bool fyDefined = false;
				bool fzDefined = false;
				bool loadXDefined = false;
				bool loadYDefined = false;
				bool loadZDefined = false;
				bool mxDefined = false;
				bool myDefined = false;
				bool mzDefined = false;
				bool uxDefined = false;
				bool uyDefined = false;
				bool uzDefined = false;
				bool smaxDefined = false;
				bool sminDefined = false;
				bool smaxmyDefined = false;
				bool smaxmzDefined = false;
				bool sminmyDefined = false;
				bool sminmzDefined = false;
				bool sfxDefined = false;
				bool reductionCoefficientDefined = false;
				bool reactionXDefined = false;
				bool reactionYDefined = false;
				bool reactionZDefined = false;
				foreach (BarPointResults res in fenceResults)
				{
					if (!fxDefined && res.Fx.HasValue)
						fxDefined = true;
					if (!fyDefined && res.Fy.HasValue)
						fyDefined = true;
					if (!fzDefined && res.Fz.HasValue)
						fzDefined = true;
					if (!loadXDefined && res.LoadX.HasValue)
						loadXDefined = true;
					if (!loadYDefined && res.LoadY.HasValue)
						loadYDefined = true;
					if (!loadZDefined && res.LoadZ.HasValue)
						loadZDefined = true;
					if (!mxDefined && res.Mx.HasValue)
						mxDefined = true;
					if (!myDefined && res.My.HasValue)
						myDefined = true;
					if (!mzDefined && res.Mz.HasValue)
						mzDefined = true;
					if (!uxDefined && res.Ux.HasValue)
						uxDefined = true;
					if (!uyDefined && res.Uy.HasValue)
						uyDefined = true;
					if (!uzDefined && res.Uz.HasValue)
						uzDefined = true;
					if (!smaxDefined && res.Smax.HasValue)
						smaxDefined = true;
					if (!sminDefined && res.Smin.HasValue)
						sminDefined = true;
					if (!smaxmyDefined && res.SmaxMy.HasValue)
						smaxmyDefined = true;
					if (!smaxmzDefined && res.SmaxMz.HasValue)
						smaxmzDefined = true;
					if (!sminmyDefined && res.SminMy.HasValue)
						sminmyDefined = true;
					if (!sminmzDefined && res.SminMz.HasValue)
						sminmzDefined = true;
					if (!sfxDefined && res.SFx.HasValue)
						sfxDefined = true;
					if (!reductionCoefficientDefined && res.ReductionCoefficient.HasValue)
						reductionCoefficientDefined = true;
					if (!reactionXDefined && res.ReactionX.HasValue)
						reactionXDefined = true;
					if (!reactionYDefined && res.ReactionY.HasValue)
						reactionYDefined = true;
					if (!reactionZDefined && res.ReactionZ.HasValue)
						reactionZDefined = true;
				}
				List<double> fx = fxDefined ? new List<double>(fenceResults.Count) : null;
				List<double> fy = fyDefined ? new List<double>(fenceResults.Count) : null;
				List<double> fz = fzDefined ? new List<double>(fenceResults.Count) : null;
				List<double> loadX = loadXDefined ? new List<double>(fenceResults.Count) : null;
				List<double> loadY = loadYDefined ? new List<double>(fenceResults.Count) : null;
				List<double> loadZ = loadZDefined ? new List<double>(fenceResults.Count) : null;
				List<double> mx = mxDefined ? new List<double>(fenceResults.Count) : null;
				List<double> my = myDefined ? new List<double>(fenceResults.Count) : null;
				List<double> mz = mzDefined ? new List<double>(fenceResults.Count) : null;
				List<double> ux = uxDefined ? new List<double>(fenceResults.Count) : null;
				List<double> uy = uyDefined ? new List<double>(fenceResults.Count) : null;
				List<double> uz = uzDefined ? new List<double>(fenceResults.Count) : null;
				List<double> smax = smaxDefined ? new List<double>(fenceResults.Count) : null;
				List<double> smin = sminDefined ? new List<double>(fenceResults.Count) : null;
				List<double> smaxmy = smaxmyDefined ? new List<double>(fenceResults.Count) : null;
				List<double> smaxmz = smaxmzDefined ? new List<double>(fenceResults.Count) : null;
				List<double> sminmy = sminmyDefined ? new List<double>(fenceResults.Count) : null;
				List<double> sminmz = sminmzDefined ? new List<double>(fenceResults.Count) : null;
				List<double> sfx = sfxDefined ? new List<double>(fenceResults.Count) : null;
				List<double> reductionCoefficient = reductionCoefficientDefined ? new List<double>(fenceResults.Count) : null;
				List<double> reactionX = reactionXDefined ? new List<double>(fenceResults.Count) : null;
				List<double> reactionY = reactionYDefined ? new List<double>(fenceResults.Count) : null;
				List<double> reactionZ = reactionZDefined ? new List<double>(fenceResults.Count) : null;
				// Missing values become 0 so every stored series has one entry per point, aligned
				// with xns. Example: four points with Mz on points 1 and 3 give [Mz1, 0, Mz3, 0].
				foreach (BarPointResults res in fenceResults)
				{
					xns.Add(res.X);
					if (fxDefined)
						fx.Add(res.Fx.GetValueOrDefault());
					if (fyDefined)
						fy.Add(res.Fy.GetValueOrDefault());
					if (fzDefined)
						fz.Add(res.Fz.GetValueOrDefault());
					if (loadXDefined)
						loadX.Add(res.LoadX.GetValueOrDefault());
					if (loadYDefined)
						loadY.Add(res.LoadY.GetValueOrDefault());
					if (loadZDefined)
						loadZ.Add(res.LoadZ.GetValueOrDefault());
					if (mxDefined)
						mx.Add(res.Mx.GetValueOrDefault());
					if (myDefined)
						my.Add(res.My.GetValueOrDefault());
					if (mzDefined)
						mz.Add(res.Mz.GetValueOrDefault());
					if (uxDefined)
						ux.Add(res.Ux.GetValueOrDefault());
					if (uyDefined)
						uy.Add(res.Uy.GetValueOrDefault());
					if (uzDefined)
						uz.Add(res.Uz.GetValueOrDefault());
					if (smaxDefined)
						smax.Add(res.Smax.GetValueOrDefault());
					if (sminDefined)
						smin.Add(res.Smin.GetValueOrDefault());
					if (smaxmyDefined)
						smaxmy.Add(res.SmaxMy.GetValueOrDefault());
					if (smaxmzDefined)
						smaxmz.Add(res.SmaxMz.GetValueOrDefault());
					if (sminmyDefined)
						sminmy.Add(res.SminMy.GetValueOrDefault());
					if (sminmzDefined)
						sminmz.Add(res.SminMz.GetValueOrDefault());
					if (sfxDefined)
						sfx.Add(res.SFx.GetValueOrDefault());
					if (reductionCoefficientDefined)
						reductionCoefficient.Add(res.ReductionCoefficient.GetValueOrDefault());
					if (reactionXDefined)
						reactionX.Add(res.ReactionX.GetValueOrDefault());
					if (reactionYDefined)
						reactionY.Add(res.ReactionY.GetValueOrDefault());
					if (reactionZDefined)
						reactionZ.Add(res.ReactionZ.GetValueOrDefault());
				}
				// The positions along the bar go to the X domain measurement, the same one
				// SetArbitraryResult requires.
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.X.ToString(), MeasurementResultType.Domain),
					xns);
				if (fxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Fx.ToString(), MeasurementResultType.Bar),
						fx);
				if (fyDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Fy.ToString(), MeasurementResultType.Bar),
						fy);
				if (fzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Fz.ToString(), MeasurementResultType.Bar),
						fz);
				// LoadX, LoadY and LoadZ on points are stored as line loads. They are kept apart
				// from the point loads used for node results.
				if (loadXDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineLoadX.ToString(), MeasurementResultType.Bar),
						loadX);
				if (loadYDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineLoadY.ToString(), MeasurementResultType.Bar),
						loadY);
				if (loadZDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineLoadZ.ToString(), MeasurementResultType.Bar),
						loadZ);
				if (mxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Mx.ToString(), MeasurementResultType.Bar),
						mx);
				if (myDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.My.ToString(), MeasurementResultType.Bar),
						my);
				if (mzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Mz.ToString(), MeasurementResultType.Bar),
						mz);
				if (uxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Ux.ToString(), MeasurementResultType.Bar),
						ux);
				if (uyDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Uy.ToString(), MeasurementResultType.Bar),
						uy);
				if (uzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Uz.ToString(), MeasurementResultType.Bar),
						uz);
				if (smaxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Smax.ToString(), MeasurementResultType.Bar),
						smax);
				if (sminDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.Smin.ToString(), MeasurementResultType.Bar),
						smin);
				if (smaxmyDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.SmaxMy.ToString(), MeasurementResultType.Bar),
						smaxmy);
				if (smaxmzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.SmaxMz.ToString(), MeasurementResultType.Bar),
						smaxmz);
				if (sminmyDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.SminMy.ToString(), MeasurementResultType.Bar),
						sminmy);
				if (sminmzDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.SminMz.ToString(), MeasurementResultType.Bar),
						sminmz);
				if (sfxDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.SFx.ToString(), MeasurementResultType.Bar),
						sfx);
				if (reductionCoefficientDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.ReductionCoefficient.ToString(), MeasurementResultType.Bar),
						reductionCoefficient);
				// The point reaction components are stored as line reactions of the bar.
				if (reactionXDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineReactionX.ToString(), MeasurementResultType.Bar),
						reactionX);
				if (reactionYDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineReactionY.ToString(), MeasurementResultType.Bar),
						reactionY);
				if (reactionZDefined)
					AddDataSeries(elementId, loadId,
						package.GetMeasurementIndex(LinearResultType.LineReactionZ.ToString(), MeasurementResultType.Bar),
						reactionZ);
			}
			else
			{
				// Reached when values is null or of any other BarResultsBase type.
				throw new ArgumentException("Only the BarResultsByFences and BarResultsByPoints input parametes sre implemented in this version.");
			}
		}

		/// <summary>
		/// Set results values for the surface lines.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case.</param>
		/// <param name="surfaceLines">Lists of surface nodes results, as coordinates XYZ, LoadXYZ and ReactanceXYZ lists. Lists are optional, i.e. if set to null the values are missing.</param>
		public void SetSurfaceResults(ElementId elementId, ElementId loadId, IEnumerable<SurfaceLineResults> surfaceLines)
		{
			// Flattens all surface lines into one node list. Each line's node count is kept so the
			// lines can be split apart again.
			bool loadXDefined = false;
			bool loadYDefined = false;
			bool loadZDefined = false;
			bool reactionXDefined = false;
			bool reactionYDefined = false;
			bool reactionZDefined = false;
			int numberOfNodes = 0;
			// surfaceLines is enumerated three times, here, in the fill loop and for the line
			// counts. It must give the same items in the same order each time.
			foreach (SurfaceLineResults line in surfaceLines)
			{
				numberOfNodes += line.lineNodeResults.Count;
				foreach (var node in line.lineNodeResults)
				{
					if (!loadXDefined && node.LoadX.HasValue)
						loadXDefined = true;
					if (!loadYDefined && node.LoadY.HasValue)
						loadYDefined = true;
					if (!loadZDefined && node.LoadZ.HasValue)
						loadZDefined = true;
					if (!reactionXDefined && node.ReactionX.HasValue)
						reactionXDefined = true;
					if (!reactionYDefined && node.ReactionY.HasValue)
						reactionYDefined = true;
					if (!reactionZDefined && node.ReactionZ.HasValue)
						reactionZDefined = true;
				}
			}

			// Coordinates are always collected. They are stored further down only if some load or
			// reaction component exists.
			List<double> xL = new List<double>(numberOfNodes);
			List<double> yL = new List<double>(numberOfNodes);
			List<double> zL = new List<double>(numberOfNodes);
			List<double> lx = loadXDefined ? new List<double>(numberOfNodes) : null;
			List<double> ly = loadYDefined ? new List<double>(numberOfNodes) : null;
			List<double> lz = loadZDefined ? new List<double>(numberOfNodes) : null;
			List<double> rx = reactionXDefined ? new List<double>(numberOfNodes) : null;
			List<double> ry = reactionYDefined ? new List<double>(numberOfNodes) : null;
			List<double> rz = reactionZDefined ? new List<double>(numberOfNodes) : null;
			// Missing components become 0 so every list keeps one entry per node across all lines.
			foreach (SurfaceLineResults line in surfaceLines)
				foreach (var node in line.lineNodeResults)
				{
					xL.Add(node.X);
					yL.Add(node.Y);
					zL.Add(node.Z);
					if (loadXDefined)
						lx.Add(node.LoadX.GetValueOrDefault());
					if (loadYDefined)
						ly.Add(node.LoadY.GetValueOrDefault());
					if (loadZDefined)
						lz.Add(node.LoadZ.GetValueOrDefault());
					if (reactionXDefined)
						rx.Add(node.ReactionX.GetValueOrDefault());
					if (reactionYDefined)
						ry.Add(node.ReactionY.GetValueOrDefault());
					if (reactionZDefined)
						rz.Add(node.ReactionZ.GetValueOrDefault());
				}
			if (loadXDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineLoadX.ToString(), MeasurementResultType.LineSurface),
					lx);
			if (loadYDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineLoadY.ToString(), MeasurementResultType.LineSurface),
					ly);
			if (loadZDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineLoadZ.ToString(), MeasurementResultType.LineSurface),
					lz);
			if (reactionXDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineReactionX.ToString(), MeasurementResultType.LineSurface),
					rx);
			if (reactionYDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineReactionY.ToString(), MeasurementResultType.LineSurface),
					ry);
			if (reactionZDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.LineReactionZ.ToString(), MeasurementResultType.LineSurface),
					rz);
			// The node count of each line, in order. Example: lines with 3 and 4 nodes give [3,
			// 4], and the flattened lists then hold 7 entries.
			List<int> linesNumbers = new List<int>(surfaceLines.Select(l=>l.lineNodeResults.Count));
			// Load coordinates are stored only when a load component exists. The counts go with
			// ZL, the only call that passes them, and end up in loadsLengths.
			if (loadXDefined || loadYDefined || loadZDefined)
			{
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.XL.ToString(), MeasurementResultType.Domain),
					xL);
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.YL.ToString(), MeasurementResultType.Domain),
					yL);
				// This is the only call in this group that passes linesNumbers, since
				// AddDataSeries keeps the counts only for the line domain measurements.
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.ZL.ToString(), MeasurementResultType.Domain),
					zL, linesNumbers);
			}
			// Reactions reuse the same coordinate lists under the XR, YR and ZR measurements, and
			// their counts land in reacsLengths. When both loads and reactions exist, both sets
			// hold the same coordinates and counts.
			if (reactionXDefined || reactionYDefined || reactionZDefined)
			{
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.XR.ToString(), MeasurementResultType.Domain),
					xL);
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.YR.ToString(), MeasurementResultType.Domain),
					yL);
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.ZR.ToString(), MeasurementResultType.Domain),
					zL, linesNumbers);
			}
		}

		/// <summary>
		/// Set results values ion the model.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case.</param>
		/// <param name="values">Lists of surface results, as coordinates XYZ, load, reactions, moments, stresses and membrane forces. Lists are optional, i.e. if set to null the values are missing.</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		public void SetSurfaceResults(ElementId elementId, ElementId loadId, SurfaceResults values)
		{
			// Finite-element point results use the same presence scan. X, Y and Z are always
			// collected and stored.
			IList<SurfacePointResults> surfaceResults = values.Values;
			bool fxxDefined = false;
			bool fyyDefined = false;
			bool fxyDefined = false;
			bool mxxDefined = false;
			bool myyDefined = false;
			bool mxyDefined = false;
			bool uxDefined = false;
			bool uyDefined = false;
			bool uzDefined = false;
			bool rxDefined = false;
			bool ryDefined = false;
			bool rzDefined = false;
			bool qxxDefined = false;
			bool qyyDefined = false;
			bool sxxDefined = false;
			bool syyDefined = false;
			bool sxyDefined = false;
			bool txxDefined = false;
			bool tyyDefined = false;

			foreach (SurfacePointResults res in surfaceResults)
			{
				if (!fxxDefined && res.Fxx.HasValue)
					fxxDefined = true;
				if (!fyyDefined && res.Fyy.HasValue)
					fyyDefined = true;
				if (!fxyDefined && res.Fxy.HasValue)
					fxyDefined = true;
				if (!mxxDefined && res.Mxx.HasValue)
					mxxDefined = true;
				if (!myyDefined && res.Myy.HasValue)
					myyDefined = true;
				if (!mxyDefined && res.Mxy.HasValue)
					mxyDefined = true;
				if (!uxDefined && res.UX.HasValue)
					uxDefined = true;
				if (!uyDefined && res.UY.HasValue)
					uyDefined = true;
				if (!uzDefined && res.UZ.HasValue)
					uzDefined = true;
				if (!rxDefined && res.RX.HasValue)
					rxDefined = true;
				if (!ryDefined && res.RY.HasValue)
					ryDefined = true;
				if (!rzDefined && res.RZ.HasValue)
					rzDefined = true;
				if (!qxxDefined && res.Qxx.HasValue)
					qxxDefined = true;
				if (!qyyDefined && res.Qyy.HasValue)
					qyyDefined = true;
				if (!sxxDefined && res.Sxx.HasValue)
					sxxDefined = true;
				if (!syyDefined && res.Syy.HasValue)
					syyDefined = true;
				if (!sxyDefined && res.Sxy.HasValue)
					sxyDefined = true;
				if (!txxDefined && res.Txx.HasValue)
					txxDefined = true;
				if (!tyyDefined && res.Tyy.HasValue)
					tyyDefined = true;
			}
			List<double> x = new List<double>(surfaceResults.Count);
			List<double> y = new List<double>(surfaceResults.Count);
			List<double> z = new List<double>(surfaceResults.Count);
			List<double> fxx = fxxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> fyy = fyyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> fxy = fxyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> mxx = mxxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> myy = myyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> mxy = mxyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> ux = uxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> uy = uyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> uz = uzDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> rx = rxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> ry = ryDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> rz = rzDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> qxx = qxxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> qyy = qyyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> sxx = sxxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> syy = syyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> sxy = sxyDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> txx = txxDefined ? new List<double>(surfaceResults.Count) : null;
			List<double> tyy = tyyDefined ? new List<double>(surfaceResults.Count) : null;
			// Missing components become 0 to keep each stored list aligned with the x, y and z
			// coordinates by index.
			foreach (SurfacePointResults res in surfaceResults)
			{
				x.Add(res.X);
				y.Add(res.Y);
				z.Add(res.Z);
				if (fxxDefined)
					fxx.Add(res.Fxx.GetValueOrDefault());
				if (fyyDefined)
					fyy.Add(res.Fyy.GetValueOrDefault());
				if (fxyDefined)
					fxy.Add(res.Fxy.GetValueOrDefault());
				if (mxxDefined)
					mxx.Add(res.Mxx.GetValueOrDefault());
				if (myyDefined)
					myy.Add(res.Myy.GetValueOrDefault());
				if (mxyDefined)
					mxy.Add(res.Mxy.GetValueOrDefault());
				if (uxDefined)
					ux.Add(res.UX.GetValueOrDefault());
				if (uyDefined)
					uy.Add(res.UY.GetValueOrDefault());
				if (uzDefined)
					uz.Add(res.UZ.GetValueOrDefault());
				if (rxDefined)
					rx.Add(res.RX.GetValueOrDefault());
				if (ryDefined)
					ry.Add(res.RY.GetValueOrDefault());
				if (rzDefined)
					rz.Add(res.RZ.GetValueOrDefault());
				if (qxxDefined)
					qxx.Add(res.Qxx.GetValueOrDefault());
				if (qyyDefined)
					qyy.Add(res.Qyy.GetValueOrDefault());
				if (sxxDefined)
					sxx.Add(res.Sxx.GetValueOrDefault());
				if (syyDefined)
					syy.Add(res.Syy.GetValueOrDefault());
				if (sxyDefined)
					sxy.Add(res.Sxy.GetValueOrDefault());
				if (txxDefined)
					txx.Add(res.Txx.GetValueOrDefault());
				if (tyyDefined)
					tyy.Add(res.Tyy.GetValueOrDefault());
			}
			if (fxxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Fxx.ToString(), MeasurementResultType.Surface),
					fxx);
			if (fyyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Fyy.ToString(), MeasurementResultType.Surface),
					fyy);
			if (fxyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Fxy.ToString(), MeasurementResultType.Surface),
					fxy);
			if (mxxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Mxx.ToString(), MeasurementResultType.Surface),
					mxx);
			if (myyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Myy.ToString(), MeasurementResultType.Surface),
					myy);
			if (mxyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Mxy.ToString(), MeasurementResultType.Surface),
					mxy);
			if (uxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.UX.ToString(), MeasurementResultType.Surface),
					ux);
			if (uyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.UY.ToString(), MeasurementResultType.Surface),
					uy);
			if (uzDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.UZ.ToString(), MeasurementResultType.Surface),
					uz);
			if (rxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.RX.ToString(), MeasurementResultType.Surface),
					rx);
			if (ryDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.RY.ToString(), MeasurementResultType.Surface),
					ry);
			if (rzDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.RZ.ToString(), MeasurementResultType.Surface),
					rz);
			if (qxxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Qxx.ToString(), MeasurementResultType.Surface),
					qxx);
			if (qyyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Qyy.ToString(), MeasurementResultType.Surface),
					qyy);
			if (sxxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Sxx.ToString(), MeasurementResultType.Surface),
					sxx);
			if (syyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Syy.ToString(), MeasurementResultType.Surface),
					syy);
			if (sxyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Sxy.ToString(), MeasurementResultType.Surface),
					sxy);
			if (txxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Txx.ToString(), MeasurementResultType.Surface),
					txx);
			if (tyyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.Tyy.ToString(), MeasurementResultType.Surface),
					tyy);
			// X and Y go through the default overload, which leaves global X and zero as the
			// shared directions. The Z series must stay last: it writes the real local axes, and
			// any series added after it would reset them.
			AddDataSeries(elementId, loadId,
				package.GetMeasurementIndex(DomainResultType.X.ToString(), MeasurementResultType.Domain),
				x);
			AddDataSeries(elementId, loadId,
				package.GetMeasurementIndex(DomainResultType.Y.ToString(), MeasurementResultType.Domain),
				y);
			// When the caller gives no orientation, the local axes are taken from the element's
			// analytical model. The global X and Z axes are used when none can be found.
			if (values.DirectionX.IsZeroLength() && values.DirectionZ.IsZeroLength())
			{
				XYZ directionX = XYZ.BasisX;
				XYZ directionZ = XYZ.BasisZ;
				// A non-analytical element is swapped for its analytical model. An element that is
				// missing or has no model keeps the global axes.
				var thisElement = package.resultsAccess.doc.GetElement(elementId);
				if (thisElement != null)
				{
					if (!(thisElement is Autodesk.Revit.DB.Structure.AnalyticalModel))
						thisElement = thisElement.GetAnalyticalModel();
					if (thisElement is Autodesk.Revit.DB.Structure.AnalyticalModel analyticalModel)
					{
						// GetLocalCoordinateSystem can throw a Revit ApplicationException. That
						// case falls back to the global axes instead of aborting the whole call.
						try
						{
							var thisCS = analyticalModel.GetLocalCoordinateSystem();
							if (thisCS != null)
							{
								directionX = thisCS.BasisX;
								directionZ = thisCS.BasisZ;
							}
						}
						catch (Autodesk.Revit.Exceptions.ApplicationException)
						{
							directionX = XYZ.BasisX;
							directionZ = XYZ.BasisZ;
						}
					}
				}
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.Z.ToString(), MeasurementResultType.Domain),
					z, directionX, directionZ);
			}
			else
			{
				// The direction vectors the caller supplied are stored as given. The fallback
				// above runs only when both are zero length.
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(DomainResultType.Z.ToString(), MeasurementResultType.Domain),
					z, values.DirectionX, values.DirectionZ);
			}
		}

		/// <summary>
		/// Set results values in the surface finit element nodes.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case.</param>
		/// <param name="points">Lists of surface nodes results, as coordinates XYZ, LoadXYZ and ReactanceXYZ lists. Lists are optional, i.e. if set to null the values are missing.</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		public void SetSurfaceResults(ElementId elementId, ElementId loadId, ICollection<SurfaceNodeResults> points)
		{
			// Node results on a surface follow the same presence scan. The XN, YN and ZN
			// coordinates are always stored, even when no component exists.
			bool reactionFxDefined = false;
			bool reactionFyDefined = false;
			bool reactionFzDefined = false;
			bool loadXDefined = false;
			bool loadYDefined = false;
			bool loadZDefined = false;
			bool reactionMxDefined = false;
			bool reactionMyDefined = false;
			bool reactionMzDefined = false;
			foreach (SurfaceNodeResults node in points)
			{
				if (!reactionFxDefined && node.ReactionFx.HasValue)
					reactionFxDefined = true;
				if (!reactionFyDefined && node.ReactionFy.HasValue)
					reactionFyDefined = true;
				if (!reactionFzDefined && node.ReactionFz.HasValue)
					reactionFzDefined = true;
				if (!reactionMxDefined && node.ReactionMx.HasValue)
					reactionMxDefined = true;
				if (!reactionMyDefined && node.ReactionMy.HasValue)
					reactionMyDefined = true;
				if (!reactionMzDefined && node.ReactionMz.HasValue)
					reactionMzDefined = true;
				if (!loadXDefined && node.LoadX.HasValue)
					loadXDefined = true;
				if (!loadYDefined && node.LoadY.HasValue)
					loadYDefined = true;
				if (!loadZDefined && node.LoadZ.HasValue)
					loadZDefined = true;
			}
			List<double> xn = new List<double>(points.Count);
			List<double> yn = new List<double>(points.Count);
			List<double> zn = new List<double>(points.Count);
			List<double> reactionFx = reactionFxDefined ? new List<double>(points.Count) : null;
			List<double> reactionFy = reactionFyDefined ? new List<double>(points.Count) : null;
			List<double> reactionFz = reactionFzDefined ? new List<double>(points.Count) : null;
			List<double> loadX = loadXDefined ? new List<double>(points.Count) : null;
			List<double> loadY = loadYDefined ? new List<double>(points.Count) : null;
			List<double> loadZ = loadZDefined ? new List<double>(points.Count) : null;
			List<double> reactionMx = reactionMxDefined ? new List<double>(points.Count) : null;
			List<double> reactionMy = reactionMyDefined ? new List<double>(points.Count) : null;
			List<double> reactionMz = reactionMzDefined ? new List<double>(points.Count) : null;
			// Each defined component gets one value per point, in the order points enumerates. A
			// missing value becomes 0.
			foreach (SurfaceNodeResults node in points)
			{
				xn.Add(node.X);
				yn.Add(node.Y);
				zn.Add(node.Z);
				if (reactionFxDefined)
					reactionFx.Add(node.ReactionFx.GetValueOrDefault());
				if (reactionFyDefined)
					reactionFy.Add(node.ReactionFy.GetValueOrDefault());
				if (reactionFzDefined)
					reactionFz.Add(node.ReactionFz.GetValueOrDefault());
				if (reactionMxDefined)
					reactionMx.Add(node.ReactionMx.GetValueOrDefault());
				if (reactionMyDefined)
					reactionMy.Add(node.ReactionMy.GetValueOrDefault());
				if (reactionMzDefined)
					reactionMz.Add(node.ReactionMz.GetValueOrDefault());
				if (loadXDefined)
					loadX.Add(node.LoadX.GetValueOrDefault());
				if (loadYDefined)
					loadY.Add(node.LoadY.GetValueOrDefault());
				if (loadZDefined)
					loadZ.Add(node.LoadZ.GetValueOrDefault());
			}
			// These are looked up as VectorSurface measurements, separate from the Surface and
			// LineSurface ones used above.
			if (reactionFxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionFX.ToString(), MeasurementResultType.VectorSurface),
					reactionFx);
			if (reactionFyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionFY.ToString(), MeasurementResultType.VectorSurface),
					reactionFy);
			if (reactionFzDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionFZ.ToString(), MeasurementResultType.VectorSurface),
					reactionFz);
			if (loadXDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.PointLoadX.ToString(), MeasurementResultType.VectorSurface),
					loadX);
			if (loadYDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.PointLoadY.ToString(), MeasurementResultType.VectorSurface),
					loadY);
			if (loadZDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.PointLoadZ.ToString(), MeasurementResultType.VectorSurface),
					loadZ);
			if (reactionMxDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionMX.ToString(), MeasurementResultType.VectorSurface),
					reactionMx);
			if (reactionMyDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionMY.ToString(), MeasurementResultType.VectorSurface),
					reactionMy);
			if (reactionMzDefined)
				AddDataSeries(elementId, loadId,
					package.GetMeasurementIndex(SurfaceResultType.ReactionMZ.ToString(), MeasurementResultType.VectorSurface),
					reactionMz);
			// The coordinates are stored last. The directions end up as global X and zero, since
			// every call here uses the default overload.
			AddDataSeries(elementId, loadId,
				package.GetMeasurementIndex(DomainResultType.XN.ToString(), MeasurementResultType.Domain),
				xn);
			AddDataSeries(elementId, loadId,
				package.GetMeasurementIndex(DomainResultType.YN.ToString(), MeasurementResultType.Domain),
				yn);
			AddDataSeries(elementId, loadId,
				package.GetMeasurementIndex(DomainResultType.ZN.ToString(), MeasurementResultType.Domain),
				zn);
		}

		/// <summary>
		/// Set results of a arbitrary elements.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="loadId">ElementId of the load case. Can be null for measurement independent of load case.</param>
		/// <param name="measurementName">Name of the measurement. Measurements can be defined with the AddMeasurement function.</param>
		/// <param name="values">An array with a value for each one of node</param>
		/// <exception cref="System.Exception">Throws an exception when measurement is load case dependent, and loadId is null</exception>
		public void SetNodeResult(ElementId elementId, ElementId loadId, string measurementName, XYZ values)
		{
			// Unlike SetArbitraryResult, this does not require the domain X measurement to be
			// registered.
			int measurementIdx = package.FindMeasurementIndex(measurementName);

			if (measurementIdx < 0)
			{
				throw new ArgumentException("Specified measurementName doesn't exist.");
			}
			// Same dependency rule as SetArbitraryResult. Only load-case dependent measurements
			// reject a null or invalid loadId.
			switch (package.measurements[measurementIdx].DependencyType)
			{
				case MeasurementDependencyType.Unknown:
					break;
				case MeasurementDependencyType.LoadCaseDependent:
					if (loadId == null || loadId == ElementId.InvalidElementId)
						throw new ArgumentException("Measurement of name '" + measurementName + "' is load case dependent, thus the loadId parameter can not be null.");
					break;
				case MeasurementDependencyType.LoadCaseIndependent:
					break;
				case MeasurementDependencyType.Any:
					break;
			}
			// The vector is stored as a three-value series in X, Y, Z order. It replaces any
			// earlier series for the same measurement.
			AddDataSeries(elementId, loadId, measurementIdx, new List<double>() { values.X, values.Y, values.Z });
		}

		/// <summary>
		/// Set results values in the analysis node.
		/// </summary>
		/// <param name="elementId">ElementId of the analytica model with the results results</param>
		/// <param name="loadId">ElementId of the load case</param>
		/// <param name="result">Nodal results, optionally force, moment or reaction, displacement and stress</param>
		public void SetNodeResults(ElementId elementId, ElementId loadId, NodeResults result)
		{
			// All four vectors are built up front. Each is stored only if at least one of its
			// components is set, and unset components become 0. Example: only Fz = 12 gives Force
			// [0, 0, 12].
			List<double> resultForce = new List<double>() { result.Fx.GetValueOrDefault(), result.Fy.GetValueOrDefault(), result.Fz.GetValueOrDefault() };
			List<double> resultMoment = new List<double>() { result.Mx.GetValueOrDefault(), result.My.GetValueOrDefault(), result.Mz.GetValueOrDefault() };
			List<double> resultDisplacement = new List<double>() { result.Ux.GetValueOrDefault(), result.Uy.GetValueOrDefault(), result.Uz.GetValueOrDefault() };
			List<double> resultRotation = new List<double>() { result.Rx.GetValueOrDefault(), result.Ry.GetValueOrDefault(), result.Rz.GetValueOrDefault() };
			// No load case check is made here. A null loadId is filed under the
			// load-case-independent id.
			if (result.Fx.HasValue || result.Fy.HasValue || result.Fz.HasValue)
				AddDataSeries(elementId, loadId, package.GetMeasurementIndex(NodeResultType.Force.ToString(), MeasurementResultType.Vector), resultForce);
			if (result.Mx.HasValue || result.My.HasValue || result.Mz.HasValue)
				AddDataSeries(elementId, loadId, package.GetMeasurementIndex(NodeResultType.Moment.ToString(), MeasurementResultType.Vector), resultMoment);
			if (result.Ux.HasValue || result.Uy.HasValue || result.Uz.HasValue)
				AddDataSeries(elementId, loadId, package.GetMeasurementIndex(NodeResultType.Displacement.ToString(), MeasurementResultType.Vector), resultDisplacement);
			if (result.Rx.HasValue || result.Ry.HasValue || result.Rz.HasValue)
				AddDataSeries(elementId, loadId, package.GetMeasurementIndex(NodeResultType.Rotation.ToString(), MeasurementResultType.Vector), resultRotation);
		}
		
		#region Add r4 required fields to the package
		/// <summary>
		/// Set creation time for the results package.
		/// The creation time can only be changed before the package is built.
		/// </summary>
		public void SetCreationTime(DateTimeOffset creationTime)
		{
			// Each metadata setter below is passed through to the package, and every one is
			// refused once Finish has run.
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetCreationTime(creationTime);
		}

		/// <summary>
		/// Set vendor id for the results package.
		/// The vendor id can only be changed before the package is built.
		/// </summary>
		public void SetVendorId(string vendorId)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetVendorId(vendorId);
		}

		/// <summary>
		/// Set vendor description for the results package.
		/// The vendor description can only be changed before the package is built.
		/// </summary>
		public void SetVendorDescription(string vendorDescription)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetVendorDescription(vendorDescription);
		}

		/// <summary>
		/// Set model name for the results package.
		/// The model name can only be changed before the package is built.
		/// </summary>
		public void SetModelName(string modelName)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetModelName(modelName);
		}

		/// <summary>
		/// Set model info for the results package.
		/// The model info can only be changed before the package is built.
		/// </summary>
		public void SetModelInfo(string modelInfo)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetModelInfo(modelInfo);
		}

		/// <summary>
		/// Set analysis info for the results package.
		/// The analysis info can only be changed before the package is built.
		/// </summary>
		public void SetAnalysisInfo(string analysisInfo)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetAnalysisInfo(analysisInfo);
		}

		/// <summary>
		/// Set provider name for the results package.
		/// The provider name can only be changed before the package is built.
		/// </summary>
		public void SetProviderName(string providerName)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetProviderName(providerName);
		}

		/// <summary>
		/// Set analysis name for the results package.
		/// The analysis name can only be changed before the package is built.
		/// </summary>
		public void SetAnalysisName(string analysisName)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetAnalysisName(analysisName);
		}

		/// <summary>
		/// Set description for the results package.
		/// The description can only be changed before the package is built.
		/// </summary>
		public void SetDescription(string description)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetDescription(description);
		}

		/// <summary>
		/// Set the package model id for the results package.
		/// The package model id is created by the results provider plugin, to be able to identify the model
		/// the packge is created from.
		/// The package model can only be changed before the package is built.
		/// </summary>
		public void SetModelId(System.Guid id)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetModelId(id);
		}

		/// <summary>
		/// Set the phase id to the results package.
		/// The phase id can only be changed before the package is built.
		/// </summary>
		public void SetPhaseId(ElementId phaseId)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetPhaseId(phaseId);
		}

		/// <summary>
		/// Set the design option id to the results package.
		/// The design option id can only be changed before the package is built.
		/// </summary>
		public void SetDesignOptionId(ElementId designOptionId)
		{
			if (finished)
			{
				throw new InvalidOperationException("Results package already finished.");
			}
			package.SetDesignOptionId(designOptionId);
		}

		#region ResultsPackageBuilder Set Element Properties

		/// <summary>
		/// Sets cross section properties of the surface element.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="properties">Surface properties, containing thickness.</param>

		public void SetSurfaceSectionProperties(ElementId elementId, SurfaceProperties properties)
		{
			// Dictionary.Add throws if the same element id is given twice, so the properties of an
			// element can be set only once per builder.
			surfacePropertiesTree.Add(elementId.IntegerValue, properties);
		}

		/// <summary>
		/// Sets cross section properties of the bar element.
		/// </summary>
		/// <param name="elementId">ElementId of the physical model element</param>
		/// <param name="properties">Bar properties - usually height, width and depth.</param>

		public void SetBarSectionProperties(ElementId elementId, BarProperties properties)
		{
			// Same rule as for surfaces: a second call for the same element id throws.
			barPropertiesTree.Add(elementId.IntegerValue, properties);
		}

		#endregion

		#region Storey Results

		/// <summary>
		/// Set results for an analytical story.
		/// </summary>
		/// <param name="levelId">Level identifier</param>
		/// <param name="loadCaseId">Load case identifier</param>
		/// <param name="results">Results for the story, including Forces, Moments, Displacements and Rotations</param>
		public void SetStoreyResults(ElementId levelId, ElementId loadCaseId, StoreyResults results)
		{

		}
		#endregion

		/// <summary>
		/// Set analysis status in the package.
		/// </summary>
		public void SetResultsStatus(ResultsStatus value)
		{
			// The status is read only by the non-provider branch of Finish. Calling this again
			// replaces the earlier value.
			resultsStatus = value;
		}

		#endregion
	}
}
