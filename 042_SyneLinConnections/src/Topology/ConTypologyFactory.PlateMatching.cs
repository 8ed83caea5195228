/*
 * Holds state for predicate methods: PolyLineEndMatcher checks a polyline against a stored
 * Reference, either in the same direction or crosswise, within a 1e-05 tolerance, and
 * PlateFilterContext compares a ScopeHolder58 value against one of three stored parameter objects.
 * Fields must be set before any predicate is called.
 */
using System.Linq;

using CI.Geometry2D;

using Data = SyneLin.OpenModel.Connection;
using Model = SyneLin.Connections.Model;

namespace SyneLin.Connections.Topology
{
	/// <summary>
	/// Class creates a connection typology for application.
	/// </summary>
	public partial class ConTypologyFactory
	{
		private sealed class PolyLineEndMatcher
		{
			public IPolyLine2D Reference;

			/// <summary>
			/// Compares the two Sentinel86 values first and, only if they agree, the EndPoint of
			/// each line's last ServiceHolder015 element.
			/// </summary>
			internal bool MatchesStartAndEnd(IPolyLine2D polyLine)
			{
				if (Singletons.ToleranceComparer.AreEqual(Singletons.Sentinel086.Get(polyLine), Singletons.Sentinel086.Get(Reference), 1e-05))
				{
					return Singletons.ToleranceComparer.AreEqual(Singletons.EndPoint.Get(Singletons.ServiceHolder015.Get(polyLine).Last()), Singletons.EndPoint.Get(Singletons.ServiceHolder015.Get(Reference).Last()), 1e-05);
				}

				return false;
			}

			/// <summary>
			/// Cross-compares this line's Sentinel086 value with Reference's last EndPoint, and
			/// this line's last EndPoint with Reference's Sentinel086 value.
			/// </summary>
			internal bool MatchesReversed(IPolyLine2D polyLine)
			{
				if (Singletons.ToleranceComparer.AreEqual(Singletons.Sentinel086.Get(polyLine), Singletons.EndPoint.Get(Singletons.ServiceHolder015.Get(Reference).Last()), 1e-05))
				{
					return Singletons.ToleranceComparer.AreEqual(Singletons.EndPoint.Get(Singletons.ServiceHolder015.Get(polyLine).Last()), Singletons.Sentinel086.Get(Reference), 1e-05);
				}

				return false;
			}
		}

		private sealed class PlateFilterContext
		{
			public IBasePlateParam BasePlateParam;
			public IConnectorGridParam ConnectorGridParam;
			public IGeneralPlateParam GeneralPlateParam;

			/// <summary>
			/// Each predicate reads only its own parameter field, so the other two may stay unset.
			/// </summary>
			internal bool MatchesBasePlate(Model.IFastenerGrid item)
			{
				return Singletons.ScopeHolder58.Get(item) == Singletons.InstanceHolder11213.Get(BasePlateParam);
			}

			internal bool MatchesConnectorGrid(Model.IFastenerGrid item)
			{
				return Singletons.ScopeHolder58.Get(item) == Singletons.StaticHolder65.Get(ConnectorGridParam);
			}

			internal bool MatchesGeneralPlate(Model.IPlate item)
			{
				return Singletons.ScopeHolder58.Get(item) == Singletons.InstanceHolder1372.Get(GeneralPlateParam);
			}
		}
	}
}
