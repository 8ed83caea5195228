/*
 * Builds nodes and rigid links of a structural model from XML, and computes cross-section
 * characteristics phase by phase. AddNodes reads points under the root's GlobalDefinitions element
 * and stores them in mapNodes keyed by integer ID. AddRigidLinks later resolves link end IDs
 * against that map, so nodes must be added first. The names of the elements to read come from
 * defFile, with hard-coded fallbacks. Small helpers parse attributes with the invariant culture
 * and return 0 when an element or attribute is absent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.Geometry3D;
using CI.BasicTypes;
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.K2Solver;
using CI.Geometry2D;
using GALVENO.Services.Common;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		/// <summary>
		/// Throws InvalidOperationException when root has no GlobalDefinitions element, so a file
		/// without node definitions stops the load.
		/// </summary>
		private void AddNodes(XNamespace ns, XElement root, IGeomItemFactory3D geomItemFactory)
		{
			// first get pre-defined unit name
			XElement globalDef = GetNodeByName(ns, root, "GlobalDefinitions");
			if (globalDef != null)
			{
				// there are global unit definitions
				string unitForce = "N";
				// These fallback element names stay in effect only when defFile has no
				// GlobalDefinitions section.
				string unitLenght = "mm";
				string unitVolume = "mm3";
				string unitPlaneAngle = "deg";

				// take the units from teh def file
				XElement unitsDef = GetNodeByName(ns, defFile, "GlobalDefinitions", null);
				// default definitions uses mm, N, deg
				if (unitsDef != null)
				{
					string sForce = UnitsEnumeratorHelper.GetEngForceUnit();
					string sLenght = UnitsEnumeratorHelper.GetEngLengthUnit();
					string sUnit = UnitsEnumeratorHelper.GetEngUnit();

					// reinitialize only for analysis
					unitForce = string.Empty;
					unitLenght = string.Empty;
					unitVolume = string.Empty;
					unitPlaneAngle = string.Empty;

					// reinitialize analysis units
					unitForce = GetStringValXmlNode(unitForce, ns, unitsDef, "UnitForce", sForce, sLenght, sUnit, true);
					unitLenght = GetStringValXmlNode(unitLenght, ns, unitsDef, "UnitLength", sForce, string.Empty, sUnit, true);
					unitVolume = GetStringValXmlNode(unitVolume, ns, unitsDef, "UnitVolume", string.Empty, string.Empty, string.Empty, true);
					unitPlaneAngle = GetStringValXmlNode(unitPlaneAngle, ns, unitsDef, "UnitPlaneAngle", string.Empty, string.Empty, string.Empty, true);
				}

				// Each Nodes child becomes one point. Its name comes from the c_m attribute of the
				// child element named by unitForce, and its key comes from the ID attribute, which
				// is 0 when the attribute is missing.
				foreach (XElement data in globalDef.Elements(ns.GetName("Nodes")))
				{
					XElement nodeValues = data.Element(ns.GetName(unitForce));

					string name = nodeValues.Attribute(XmlUtils.GetName("c_m")).Value;
					int id = GetIntXmlAtt(data, "ID");

					double coordX;
					double coordY;
					double coordZ;
					// Any coordinate whose element name is empty is left at 0.
					GetPointXml(ns, data, unitLenght, unitVolume, unitPlaneAngle, out coordX, out coordY, out coordZ);
					AddNode(geomItemFactory, name, id, coordX, coordY, coordZ);
				}
			}
			else
			{
				throw new InvalidOperationException(string.Format(Messages.MissingNode, UnitsEnumeratorHelper.GetEngForceUnit(), UnitsEnumeratorHelper.GetEngOtherToMMUnit()));
			}
		}

		private void AddNode(IGeomItemFactory3D geomItemFactory, string name, int id, double x, double y, double z)
		{
			IPoint3D node = geomItemFactory.CreatePoint3D(x, y, z);
			(node as IModelItem).SetName(name);
			// The ID is the key AddRigidLinks uses to find the link end points.
			mapNodes.Add(id, node);
		}

		/// <summary>
		/// Returns int of xml element attribute. Return 0 if the attribute is missing.
		/// </summary>
		private int GetIntXmlAtt(XElement elem, string att)
		{
			int xmlElem = 0;
			if (elem != null)
			{
				XAttribute xmlAtt = elem.Attribute(XmlUtils.GetName(att));
				if (xmlAtt != null)
				{
					string xmlVal = xmlAtt.Value;
					if (xmlVal != null)
					{
						// int.Parse throws FormatException on text that is not an integer, for
						// example "3.5", rather than returning 0.
						xmlElem = int.Parse(xmlVal, CultureInfo.InvariantCulture);
					}
				}
			}
			return xmlElem;
		}

		/// <summary>
		/// Returns int of xml element attribute. Return 0 if the child or the attribute is missing.
		/// </summary>
		private int GetChildAtt(XNamespace ns, XElement elem, string nameChild, string att)
		{
			int xmlElem = 0;
			XElement node = elem.Element(ns.GetName(nameChild));
			if (node != null)
			{
				if (node.Attribute(XmlUtils.GetName(att)) != null)
				{
					string xmlVal = node.Attribute(XmlUtils.GetName(att)).Value;
					if (xmlVal != null)
					{
						xmlElem = int.Parse(xmlVal, CultureInfo.InvariantCulture);
					}
				}
			}
			return xmlElem;
		}

		/// <summary>
		/// Returns double of xml element attribute. Return 0 if the node or the attribute is missing.
		/// </summary>
		private double GetDoubleXmlAtt(XNamespace ns, XElement elem, string xmlNode, string xmlAtt)
		{
			double command = 0;
			// An empty child name returns 0 without searching the element.
			if (xmlNode != string.Empty)
			{
				XElement node = elem.Element(ns.GetName(xmlNode));
				if (node != null)
				{
					XAttribute att = node.Attribute(XmlUtils.GetName(xmlAtt));
					if (att != null)
					{
						command = double.Parse(att.Value, CultureInfo.InvariantCulture);
					}
				}
			}

			return command;
		}

		private double GetDoubleXmlAtt(XElement elem, string att)
		{
			XAttribute xmlAtt = elem.Attribute(XmlUtils.GetName(att));
			if (xmlAtt != null)
			{
				// With the invariant culture, "2.5" parses as 2.5 on any machine locale.
				return double.Parse(xmlAtt.Value, CultureInfo.InvariantCulture);
			}

			return 0;
		}

		/// <summary>
		/// p1, p2 and p3 name the child elements whose c_m attribute holds X, Y and Z, in that
		/// order.
		/// </summary>
		private void GetPointXml(XNamespace ns, XElement point, string p1, string p2, string p3, out double coordX, out double coordY, out double coordZ)
		{
			coordX = 0;
			coordY = 0;
			coordZ = 0;

			if (p1 != string.Empty)
			{
				coordX = GetDoublefromUDFPattern(ns, point, p1, "c_m");
			}

			if (p2 != string.Empty)
			{
				coordY = GetDoublefromUDFPattern(ns, point, p2, "c_m");
			}

			if (p3 != string.Empty)
			{
				coordZ = GetDoublefromUDFPattern(ns, point, p3, "c_m");
			}
		}

		/// <summary>
		/// Add rigid links to the model
		/// </summary>
		private void AddRigidLinks(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			// init elements in model
			XElement nodes = GetNodeByName(ns, root, "RigidLink");
			if (nodes != null)
			{
				// Without a RigidLink section in defFile, no links are created even if root
				// contains link data.
				XElement unitsDef = GetNodeByName(ns, defFile, "RigidLink", null);
				if (unitsDef != null)
				{
					IStructureItemFactory structFactory = structuralModel.GetiStructureitemFactory();
					string xmlAttN1 = "mm3";
					string xmlAttN2 = "deg";
					string xmlAttLink1 = "Node2";
					string xmlAttLink2 = "LinkType";

					xmlAttN1 = GetStringValXmlNode(xmlAttN1, ns, unitsDef, string.Empty, string.Empty, string.Empty, string.Empty, true);
					xmlAttN2 = GetStringValXmlNode(xmlAttN2, ns, unitsDef, string.Empty, string.Empty, string.Empty, string.Empty, true);
					xmlAttLink1 = GetStringValXmlNode(xmlAttLink1, ns, unitsDef, string.Empty, string.Empty, string.Empty, string.Empty, true);
					xmlAttLink2 = GetStringValXmlNode(xmlAttLink2, ns, unitsDef, string.Empty, string.Empty, string.Empty, string.Empty, true);

					foreach (XElement data in nodes.Elements(ns.GetName("Nodes")))
					{
						// A missing child or attribute yields ID 0, so the lookup below succeeds
						// only if a node was registered with ID 0.
						int index = GetChildAtt(ns, data, xmlAttN1, "c_m");
						int index2 = GetChildAtt(ns, data, xmlAttN2, "c_m");
						IPoint3D iNode1 = null;
						IPoint3D iNode2 = null;

						// A link is created only when both end IDs are in mapNodes. Otherwise the
						// entry is skipped without error.
						if (mapNodes.TryGetValue(index, out iNode1) && mapNodes.TryGetValue(index2, out iNode2))
						{
							IRigidLink rigidLink = structFactory.CreateRigidLink();
							// Ensures a RigidLinkNode exists before its Position is assigned on
							// the next lines.
							if (rigidLink.SecondNode == null)
							{
								rigidLink.SecondNode = new RigidLinkNode();
							}

							rigidLink.SetFirstNode(iNode1);
							rigidLink.SecondNode.Position = iNode2;

							int link1 = GetChildAtt(ns, data, xmlAttLink1, "c_m");
							int link2 = GetChildAtt(ns, data, xmlAttLink2, "c_m");

							// Any nonzero value in the c_m attribute sets TransRelease to false. A
							// value of 0, or a missing attribute, leaves it as the factory created
							// it.
							if (link1 != 0)
							{
								rigidLink.TransRelease = false;
							}

							if (link2 != 0)
							{
								rigidLink.TransRelease = false;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Calculate all phases and set CalculatedCrossSectionCharacteristics to all phases.
		/// </summary>
		public static void CalculatePhasedAndSetCrossSectionCharacteristicsToPhases(ICrossSection originalIdeaCss)
		{
			var numberOfPhases = originalIdeaCss.GetNumberOfPhases();
			// Phases are numbered from 1 through numberOfPhases inclusive. For example, 3 phases
			// gives calls for 1, 2 and 3, and a count of 0 makes no calls.
			for (int i = 1; i <= numberOfPhases; i++)
			{
				CalculateAndSetCrossSectionCharacteristicsToPhase(originalIdeaCss, i);
			}
		}

		/// <summary>
		/// Calculate phase and set CalculatedCrossSectionCharacteristics to phase.
		/// </summary>
		public static void CalculateAndSetCrossSectionCharacteristicsToPhase(ICrossSection originalIdeaCss, int phase)
		{
			// The solver works on a clone, so the original's components receive results without
			// being passed to the solver themselves.
			var ideaCss = originalIdeaCss.Clone() as ICrossSection;
			var thicknesses = new List<double>();
			var regions = new List<IRegion2D>();
			// Collects the section and original thickness of each component in this phase. Both
			// lists share the same order, so index i of one matches index i of the other.
			foreach (var comp in ideaCss.Components.GetIComponents())
			{
				if (comp.GetPhase() == phase)
				{
					var thicknessIncCorr = comp.Section.GetOriginalSectionThickness();
					thicknesses.Add(thicknessIncCorr);
					regions.Add(comp.Section);
				}
			}

			var save = false;
			var solver = new CrossSectionFService();
			IMesh mesh = solver.GenerateMesh(regions, thicknesses);

			// The mesh is built only from this phase's regions, so the result describes that phase
			// alone.
			ICrossSectionFResults forceSolverResult = solver.CrossSectionFServiceCall(ideaCss, mesh, save);

			foreach (var comp in originalIdeaCss.Components.GetIComponents())
			{
				if (comp.GetPhase() == phase)
				{
					// Every component of the phase gets the same Item2 result object.
					comp.SetCalculatedCrossSectionCharacteristics(forceSolverResult.Item2);
				}
			}
		}
	}
}
