/*
 * Converts the selected bars of a RobotProject into open-model geometry, elements and members, and
 * starts filling member results. AddMembersToOpenModel walks the bar selection and, for each bar,
 * builds a polyline with one line segment, turns its end nodes into points through
 * AddNodeToOpenModel, and wraps the segment in an Element1D inside a Member1D. All four objects
 * share one integer id mapped from the bar's UniqueId by myConversionTable. Cross-sections already
 * in openStructModel and dictCrossSectionParameter are looked up by id, and a MemberHelp per
 * member is stored in myDictMemberHelp, keyed by that same id. ResultsForLoadCaseContainer resets
 * the member result list and then fills internal forces.
 */
using System.Windows.Forms;
using System.Windows;
using RobotOM;
using System;
using PrideZa.Plugin;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Material;
using RobotToIdeaOpenModelBase.Helpers;
using System.Collections.Generic;
using System.Linq;
using RobotToIdeaOpenModelBase.Helpers.Helpers_Results_;

namespace RobotToIdeaOpenModelBase
{
	public partial class RobotToIOM
	{
		public void AddMembersToOpenModel(RobotProject RobotProject, OpenModel openStructModel)
		{
			if (Worker != null) Worker.ReportProgress(progressPercent: 40, userState: Properties.Resources.Members); //"Members processed"

			// query for BEAMs 
			IRobotCollection barsSelection = GetSelectedBars();
			// Indices run from 1 to Count inclusive, so the collection is read as 1-based.
			for (int ii = 1; ii <= barsSelection.Count; ii++)
			{
				RobotBar robotBar = barsSelection.Get(ii) as RobotBar;

				String nameMem = "B" + robotBar.Number;
				// ID for Member and PolyLineSegment
				int idBarMem = myConversionTable.TableMembers.MapId(robotBar.UniqueId);

				// Create Poly line
				PolyLine3D openLine3D = new PolyLine3D() { Id = idBarMem };
				// Create Line Segment
				LineSegment3D openLineSegment = new LineSegment3D() { Id = idBarMem };
				// Add it to the container with object geometry
				openStructModel.PolyLine3D.Add(openLine3D);
				openStructModel.LineSegment3D.Add(openLineSegment);

				// get start and end node of the current Robot bar
				IRobotNode nodeStart = robotBar.StartNode;
				// The points returned for the start and end nodes become the segment's endpoints,
				// so the segment must exist before these references are set.
				Point3D pointStart = AddNodeToOpenModel(robotBar.StartNode, RobotProject, openStructModel);
				IRobotNode nodeEnd = robotBar.EndNode;
				Point3D pointEnd = AddNodeToOpenModel(robotBar.EndNode, RobotProject, openStructModel);

				openLineSegment.StartPoint = new ReferenceElement(pointStart);
				openLineSegment.EndPoint = new ReferenceElement(pointEnd);

				openLine3D.Segments.Add(new ReferenceElement(openLineSegment));

				// 1D elements 

				Element1D element1D = new Element1D() { Id = idBarMem };
				element1D.Name = robotBar.Name;
				element1D.Segment = new ReferenceElement(openLineSegment);

				// Coordinate system - Local system of the member
				double vX1, vX2, vX3, vY1, vY2, vY3, vZ1, vZ2, vZ3;
				// The nine outputs are read as three vectors in the order X, Y, Z, each with its
				// three components, and give the segment's local axes.
				robotBar.GetLocalMtx(out vX1, out vX2, out vX3, out vY1, out vY2, out vY3, out vZ1, out vZ2, out vZ3);

				CoordSystemByVector CSSegment = new CoordSystemByVector();
				CSSegment.VecX = new Vector3D() { X = vX1, Y = vX2, Z = vX3 };
				CSSegment.VecY = new Vector3D() { X = vY1, Y = vY2, Z = vY3 };
				CSSegment.VecZ = new Vector3D() { X = vZ1, Y = vZ2, Z = vZ3 };
				openLineSegment.LocalCoordinateSystem = CSSegment;

				// Cross-section check
				long idCssBeg = 0; long idCssEnd = 0;
				IRobotLabel robotLabel = null;
				// is cross-section assigned to the current bar?
				if (robotBar.HasLabel(IRobotLabelType.I_LT_BAR_SECTION) != 0)
				{
					robotLabel = robotBar.GetLabel(IRobotLabelType.I_LT_BAR_SECTION);
					if (robotLabel != null)
						idCssBeg = robotLabel.UniqueId;
				}
				// When the label's UniqueId has a stored CrossSection, that object's Id becomes
				// the end cross-section id. Otherwise idCssEnd stays 0 and the end reuses the
				// begin section.
				if (dictCrossSectionParameter.ContainsKey(idCssBeg))
				{
					CrossSection rza;
					dictCrossSectionParameter.TryGetValue(idCssBeg, out rza);
					idCssEnd = rza.Id;
				};
				// Set cross-section to Member
				CrossSection cssBeg = openStructModel.CrossSection.FirstOrDefault(c => c.Id == idCssBeg);
				// FirstOrDefault yields null when no cross-section in the model has Id equal to
				// idCssBeg. This includes 0 when the bar has no section label.
				element1D.CrossSectionBegin = new ReferenceElement(cssBeg);
				// Cross-section END
				if (idCssEnd > 0)
				{
					CrossSection cssEnd = openStructModel.CrossSection.FirstOrDefault(c => c.Id == idCssEnd);
					// If no cross-section matches idCssEnd, CrossSectionEnd is left unassigned.
					if (cssEnd != null)
						element1D.CrossSectionEnd = new ReferenceElement(cssEnd);
				}
				else
				{
					// Begin and end reference the same section, so the element has a constant
					// cross-section along its length.
					element1D.CrossSectionEnd = new ReferenceElement(cssBeg);
				}
				openStructModel.Element1D.Add(element1D);

				// composite to work with Element as it is one Member 
				Member1D member1D = new Member1D() { Id = idBarMem};
				String name = "B" + robotBar.Number;
				// A bar with no name is named from its number. For example, bar 12 with an empty
				// Name becomes "B12".
				if (robotBar.Name.Length > 0)
					name = robotBar.Name;
				member1D.Name = name;

				member1D.Elements1D.Add(new ReferenceElement(element1D));

				openStructModel.Member1D.Add(member1D);

				// member Help info
				MemberHelp tMHelp = new MemberHelp() { Number = robotBar.Number, IDEA_Id = member1D.Id, Length = robotBar.Length };
				// Dictionary.Add throws if this id is already a key, so each bar must map to a
				// distinct id.
				myDictMemberHelp.Add(member1D.Id, tMHelp);

				robotLabel = null;
				robotBar = null;
			}	// end for bar loop

			barsSelection = null;
		}

		/// <summary>
		/// Replaces any earlier ResultOnMembers list with a new empty one, then reports progress
		/// before and after filling internal forces for the members.
		/// </summary>
		public void ResultsForLoadCaseContainer(RobotProject RobotProject, OpenModel openStructModel, OpenModelResult openStructModelR)
		{
			// 1) Internal forces
			openStructModelR.ResultOnMembers = new List<ResultOnMembers>();
			if (Worker != null) Worker.ReportProgress(progressPercent: 70, userState: Properties.Resources.Internalforces); //"Internal Forces processed"
			// Runs after the list is created, so FillInternalForces writes into the fresh, empty
			// collection.
			FillInternalForces(RobotProject, openStructModel, openStructModelR);

			// 2) Deformations
			if (Worker != null) Worker.ReportProgress(progressPercent: 90, userState: Properties.Resources.Deformations); //"Deformations"
		}
	}


}
