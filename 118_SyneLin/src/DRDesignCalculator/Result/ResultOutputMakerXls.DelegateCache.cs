/*
 * Provides small lookup and comparison helpers for building the XLS result output. DelegateCache's
 * methods each take one dictionary entry, tuple or vertex and return a flag, a result type, an
 * index, a number or a 2D point, all worked out through holder and lookup classes. The row classes
 * each hold one captured field that the caller must assign first. Their Matches methods then test
 * a candidate against that field, by reference for material objects and by id or key equality
 * otherwise. No state is shared between instances.
 */
using System.Collections.Generic;
using Singletons;

namespace SyneLin.DRDesignCalculator.Result
{
	/// <summary>
	///     Maker of XLS
	/// </summary>
	public partial class ResultOutputMakerXls
	{
		internal sealed partial class DelegateCache
		{
			/// <summary>
			/// Returns true only when the value SingletonHolder0565 reads from the entry is
			/// non-null. The entry is a struct passed by value, so the ref read works on this
			/// method's own copy and never on the caller's pair.
			/// </summary>
			internal bool HasResult1DValue(KeyValuePair<string, System.Tuple<ResultElement1DReader.ResultType, int>> entry)
			{
				return SingletonHolder0565.Read(ref entry) != null;
			}
			/// <summary>
			/// Reads the same part of the entry as HasResult1DValue and maps it to a 1D result type
			/// through Marker080.
			/// </summary>
			internal ResultElement1DReader.ResultType Get1DResultType(KeyValuePair<string, System.Tuple<ResultElement1DReader.ResultType, int>> entry)
			{
				return Marker080.Get(SingletonHolder0565.Read(ref entry));
			}
			/// <summary>
			/// Returns true only when DataValueReader's read of the entry is non-null, following
			/// the same pattern as HasResult1DValue for DataType entries.
			/// </summary>
			internal bool HasDataTypeEntry(KeyValuePair<string, System.Tuple<DataType, int>> entry)
			{
				return DataValueReader.Read(ref entry) != null;
			}
			/// <summary>
			/// Maps the non-null read checked by HasDataTypeEntry to a DataType through
			/// DataTypeSelector.
			/// </summary>
			internal DataType GetDataTypeEntry(KeyValuePair<string, System.Tuple<DataType, int>> entry)
			{
				return DataTypeSelector.Get(DataValueReader.Read(ref entry));
			}
			/// <summary>
			/// Returns true only when InstanceHolder0125's read of the 2D entry is non-null.
			/// </summary>
			internal bool HasResult2DValue(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder0125.Read(ref entry) != null;
			}
			internal ResultElement2DReader.ResultType Get2DResultType(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder1105.Get(InstanceHolder0125.Read(ref entry));
			}
			/// <summary>
			/// Returns whatever int InstanceHolder1125 reads from the node entry, unchanged.
			/// </summary>
			internal int GetNodeIndex(KeyValuePair<int, CI.Geometry3D.IPoint3D> entry)
			{
				return InstanceHolder1125.Read(ref entry);
			}
			/// <summary>
			/// Reads the entry twice through InstanceHolder0356 and takes X from
			/// SingletonHolder1225 and Y from InstanceHolder1244, so the result is a flat
			/// System.Windows.Point.
			/// </summary>
			internal System.Windows.Point GetNodePoint(KeyValuePair<int, CI.Geometry3D.IPoint3D> entry)
			{
				return new System.Windows.Point(SingletonHolder1225.GetX(InstanceHolder0356.Read(ref entry)), InstanceHolder1244.GetY(InstanceHolder0356.Read(ref entry)));
			}
			/// <summary>
			/// Returns the int StaticHolder18 yields for the vertex, with no further change.
			/// </summary>
			internal int GetVertexIndex(AnalysisModel.IVertex vertex)
			{
				return StaticHolder18.Get(vertex);
			}
			/// <summary>
			/// Uses the same GetX and GetY pair as GetNodePoint, applied directly to the vertex, so
			/// node points and vertex points are built the same way.
			/// </summary>
			internal System.Windows.Point GetVertexPoint(AnalysisModel.IVertex vertex)
			{
				return new System.Windows.Point(SingletonHolder1225.GetX(vertex), InstanceHolder1244.GetY(vertex));
			}
			/// <summary>
			/// GetLoadValue, GetDisplacementValue, GetStressValue and GetStrainValue all return
			/// InstanceHolder1185.Get(item), so for the same tuple they give the same double.
			/// </summary>
			internal double GetLoadValue(System.Tuple<int, double> item)
			{
				return InstanceHolder1185.Get(item);
			}
			internal double GetDisplacementValue(System.Tuple<int, double> item)
			{
				return InstanceHolder1185.Get(item);
			}
			internal double GetStressValue(System.Tuple<int, double> item)
			{
				return InstanceHolder1185.Get(item);
			}
			internal double GetStrainValue(System.Tuple<int, double> item)
			{
				return InstanceHolder1185.Get(item);
			}
			/// <summary>
			/// Passes the whole four-part tuple to SingletonHolder1075 and returns its point
			/// unchanged.
			/// </summary>
			internal System.Windows.Point GetTransformedPoint(System.Tuple<int, System.Windows.Point, System.Windows.Vector, System.Windows.Vector> item)
			{
				return SingletonHolder1075.Get(item);
			}
			/// <summary>
			/// The comparison is strict, so a read of 0 or any negative number gives false, while 1
			/// or more gives true.
			/// </summary>
			internal bool HasPositiveCount(KeyValuePair<int, int> entry)
			{
				return InstanceHolder1356.Read(ref entry) > 0;
			}
			/// <summary>
			/// Returns the int SingletonHolder1057 reads from the entry. This is a different holder
			/// from the one HasPositiveCount tests.
			/// </summary>
			internal int GetCountValue(KeyValuePair<int, int> entry)
			{
				return SingletonHolder1057.Read(ref entry);
			}
			/// <summary>
			/// Get1DResultKind and Get1DResultLabel use the same body as Get1DResultType, and
			/// HasPositiveIndex and GetIndexValue match HasPositiveCount and GetCountValue.
			/// </summary>
			internal ResultElement1DReader.ResultType Get1DResultKind(KeyValuePair<string, System.Tuple<ResultElement1DReader.ResultType, int>> entry)
			{
				return Marker080.Get(SingletonHolder0565.Read(ref entry));
			}
			internal bool HasPositiveIndex(KeyValuePair<int, int> entry)
			{
				return InstanceHolder1356.Read(ref entry) > 0;
			}
			internal int GetIndexValue(KeyValuePair<int, int> entry)
			{
				return SingletonHolder1057.Read(ref entry);
			}
			internal ResultElement1DReader.ResultType Get1DResultLabel(KeyValuePair<string, System.Tuple<ResultElement1DReader.ResultType, int>> entry)
			{
				return Marker080.Get(SingletonHolder0565.Read(ref entry));
			}
			/// <summary>
			/// HasResult2DEntry and HasResult2DItem work the same way as HasResult2DValue, and
			/// Get2DResultKind and Get2DResultLabel work the same way as Get2DResultType.
			/// </summary>
			internal bool HasResult2DEntry(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder0125.Read(ref entry) != null;
			}
			internal ResultElement2DReader.ResultType Get2DResultKind(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder1105.Get(InstanceHolder0125.Read(ref entry));
			}
			internal bool HasResult2DItem(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder0125.Read(ref entry) != null;
			}
			internal ResultElement2DReader.ResultType Get2DResultLabel(KeyValuePair<string, System.Tuple<ResultElement2DReader.ResultType, int>> entry)
			{
				return InstanceHolder1105.Get(InstanceHolder0125.Read(ref entry));
			}
		}

