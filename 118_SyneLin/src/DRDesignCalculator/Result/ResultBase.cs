using AnalysisModel;
using System;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	/// The Data Type of Result
	/// </summary>
	public enum DataType
	{
		/// <summary>
		/// Bond element stress
		/// </summary>
		Bond,
		/// <summary>
		/// Bond limit
		/// </summary>
		BondLimit,
		/// <summary>
		/// Tension stiffening
		/// </summary>
		TensionStiffening,
		/// <summary>
		/// Stirrups groups
		/// </summary>
		StirrupsGroup
	}

	/// <summary>
	/// Type of 2D result extrapolation
	/// </summary>
	[Serializable]
	public enum Element2DValueType
	{
		/// <summary>
		/// Values are in integration points of elements
		/// </summary>
		InItegrationPoints,
		/// <summary>
		/// Values are averaged in nodes
		/// </summary>
		AverageInNodes,
		/// <summary>
		/// Values are averaged in whole element
		/// </summary>
		AverageInElement
	}

	/// <summary>
	/// Result interface.
	/// </summary>
	public interface IDRDResult : IDisposable
	{
		/// <summary>
		/// Returns true if result is valid.
		/// </summary>
		bool HasResult { get; }

		/// <summary>
		/// Gets the stop reason of calculation
		/// </summary>
		StopReasonType CalculationStopReason { get; }

		/// <summary>
		/// Returns model.
		/// </summary>
		SyneLin.DRDesign.IDRModel2D ModelDR2D { get; }

		/// <summary>
		/// Gets the analysis model.
		/// </summary>
		IAnalysisModel AnalysisModel { get; }

		/// <summary>
		/// Gets the model nonconformities.
		/// </summary>
		SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities Nonconformities { get; }

		/// <summary>
		/// Gets the data result provider
		/// </summary>
		DRDResultProvider ResultProvider { get; }

		/// <summary>
		/// Closes result with destroying all result readers.
		/// </summary>
		void Close();

		/// <summary>
		/// Get result element 2D.
		/// </summary>
		/// <param name="resultType">Type of element.</param>
		/// <param name="part">Member.</param>
		/// <param name="index">Step index of calculation.</param>
		/// <returns>List of result.</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetResult2D(ResultElement2DReader.ResultType resultType, SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Gets the results of stresses of 2D element
		/// </summary>
		/// <param name="part">The position part of specimen</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Stresses of element</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetStresses2D(SyneLin.DRDesign.MemberPart2D part, int index);
		/// <summary>
		/// Overload taking analysis elements directly instead of a member part; index is the
		/// calculation step (increment) whose stresses are read.
		/// </summary>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetStresses2D(System.Collections.Generic.IEnumerable<IAnalysisElemBase> elements, int index);

		/// <summary>
		/// Gets the results of strains of 2D element
		/// </summary>
		/// <param name="part">The position part of specimen</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Strains of element</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetStrains2D(SyneLin.DRDesign.MemberPart2D part, int index);
		/// <summary>
		/// Overload taking analysis elements directly instead of a member part; index is the
		/// calculation step (increment) whose strains are read.
		/// </summary>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetStrains2D(System.Collections.Generic.IEnumerable<IAnalysisElemBase> elements, int index);

		/// <summary>
		/// Gets the results of intenal forces of 2D element
		/// </summary>
		/// <param name="part">The position part of specimen</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Strains of element</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetInternalForces2D(SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Get result element 1D.
		/// </summary>
		/// <param name="resultType">Type of element.</param>
		/// <param name="reinforcement">Reinforcement.</param>
		/// <param name="index">Step index of calculation.</param>
		/// <returns>List of result.</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetResult1D(ResultElement1DReader.ResultType resultType, SyneLin.DRDesign.IReinforcement2D reinforcement, int index);

		/// <summary>
		/// Gets the results of internal forces of 1D element - reinforcement
		/// </summary>
		/// <param name="reinforcement">The reinforcement object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Collection of reinforcement result</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetInternalForces1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int index);

		/// <summary>
		/// Gets the results of internal forces of 1D element - tendon
		/// </summary>
		/// <param name="tendon">The tendon object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Collection of tendon result</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetInternalForces1D(SyneLin.DRDesign.ITendon2D tendon, int index);

		/// <summary>
		/// Gets the results of strains stress of 1D element - reinforcement
		/// </summary>
		/// <param name="reinforcement">The reinforcement object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Strains of reinforcement</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetStrains1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int index);

		/// <summary>
		/// Gets the results of strains stress of 1D element - tendon
		/// </summary>
		/// <param name="tendon">The tendon object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Strains of tendon</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetStrains1D(SyneLin.DRDesign.ITendon2D tendon, int index);

		/// <summary>
		/// Gets the results of strains stress of 1D element - reinforcement
		/// </summary>
		/// <param name="reinforcement">The reinforcement object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Stresses of reinforcement</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetStresses1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int index);

		/// <summary>
		/// Gets the results of strains stress of 1D element - tendon
		/// </summary>
		/// <param name="tendon">The tendon object</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>Stresses of tendon</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetStresses1D(SyneLin.DRDesign.ITendon2D tendon, int index);

		/// <summary>
		/// Get result node.
		/// </summary>
		/// <param name="resultType">Type of node.</param>
		/// <param name="part">Member.</param>
		/// <param name="index">Step index of calculation.</param>
		/// <returns>List of result.</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetResultNode(ResultNodeReader.ResultType resultType, SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Gets the results of forces and moments (projection to LCS of the mesh) od specific point 
		/// </summary>
		/// <param name="resultType">Type of node - bearing 2D result.</param>
		/// <param name="part">Index of the part within collection</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetResultPoint(ResultPointReader.ResultType resultType, SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Gets the results of deformation for 2D member
		/// </summary>
		/// <param name="part">The position part of specimen</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetDeformationNodes(SyneLin.DRDesign.MemberPart2D part, int index);
		/// <summary>
		/// Gets the results of deformation for template load (citi.3 - reference points)
		/// </summary>
		/// <param name="nodeIds">Mesh nodes ID</param>
		/// <param name="increment">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetDeformationNodes(System.Collections.Generic.IEnumerable<int> nodeIds, int increment);
		/// <summary>
		/// Gets the results of deformation for template load (citi.3 - reference points)
		/// </summary>
		/// <param name="nodes">Mesh nodes</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetDeformationNodes(System.Collections.Generic.IEnumerable<CI.Geometry3D.IPoint3D> nodes, int index);

		/// <summary>
		/// Gets the results of deformation for template load (citi.3 - reference points)
		/// </summary>
		/// <param name="part">The position part of specimen</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetDeformationPoints(SyneLin.DRDesign.MemberPart2D part, int index);
		/// <summary>
		/// Gets the results of deformation for template load (citi.3 - reference points)
		/// </summary>
		/// <param name="points">Reference points</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetDeformationPoints(System.Collections.Generic.IEnumerable<IVertex> points, int index);

		/// <summary>
		/// Gets the results of support reaction for support
		/// </summary>
		/// <param name="support">Support object</param>
		/// <param name="supportIndex">The index of support</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>List of node results</returns>
		System.Collections.Generic.IEnumerable<ResultNode> GetSupportReaction(SyneLin.DRDesign.Support2D support, int supportIndex, int index);

		/// <summary>
		/// Gets the result of reaction result in given support in given point.
		/// </summary>
		/// <param name="supports">The collection of needed supports</param>
		/// <param name="point">The point within supports</param>
		/// <param name="index">The index of increment</param>
		/// <returns>The result support reaction</returns>
		CI.Common.InternalForce GetSupportReactionResult(System.Collections.Generic.IEnumerable<SyneLin.DRDesign.Support2D> supports, System.Windows.Point point, int index);

		/// <summary>
		/// Set the new analysis model after the calculation is over, the analysis model is created only when this method is called
		/// </summary>
		/// <param name="analysisModel">IAnalysisModel from nonlinear calculation</param>
		/// <param name="nonconformities">Nonconformities from nonlinear calculation</param>
		void SetAnalysisModel(IAnalysisModel analysisModel, SyneLin.DRDesign.Nonconformity.DRModel2DNonConformities nonconformities);
	}

	/// <summary>
	/// Non linear result interface.
	/// </summary>
	public interface IDRDResultNonLinear : IDRDResult, IDisposable
	{
		/// <summary>
		/// Gets the object with all results of DRD result
		/// </summary>
		DRDResultMap ResultMap { get; }
		/// <summary>
		/// Returns the calculation case.
		/// </summary>
		SyneLin.DRDesign.DRCalcCase CalcCase { get; }

		/// <summary>
		/// Number of increment.
		/// </summary>
		int NumberIncrement { get; }

		/// <summary>
		/// Coeffs of increments.
		/// </summary>
		System.Collections.Generic.IEnumerable<float> IncrementCoeffs { get; }

		/// <summary>
		/// Gets the multiply coefficient for particular sub-case load
		/// </summary>
		/// <param name="subCase">SubCaseType on which to calculate the multiply coefficient</param>
		/// <returns>Multiply coefficient for particular sub-case load</returns>
		System.Collections.Generic.IEnumerable<float> SubCaseIncrementCoeffs(SyneLin.DRDesign.SubCaseType subCase);

		/// <summary>
		/// Gets list of result index increment
		/// </summary>
		/// <param name="subCase">The subcase type</param>
		/// <returns>List of result index</returns>
		System.Collections.Generic.IEnumerable<int> SubCaseIncrementInxs(SyneLin.DRDesign.SubCaseType subCase);

		/// <summary>
		/// Gets the index increment since or up to
		/// </summary>
		/// <param name="incrementType">The type of index - Peak or Failure</param>
		/// <param name="subCase">The subcase type</param>
		/// <returns>Index of increment</returns>
		int GetIncrementIndex(IncremetType incrementType, SyneLin.DRDesign.SubCaseType subCase);

		/// <summary>
		/// Gets the subcase index increment since or up to
		/// </summary>
		/// <param name="increment">The index of increment</param>
		/// <returns>SubCaseType</returns>
		SyneLin.DRDesign.SubCaseType GetSubCaseTypeByIncrement(int increment);

		/// <summary>
		/// Get the coefficient with which the subcase is multiplied in given increment
		/// </summary>
		/// <param name="increment">The index of increment</param>
		/// <param name="subCaseType">Type of subcase</param>
		/// <returns>The increment coefficient in given increment for given subcase</returns>
		float GetIncrementCoeff(int increment, SyneLin.DRDesign.SubCaseType subCaseType);

		/// <summary>
		/// Checks whether there is any increment metyed for given subcase type
		/// </summary>
		/// <param name="subCaseType">Type of subcase</param>
		/// <returns>The value is true if there is at least one increment for which the coefficient is bigger then 0</returns>
		bool IsAnyIncrementCoeff(SyneLin.DRDesign.SubCaseType subCaseType);

		/// <summary>
		/// Gets the Element1DValues for min max value
		/// </summary>
		/// <param name="minMaxValue">The MinMaxValue1D </param>
		/// <returns>The Element1DValues for min max value</returns>
		Element1DValues GetElement1DValues(MinMaxValue1D minMaxValue);

		/// <summary>
		/// Gets the Element1DValues for min max value
		/// </summary>
		/// <param name="minMaxValue">The MinMaxValue1D </param>
		/// <returns>The Element1DValues for min max value</returns>
		Element1DTendonValues GetElement1DValues(MinMaxTendonValue1D minMaxValue);

		/// <summary>
		/// Gets the Element2DValues for min max value
		/// </summary>
		/// <param name="minMaxValue">The MinMaxValue2D </param>
		/// <returns>The Element2DValues for min max value</returns>
		Element2DValues GetElement2DValues(MinMaxValue2D minMaxValue);

		/// <summary>
		/// Gets the all Min-Max values for components of relative plane stress on 2D surface element
		/// </summary>
		/// <param name="value">The type of value</param>
		/// <param name="valueType">Extrapolation type</param>
		/// <param name="parts">reference to list of surface parts</param>
		/// <returns>The list of MinMaxValue2D</returns>
		System.Collections.Generic.IEnumerable<MinMaxValue2D> GetMinMaxValue2D(SyneLin.DRDesign.Element2DValue value, Element2DValueType valueType, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.MemberPart2D> parts, int increment);
		/// <summary>
		/// Overload without an increment argument, so the extremes are not tied to one chosen load
		/// step; the other parameters keep the meaning of the overload above.
		/// </summary>
		System.Collections.Generic.IEnumerable<MinMaxValue2D> GetMinMaxValue2D(SyneLin.DRDesign.Element2DValue value, Element2DValueType valueType, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.MemberPart2D> parts);

		/// <summary>
		/// Gets the all Min-Max values for stress of 1D element
		/// The results for various increments are given with multiply coefficient used to superpose subcases,
		/// the results are the same as used when multiplying the results from individual subcases
		/// Only elements 1D (reinforcement bars) are used
		/// </summary>
		/// <param name="value">The type of value</param>
		/// <param name="reinforcements">reference to list of reinforcements</param>
		/// <returns>The list of MinMaxValue1D</returns>
		System.Collections.Generic.IEnumerable<MinMaxValue1D> GetMinMaxValue1D(SyneLin.DRDesign.Element1DValue value, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.IReinforcement2D> reinforcements, int increment);
		/// <summary>
		/// Tendon counterpart of the reinforcement overload above; it yields MinMaxTendonValue1D
		/// rather than MinMaxValue1D, and each result can be resolved with the matching
		/// GetElement1DValues overload.
		/// </summary>
		System.Collections.Generic.IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(SyneLin.DRDesign.Element1DValue value, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.ITendon2D> tendons, int increment);

		/// <summary>
		/// Gets the all Min-Max values for stress of 1D element
		/// Only elements 1D (reinforcement bars) are used
		/// </summary>
		/// <param name="value">The type of value</param>
		/// <param name="reinforcements">reference to list of reinforcements</param>
		/// <returns>The list of MinMaxValue1D</returns>
		System.Collections.Generic.IEnumerable<MinMaxValue1D> GetMinMaxValue1D(SyneLin.DRDesign.Element1DValue value, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.IReinforcement2D> reinforcements);
		/// <summary>
		/// Tendon counterpart without an increment argument; it returns MinMaxTendonValue1D, so
		/// callers must handle tendon extremes apart from reinforcement extremes.
		/// </summary>
		System.Collections.Generic.IEnumerable<MinMaxTendonValue1D> GetMinMaxValue1D(SyneLin.DRDesign.Element1DValue value, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.ITendon2D> tendons);

		/// <summary>
		/// Gets the all Min-Max values for node values
		/// </summary>
		/// <param name="value">The type of value</param>
		/// <param name="parts">reference to list of surface parts</param>
		/// <param name="increment">the load increment number</param>
		/// <returns>The list of MinMaxValueNode</returns>
		System.Collections.Generic.IEnumerable<MinMaxValueNode> GetMinMaxValueNode(NodeValue value, System.Collections.Generic.IEnumerable<SyneLin.DRDesign.MemberPart2D> parts, int increment);

		/// <summary>
		/// Gets the all concrect criterion values for the part members.
		/// </summary>
		/// <param name="part">members part to be calculated</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>The list of concrect criterions</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetCriteriaConcrete2D(SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Gets the all criterion values for the part members.
		/// </summary>
		/// <param name="part">members part to be calculated</param>
		/// <param name="index">Index of the calculation step (increment) to get result</param>
		/// <returns>The list of criterions</returns>
		System.Collections.Generic.IEnumerable<ResultElement2D> GetCriteria2D(SyneLin.DRDesign.MemberPart2D part, int index);

		/// <summary>
		/// Gets the result of impulse load result in given support in given point.
		/// </summary>
		/// <param name="impulses">The collection of needed impulse loads</param>
		/// <param name="point">The point within supports</param>
		/// <param name="increment">The number of increment</param>
		/// <returns>The result of impulse load result</returns>
		CI.Common.InternalForce GetImpulseActionResult(System.Collections.Generic.IEnumerable<SyneLin.DRDesign.LoadImpulse2D> impulses, System.Windows.Point point, int increment);

		/// <summary>
		/// Gets the diagram for given reinforcement
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>The diagram - list of few points</returns>
		System.Collections.Generic.IDictionary<int, CI.Geometry2D.IPolygon2D> GetReinforcementDiagram(SyneLin.DRDesign.IReinforcement2D reinforcement);

		/// <summary>
		/// Gets the diagram for given tendon
		/// </summary>
		/// <param name="tendon">Reference to tendon</param>
		/// <returns>The diagram - list of few points</returns>
		System.Collections.Generic.IDictionary<int, CI.Geometry2D.IPolygon2D> GetTendonDiagram(SyneLin.DRDesign.ITendon2D tendon);

		/// <summary>
		/// Gets all diagram for given reinforcement
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>All diagram - list of few points</returns>
		System.Collections.Generic.IDictionary<int, System.Tuple<double, double>> GetDataBondLimit1DIncludeEndLimit(SyneLin.DRDesign.IReinforcement2D reinforcement, int increment);

		/// <summary>
		/// Gets all diagrams for given tendon
		/// </summary>
		/// <param name="tendon">Reference to tendon</param>
		/// <returns>All diagrams - list of few points</returns>
		System.Collections.Generic.IDictionary<int, System.Tuple<double, double>> GetDataBondLimit1DIncludeEndLimit(SyneLin.DRDesign.ITendon2D tendon, int increment);

		/// <summary>
		/// Gets the diagram Ids for given reinforcement
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>The diagrams</returns>
		System.Collections.Generic.IDictionary<int, int> GetReinforcementDiagramId(SyneLin.DRDesign.IReinforcement2D reinforcement);

		/// <summary>
		/// Gets the diagram for given Id
		/// </summary>
		/// <param name="id">The diagram id</param>
		/// <returns>The diagram - list of few points</returns>
		CI.Geometry2D.IPolygon2D GetReinforcementDiagram(int id);

		/// <summary>
		/// Gets the diagram Ids for given tendon
		/// </summary>
		/// <param name="tendon">Reference to tendon</param>
		/// <returns>The diagram - list of few points</returns>
		System.Collections.Generic.IDictionary<int, int> GetTendonDiagramId(SyneLin.DRDesign.ITendon2D tendon);

		/// <summary>
		/// Gets the diagram for given Id
		/// </summary>
		/// <param name="id">The diagram id</param>
		/// <returns>The diagram - list of few points</returns>
		CI.Geometry2D.IPolygon2D GetTendonDiagram(int id);

		/// <summary>
		/// Gets the results stream on reinforcement - BOND
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>List of bond values</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetBondStresses1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int increment);
		/// <summary>
		/// Tendon counterpart of the reinforcement bond stress query for the given increment.
		/// </summary>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetBondStresses1D(SyneLin.DRDesign.ITendon2D tendon, int increment);

		/// <summary>
		/// Gets the results stream on reinforcement - BOND
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>List of bond values</returns>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetBondStrains1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int increment);
		/// <summary>
		/// Tendon counterpart of the reinforcement bond strain query for the given increment.
		/// </summary>
		System.Collections.Generic.IEnumerable<ResultElement1D> GetBondStrains1D(SyneLin.DRDesign.ITendon2D tendon, int increment);

		/// <summary>
		/// Gets the results of stress strain on the side of the reinforcement - in BOND
		/// </summary>
		/// <param name="reinforcement">Reference to reinforcement</param>
		/// <returns>List of tuple (5 for CSN) elements - where item1 is stress/strain from left or bottom, item2 stress/strain from right or top</returns>
		System.Collections.Generic.IList<System.Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(SyneLin.DRDesign.IReinforcement2D reinforcement, int increment);
		/// <summary>
		/// Tendon counterpart; each tuple pairs the value from the left or bottom side (Item1) with
		/// the value from the right or top side (Item2), as for reinforcement.
		/// </summary>
		System.Collections.Generic.IList<System.Tuple<ResultElement1DBase, ResultElement1DBase>> GetBushResult1D(SyneLin.DRDesign.ITendon2D tendon, int increment);


		/// <summary>
		/// Gets the all basic data in 1D (reinforcement).
		/// </summary>
		/// <param name="dataType">The type of data</param>
		/// <param name="reinforcement">Reference on reinforcement to be calculated</param>
		/// <returns>The results list</returns>
		System.Collections.Generic.IEnumerable<DataElement1D> GetData1D(DataType dataType, SyneLin.DRDesign.IReinforcement2D reinforcement);

		/// <summary>
		/// Gets the all basic data in 1D - BOND element (reinforcement).
		/// </summary>
		/// <param name="reinforcement">Reference on reinforcement to be calculated</param>
		/// <returns>The results list</returns>
		System.Collections.Generic.IEnumerable<DataElement1D> GetDataBond1D(SyneLin.DRDesign.IReinforcement2D reinforcement);
		/// <summary>
		/// Tendon counterpart of the reinforcement bond data query; like it, this takes no
		/// increment argument.
		/// </summary>
		System.Collections.Generic.IEnumerable<DataElement1D> GetDataBond1D(SyneLin.DRDesign.ITendon2D tendon);

		/// <summary>
		/// Gets the all basic data in 1D - BOND Limit (tau min and max) element (reinforcement).
		/// </summary>
		/// <param name="reinforcement">Reference on reinforcement to be calculated</param>
		/// <returns>The results list</returns>
		System.Collections.Generic.IEnumerable<DataElement1D> GetDataBondLimit1D(SyneLin.DRDesign.IReinforcement2D reinforcement);

		/// <summary>
		/// Gets the all basic data in Tension stiffening (reinforcement).
		/// </summary>
		/// <param name="reinforcement">Reference on reinforcement to be calculated</param>
		/// <returns>The results list</returns>
		System.Collections.Generic.IEnumerable<DataElement1D> GetDataTensionStiffening1D(SyneLin.DRDesign.IReinforcement2D reinforcement);
		/// <summary>
		/// Tendon counterpart of the reinforcement tension stiffening query; like it, this takes no
		/// increment argument.
		/// </summary>
		System.Collections.Generic.IEnumerable<DataElement1D> GetDataTensionStiffening1D(SyneLin.DRDesign.ITendon2D tendon);

		/// <summary>
		/// Change calc case for fast result recalculation
		/// </summary>
		/// <param name="calcCase">Calc case to be changed</param>
		void ChangeCalcCase(SyneLin.DRDesign.DRCalcCase calcCase);

		/// <summary>
		/// Calculate all extreme values
		/// </summary>
		/// <param name="data">Data that should be calculated</param>
		/// <param name="cancelToken">Token for break the computation</param>
		void CalculateAllExtremes(System.Collections.Generic.IEnumerable<object> data, System.Threading.CancellationTokenSource cancelToken);
	}

	/// <summary>
	/// The type of requested increment index
	/// </summary>
	public enum IncremetType
	{
		/// <summary>
		/// First increment in which the criterion reaches peak
		/// </summary>
		Peak,
		/// <summary>
		/// Increment before the failure of any part of the model
		/// </summary>
		Failure,
	}

	/// <summary>
	/// Defines the min or max values
	/// </summary>
	[Serializable, Flags]
	public enum MinMax
	{
		/// <summary>
		/// No definition
		/// </summary>
		None = 0,
		/// <summary>
		/// Only MIN
		/// </summary>
		Min = 1,
		/// <summary>
		/// Only MAX
		/// </summary>
		Max = 2,
		/// <summary>
		/// Both MIN and MAX
		/// </summary>
		MinMax = 3
	}

	/// <summary>
	///  specific min max stress and strain value 
	/// </summary>
	public struct MinMaxStrainStress
	{
		/// <summary>
		/// Max stress
		/// </summary>
		public double MaxStress;
		/// <summary>
		/// Min stress
		/// </summary>
		public double MinStress;
		/// <summary>
		/// Max strain
		/// </summary>
		public double MaxStrain;
		/// <summary>
		/// Min strain
		/// </summary>
		public double MinStrain;
	}

	/// <summary>
	/// Result values
	/// </summary>
	[Serializable]
	public enum NodeValue
	{
		/// <summary>
		/// The axial strain
		/// </summary>
		U
	}
}
