/*
 * Builds the line and point supports of a structural model from XML topology elements. Line
 * supports are appended to the model's support collection. Each one is then attached either to a
 * region segment of a 2D element found in mapElement2D or to the first segment of a polyline found
 * in mapPolyLine. Point supports are fetched by number, reset to free in every direction, placed
 * at a node from mapNodes and then passed to AplyGeneral. These maps, and mapReveresed, are only
 * read here, so lookups find nothing unless they were filled earlier. Integer direction codes read
 * from the XML become support types through GetIdeaSuppType, which SetSupportProperty applies per
 * direction.
 */
using CI.Common;
using GALVENO.StructModel.Structure;
using PrideZa.Diagnostics;
using CI.BasicTypes;
using CI.Material;
using CI.ProjectData;
using GALVENO.StructModel;
using CI.Geometry3D;
using CI.Geometry2D;
using CI.StructuralElements ;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using StructuralModelTools;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{

		/// <summary>
		/// Each lineSupport child adds a segment keyed by its X_NAME attribute. The kind of
		/// geometry comes from the id attribute of the parameters child named by the placement
		/// attribute: uniformDefault attaches a segment of a mapped region, and polyline attaches
		/// the first segment of a mapped polyline. Unknown kinds or unmapped ids leave the segment
		/// without a support segment.
		/// </summary>
		private void AddLineSupports(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			XElement supports = GetXmlElement(ns, root, XsdTagsTopology.lineSupports);
			if (supports != null)
			{
				// The tag name of the geometry child is read once from the container and reused
				// for every lineSupport.
				string names = GetSubElement(ns, supports, XsdTagsTopology.XSD_MEMBERUX, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
				foreach (XElement linesup in supports.Elements(ns + XsdTagsTopology.lineSupport))
				{
					ILineSupportSegment lsuppSegm = structuralModel.Supports.Append(GetAttributeInt(linesup, XsdTagsTopology.X_NAME));
					AplyGeneral(ns, linesup, supports, lsuppSegm, null);
					// Each lineSupport must contain this element with geometry and parameters
					// children, because the chained calls below dereference them directly.
					XElement xGeometry = linesup.Element(ns + names);
					string reference = GetAttributeString(xGeometry.Element(ns + XsdTagsTopology.XSD_GEOMETRY), XsdTagsTopology.REFERENCE, XsdTagsTopology.XSD_TOPOLOGY);
					string placement = GetAttributeString(xGeometry.Element(ns + XsdTagsTopology.XSD_GEOMETRY), XsdTagsTopology.XSD_PLACEMENT, XsdTagsTopology.XSD_TOPOLOGY);
					XElement xsuppGeom = xGeometry.Element(ns + XsdTagsTopology.parameters);
					// reference names the child inside parameters that holds the referenced id,
					// while placement names the child whose id attribute gives the geometry kind.
					string type = xsuppGeom.Element(ns + placement).Attribute(XsdTagsTopology.X_ID).Value;
					if (type == XsdTagsTopology.uniformDefault)
					{
						int supUniformId = GetSubElementInt(ns, xsuppGeom, reference, XsdTagsTopology.X_ID);
						if (mapElement2D.ContainsKey(supUniformId))
						{
							IElement2D surf = mapElement2D[supUniformId];
							// This tag name locates the segment index inside the lineSupport; when
							// it is empty, no segment is attached.
							string members = GetSubElement(ns, supports, XsdTagsTopology.XSD_MEMBER, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
							if (members != string.Empty)
							{
								int inx = GetSubElementInt(ns, linesup, members, XsdTagsTopology.X_ID);
								// The stored index counts segments in the original direction, so
								// it is mirrored when the region was reversed.
								inx = AdaptIndexSegment(surf.Region, inx);
								lsuppSegm.SetSupportSegment(surf.Region.Segments.ElementAt(inx));
							}
						}
					}

					if (type == XsdTagsTopology.polyline)
					{
						int suppPolylineId = GetSubElementInt(ns, xsuppGeom, reference, XsdTagsTopology.X_ID);
						if (mapPolyLine.ContainsKey(suppPolylineId))
						{
							IPolyLine3D polyline = mapPolyLine[suppPolylineId];
							if (polyline.Count() > 0)
							{
								lsuppSegm.SetSupportSegment(polyline.ElementAt(0));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// For a region recorded in mapReveresed, the indices 0..n-1 are listed, reversed, and the
		/// entry at inxSegment is taken, which gives n-1-inxSegment. For 4 segments, index 1 gives
		/// 2. Other regions return the index unchanged. An index outside 0..n-1 makes ElementAt
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		private int AdaptIndexSegment(IRegion3D region, int inxSegment)
		{
			if (mapReveresed.ContainsKey(region))
			{
				IList<int> ints = new List<int>();
				int inx = 0;
				while (inx < region.Segments.Count())
				{
					ints.Add(inx);
					inx++;
				}
				return ints.Reverse().ElementAt(inxSegment);
			}
			return inxSegment;
		}

        /// <summary>
        /// Six tag names, one per translation and rotation direction, are read from the container.
        /// When membersDef is non-null, each name is passed through the string GetSubElement
        /// extension against defFile. Every non-empty name yields an integer code from xsupp that
        /// GetIdeaSuppType turns into a support type, while an empty name leaves that direction as
        /// it was.
        /// </summary>
        private void SetSupportProperty(XNamespace ns, XElement xsupp, XElement xlineSupports, ISupportGeneral structSupp, XElement membersDef)
		{
			string membersUx = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERUX, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
			string membersUy = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERUY, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
			string membersUz = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERUZ, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
			string membersRx = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERRX, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
			string membersRy = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERRY, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
			string membersRz = GetSubElement(ns, xlineSupports, XsdTagsLoading.XSD_MEMBERRZ, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);

			if (membersDef != null)
			{
				membersUx = membersUx.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERUX, string.Empty, string.Empty, string.Empty, true);
				membersUy = membersUy.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERUY, string.Empty, string.Empty, string.Empty, true);
				membersUz = membersUz.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERUZ, string.Empty, string.Empty, string.Empty, true);
				membersRx = membersRx.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERRX, string.Empty, string.Empty, string.Empty, true);
				membersRy = membersRy.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERRY, string.Empty, string.Empty, string.Empty, true);
				membersRz = membersRz.GetSubElement(ns, defFile, XsdTagsLoading.XSD_LINEARSUPP_MEMBERRZ, string.Empty, string.Empty, string.Empty, true);

			}
			if (membersUx != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersUx, XsdTagsTopology.X_ID);
				structSupp.SetSupportUx(GetIdeaSuppType(id));
			}
			if (membersUy != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersUy, XsdTagsTopology.X_ID);
				structSupp.SetSupportUy(GetIdeaSuppType(id));
			}
			if (membersUz != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersUz, XsdTagsTopology.X_ID);
				structSupp.SetSupportUz(GetIdeaSuppType(id));
			}
			if (membersRx != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersRx, XsdTagsTopology.X_ID);
				structSupp.SetSupportRx(GetIdeaSuppType(id));
			}
			if (membersRy != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersRy, XsdTagsTopology.X_ID);
				structSupp.SetSupportRy(GetIdeaSuppType(id));
			}
			if (membersRz != string.Empty)
			{
				int id = GetSubElementInt(ns, xsupp, membersRz, XsdTagsTopology.X_ID);
				structSupp.SetSupportRz(GetIdeaSuppType(id));
			}

		}

		private void AddPointSupports(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			XElement supports = GetXmlElement(ns, root, XsdTagsTopology.pointSupports);
			if (supports != null)
			{
				// members is null when defFile gives nothing for pointSupports, and then the tag
				// names are used as read.
				XElement members = ns.GetSubElement(defFile, XsdTagsTopology.pointSupports, null);
				string memberUx = GetSubElement(ns, supports, XsdTagsTopology.XSD_MEMBERUX, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);
				string memberUy = GetSubElement(ns, supports, XsdTagsTopology.XSD_MEMBERUY, XsdTagsTopology.XSD_TOPOLOGY, string.Empty, true);

				// Only one name is remapped: memberUx when it is longer than one character,
				// otherwise memberUy.
				if (memberUx.Length > 1)
				{
					if (members != null)
					{
						memberUx = memberUx.GetSubElement(ns, members, XsdTagsTopology.XSD_POINTSUPP_MEMBERUX, string.Empty, string.Empty, string.Empty, true);
					}
				}
				else
				{
					if (members != null)
						memberUy = memberUy.GetSubElement(ns, members, XsdTagsTopology.XSD_POINTSUPP_MEMBERUY, string.Empty, string.Empty, string.Empty, true);

				}

				// The loop visits children carrying the lineSupport tag name.
				foreach (XElement pntSupp in supports.Elements(ns + XsdTagsTopology.lineSupport))
				{
					// nodenum stays 0 when neither name is longer than one character; when both
					// are, the memberUy id, read second, wins.
					int nodenum = 0;
					if (memberUx.Length > 1)
					{
						XElement geom = pntSupp.Element(ns + memberUx);
						nodenum = GetIdeSuppElement(geom);
					}
					if (memberUy.Length > 1)
					{
						XElement geom = pntSupp.Element(ns + memberUy);
						nodenum = GetAttributeInt(geom, XsdTagsTopology.XSD_ID);

					}

					int suppnum = GetAttributeInt(pntSupp, XsdTagsTopology.X_NAME);
					IPointSupportNode nodeSupp = structuralModel.Supports.GetNode(suppnum);
					// All six directions start as Free before AplyGeneral runs, so no restraint is
					// carried over from the node's earlier state.
					nodeSupp.SetSupportRx(SupportTypeInDirrection.Free);
					nodeSupp.SetSupportRy(SupportTypeInDirrection.Free);
					nodeSupp.SetSupportRz(SupportTypeInDirrection.Free);
					nodeSupp.SetSupportUx(SupportTypeInDirrection.Free);
					nodeSupp.SetSupportUy(SupportTypeInDirrection.Free);
					nodeSupp.SetSupportUz(SupportTypeInDirrection.Free);

					IPoint3D point = null;
					// A node number missing from mapNodes leaves the support's location unchanged.
					if (mapNodes.TryGetValue(nodenum, out point))
					{
						nodeSupp.SetLocation(point);
					}
					AplyGeneral(ns, pntSupp, supports, nodeSupp, members);
				}
			}
		}

		/// <summary>
		/// The namespace is taken from the element itself. The geometry child's reference attribute
		/// names the child inside parameters, and that child's id attribute is returned as the node
		/// number.
		/// </summary>
		private int GetIdeSuppElement(XElement xsuppGeometry)
		{
			XNamespace ns = xsuppGeometry.GetDefaultNamespace();
			string reference = GetAttributeString(xsuppGeometry.Element(ns + XsdTagsTopology.XSD_GEOMETRY), XsdTagsTopology.REFERENCE, XsdTagsTopology.XSD_TOPOLOGY);
			XElement refGeom = xsuppGeometry.Element(ns + XsdTagsTopology.parameters);
			return (GetSubElementInt(ns, refGeom, reference, XsdTagsTopology.X_ID));
		}

		/// <summary>
		/// Code 0 gives Fixed, 1 gives Free and 2 gives Spring; any other code, negative ones
		/// included, falls back to Free.
		/// </summary>
		private SupportTypeInDirrection GetIdeaSuppType(int supType) 
		{
			switch (supType) 
			{
				case (0):
					{
						return (SupportTypeInDirrection.Fixed);
					}
				case (1):
					{
						return (SupportTypeInDirrection.Free);
					}
				case (2):
					{
                        return (SupportTypeInDirrection.Spring);
					}
				default:
					return (SupportTypeInDirrection.Free);
			}
		}
	}
}