		/// <summary>
		/// Holds one material for matching against physical parameters. Material must be set before
		/// IsConcreteUlsMaterial is called.
		/// </summary>
		private sealed class MemberRow
		{
			public SyneLin.DRDesign.DRMaterial Material;

			/// <summary>
			/// A match needs the very same instance that StaticHolder101 returns for the diagram,
			/// not an equal copy.
			/// </summary>
			internal bool IsConcreteUlsMaterial(SyneLin.DRDesign.PhysicalParameter parameter)
			{
				// Every other parameter type, and null, fails this type test and returns false
				// without reaching StaticHolder101.
				if (parameter is SyneLin.DRDesign.MaterialDiagramConcreteULS)
				{
					return object.ReferenceEquals(StaticHolder101.Get(parameter as SyneLin.DRDesign.MaterialDiagramConcreteULS), Material);
				}
				return false;
			}
		}

		/// <summary>
		/// Parameter must be set before matching. Both sides go through SingletonHolder0336 and are
		/// compared with ==.
		/// </summary>
		private sealed class PhysicalParameterRow
		{
			public SyneLin.DRDesign.PhysicalParameter Parameter;

			internal bool MatchesSlsParameter(SyneLin.DRDesign.MaterialDiagramConcreteSLSEc2 diagram)
			{
				return SingletonHolder0336.Get(diagram) == SingletonHolder0336.Get(Parameter);
			}
		}

