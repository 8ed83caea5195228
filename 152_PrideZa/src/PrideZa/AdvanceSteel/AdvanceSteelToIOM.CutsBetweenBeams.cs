/*
 * Checks a pair of beams while building the open model's connections. It can test whether the
 * newest connection already holds a cut between the two beams with a given weld flag, or whether a
 * connected weld point in the connectionDescriptor field joins both beams. Both methods only read
 * existing state.
 */
using System;
using System.Collections.Generic;

using PrideZa.Plugin;
using AS = PrideZa.AdvanceSteelPlugin;

using Autodesk.AdvanceSteel.DocumentManagement;
using Autodesk.AdvanceSteel.Modelling;
using Autodesk.AdvanceSteel.ConstructionTypes;

using Path = System.IO.Path;
using Autodesk.AdvanceSteel.CADLink.Database;
using TKGeo = Autodesk.AdvanceSteel.Geometry;

using SyneLin.OpenModel.Connection;

namespace PrideZa.AdvanceSteel
{
	public partial class AdvanceSteelToIOM
	{
		private bool FindCutBetweenBeams(BeamData firstBeam, BeamData secondBeam, bool isWeld, SyneLin.OpenModel.OpenModel o)
		{
			// Only the most recently added connection is searched, so call this after appending
			// that connection.
			var cutBeamsInConnection = o.Connections[o.Connections.Count - 1].CutBeamByBeams;

			foreach (var item in cutBeamsInConnection)
			{
				var filter = new CutBeamMatchFilter();
				filter.CutBeam = item;

				var matchingFirstBeam = o.Connections[o.Connections.Count - 1].Beams.Find(filter.MatchesFirstBeam);
				var matchingSecondBeam = o.Connections[o.Connections.Count - 1].Beams.Find(filter.MatchesSecondBeam);

				// Order matters: the pair (A, B) does not match a cut recorded with the beams as
				// (B, A).
				if (matchingFirstBeam != null && matchingFirstBeam.OriginalModelId == firstBeam.OriginalModelId)
				{
					if (matchingSecondBeam != null && matchingSecondBeam.OriginalModelId == secondBeam.OriginalModelId && filter.CutBeam.IsWeld == isWeld)
					{
						return true;
					}
				}
			}
			return false;
		}

		private bool HasWeldBetweenBeams(Autodesk.AdvanceSteel.Modelling.Beam b1, Autodesk.AdvanceSteel.Modelling.Beam b2)
		{
			foreach (WeldPoint optimizedWeld in this.connectionDescriptor.WeldPoints)
			{
				if (optimizedWeld.IsConnected)
				{
					// Weld points whose connection object is of another type are skipped.
					UserAutoConstructionObject newBeamObj = optimizedWeld.GetConnectionObject() as UserAutoConstructionObject;
					if (newBeamObj != null)
					{
						IEnumerable<ObjectId> weldCollection = newBeamObj.InputObjectIds;
						bool containsBeam1 = false;
						bool containsBeam2 = false;
						foreach (ObjectId id in weldCollection)
						{
							if (id.Handle.CompareTo(b1.Handle) == 0)
								containsBeam1 = true;

							// With a null b2 this stays false, so the method returns false.
							if (b2 != null && id.Handle.CompareTo(b2.Handle) == 0)
								containsBeam2 = true;
						}

						if (containsBeam1&& containsBeam2)
							return true;
					}
				}
			}
			return false;
		}
	}
}