		/// <summary>
		/// Each match method uses only one of the two fields, so a caller needs to assign only the
		/// field for the test it runs.
		/// </summary>
		private sealed class BondRow2
		{
			public AnalysisModel.IFemElement2D Element;
			public int NonlinearityId;

			/// <summary>
			/// Compares the value InstanceHolder03710 gives for the shell with the value Marker026
			/// gives for the stored Element.
			/// </summary>
			internal bool MatchesFemElementShell(AnalysisModel.Pshell shell)
			{
				return InstanceHolder03710.Get(shell) == Marker026.Get(Element);
			}

			/// <summary>
			/// True when BushIndexLookup2's value for the nonlinearity equals NonlinearityId. For
			/// example, with NonlinearityId 4, only a lookup of 4 matches.
			/// </summary>
			internal bool MatchesNonlinearity2(AnalysisModel.IMaterialNonlinearity nonlinearity)
			{
				return BushIndexLookup2.Get(nonlinearity) == NonlinearityId;
			}
		}

		/// <summary>
		/// Matches a material when its BushIndexLookup2 value equals the value MoorRegistry gives
		/// for Shell2.
		/// </summary>
		private sealed class ShellRow
		{
			public AnalysisModel.Pshell Shell2;

			internal bool MatchesAnisotropicShell(AnalysisModel.IMaterialAnisotropic material)
			{
				return BushIndexLookup2.Get(material) == MoorRegistry.Get(Shell2);
			}
		}

		/// <summary>
		/// GeneralBeamRow and BondRow work the same way, matching when StaticHolder84's value for
		/// the physical type equals PhysicalTypeId.
		/// </summary>
		private sealed class GeneralBeamRow
		{
			public int PhysicalTypeId;

			internal bool MatchesPhysicalType1D(AnalysisModel.PhysicalType1DGeneral physicalType)
			{
				return StaticHolder84.Get(physicalType) == PhysicalTypeId;
			}
		}

		/// <summary>
		/// ReinforcementRow2, ReinforcementRow and PrestressRow match a diagram only when
		/// StaticHolder101 returns the exact stored instance, so equal but separate materials do
		/// not match.
		/// </summary>
		private sealed class ReinforcementRow2
		{
			public SyneLin.DRDesign.DRMaterialReinforcement Reinforcement;

			internal bool MatchesReinforcementDiagram(SyneLin.DRDesign.MaterialDiagram diagram)
			{
				return object.ReferenceEquals(StaticHolder101.Get(diagram), Reinforcement);
			}
		}

		private sealed class PrestressRow
		{
			public SyneLin.DRDesign.DRMaterialPrestressSteel PrestressSteel;

			internal bool MatchesPrestressSteelDiagram(SyneLin.DRDesign.MaterialDiagram diagram)
			{
				return object.ReferenceEquals(StaticHolder101.Get(diagram), PrestressSteel);
			}
		}

		private sealed class ConcreteRow
		{
			public SyneLin.DRDesign.DRMaterial Material;

			/// <summary>
			/// The &amp;&amp; short-circuits, so parameters that are not an SLS diagram, including
			/// null, return false without calling StaticHolder101.
			/// </summary>
			internal bool MatchesConcreteSlsMaterial(SyneLin.DRDesign.PhysicalParameter parameter)
			{
				return parameter is SyneLin.DRDesign.MaterialDiagramConcreteSLS && object.ReferenceEquals(StaticHolder101.Get(parameter as SyneLin.DRDesign.MaterialDiagramConcreteSLS), Material);
			}
		}

		private sealed class BondRow
		{
			public int PhysicalTypeId;

			internal bool MatchesPhysicalType1DGeneral(AnalysisModel.PhysicalType1DGeneral physicalType)
			{
				return StaticHolder84.Get(physicalType) == PhysicalTypeId;
			}
		}

		/// <summary>
		/// Matches a nonlinearity by comparing its BushIndexLookup2 value with NonlinearityId, the
		/// same test BondRow2 uses.
		/// </summary>
		private sealed class NonlinearRow
		{
			public int NonlinearityId;

			internal bool MatchesNonlinearityId(AnalysisModel.IMaterialNonlinearity nonlinearity)
			{
				return BushIndexLookup2.Get(nonlinearity) == NonlinearityId;
			}
		}

		private sealed class ReinforcementRow
		{
			public SyneLin.DRDesign.DRMaterialReinforcement Reinforcement;

			internal bool MatchesReinforcementDiagramMaterial(SyneLin.DRDesign.MaterialDiagram diagram)
			{
				return object.ReferenceEquals(StaticHolder101.Get(diagram), Reinforcement);
			}
		}

		/// <summary>
		/// All five methods use the same body. Each gets the element's value from Holder069, passes
		/// it through BushIndexLookup2 and compares the result with ElementTypeId.
		/// </summary>
		private sealed class ElementRowMatcher
		{
			public int ElementTypeId;

			internal bool MatchesElementType(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementKind(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementClass(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementFamily(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementGroup(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}
		}

		/// <summary>
		/// All five methods compare InstanceHolder0317's value for the candidate with its value for
		/// the stored Node, so Node must be set first.
		/// </summary>
		private sealed class NodeRowMatcher
		{
			public ResultElement2DNode Node;

			internal bool MatchesNode(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}

			internal bool MatchesNodeKey(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}

			internal bool MatchesNodeRef(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}

			internal bool MatchesNodeIndex(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}

			internal bool MatchesNodeValue(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}
		}

		/// <summary>
		/// Has the same field and the same five identical tests as ElementRowMatcher.
		/// </summary>
		private sealed class ElementRow
		{
			public int ElementTypeId;

			internal bool MatchesElementType(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementKind(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementClass(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementFamily(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}

			internal bool MatchesElementGroup(ResultElement2D element)
			{
				return BushIndexLookup2.Get(Holder069.Get(element)) == ElementTypeId;
			}
		}

		private sealed partial class NodeRow2
		{
			public ResultElement2DNode Node;

			/// <summary>
			/// Uses the same InstanceHolder0317 comparison as NodeRowMatcher, so a node matches
			/// when both yield equal values, even if they are different instances.
			/// </summary>
			internal bool MatchesNode(ResultElement2DNode other)
			{
				return InstanceHolder0317.Get(other) == InstanceHolder0317.Get(Node);
			}
		}
	}
}
