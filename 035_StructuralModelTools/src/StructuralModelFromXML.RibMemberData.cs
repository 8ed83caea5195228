/*
 * Builds the data object for one rib member from its XML element. Property names are first looked
 * up through the member definitions and node definitions. The attached member and slab IDs are
 * then read, and the rib eccentricities are chosen by how many support plates the object reports.
 * Finally the slab depth is resolved, falling back to 0.2 and logging a SlabForRibNotFound error
 * when no slab is found.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using GALVENO;
using CI.Exceptions;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.ProjectData;
using GALVENO.Services;
using GALVENO.Services.NonConformity;
using CI.Struct.Calculation;
using CI.StructuralElements;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML
	{
		private MemberDataXml GetMemberDataToCreateRib(XNamespace ns, XElement root, XElement member1Ds, XElement member1D, XElement nodesDef, string memberName, int cssId, string missingRibParam, string missingSlabParam)
		{
			// Each lookup yields an element name; an empty string means no name was found, and the
			// matching field below then keeps its default.
			string startMemberProperty = GetPropertyName(ns, member1Ds, "Start_AttachedMemberID", nodesDef, "Start", "EndPoint", false, missingRibParam, "");
			string startSlabProperty = GetPropertyName(ns, member1Ds, "Start_AttachedSlabID", nodesDef, "Start", "EndPoint", false, missingRibParam, "");
			string endMemberProperty = GetPropertyName(ns, member1Ds, "End_AttachedMemberID", nodesDef, "End", "EndPoint", false, missingRibParam, "");
			string endSlabProperty = GetPropertyName(ns, member1Ds, "End_AttachedSlabID", nodesDef, "End", "EndPoint", false, missingRibParam, "");
			// The X eccentricity source is looked up under the same "End_AttachedSlabID" key as
			// endSlabProperty, so both can name the same element.
			string eccXSource = GetSourceID(ns, member1Ds, "End_AttachedSlabID", "EndPoint", string.Empty, false);
			string slabProperty = GetPropertyName(ns, member1Ds, "Rib_SlabID", nodesDef, "Slab", "EndPoint", false, missingRibParam, "");
			string eccYProperty = GetPropertyName(ns, member1Ds, "Rib_EccentricityY", nodesDef, "EccentricityY", "EndPoint", false, missingRibParam, "");
			string eccYSource = GetSourceID(ns, member1Ds, "Rib_EccentricityY", "EndPoint", string.Empty, false);
			if (nodesDef != null)
			{
				// With node definitions present, both source IDs are re-resolved from the end
				// points: the X source and the Y source both use "End".
				eccXSource = GetSourceFromEndPoint(eccXSource, ns, nodesDef, "End", "", "", "", true);
				eccYSource = GetSourceFromEndPoint(eccYSource, ns, nodesDef, "End", "", "", "", true);
			}
			MemberDataXml memberDataXml = new MemberDataXml();
			// Each field is set to 0 first, so a missing property name leaves the ID at 0 rather
			// than unset.
			memberDataXml.SetStartAttachedMember(0);
			if (startMemberProperty != string.Empty)
			{
				XElement xelement = member1D.Element(ns + startMemberProperty);
				// The ID is taken from the "Member1D_Property_Value" content of the child element
				// named by the resolved property.
				memberDataXml.SetStartAttachedMember(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetStartAttachedSlab(0);
			if (startSlabProperty != string.Empty)
			{
				XElement xelement = member1D.Element(ns + startSlabProperty);
				memberDataXml.SetStartAttachedSlab(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetEndAttachedMember(0);
			if (endMemberProperty != string.Empty)
			{
				XElement xelement = member1D.Element(ns + endMemberProperty);
				memberDataXml.SetEndAttachedMember(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetEndAttachedSlab(0);
			if (endSlabProperty != string.Empty)
			{
				XElement xelement = member1D.Element(ns + endSlabProperty);
				memberDataXml.SetEndAttachedSlab(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			// These 1.0 defaults survive only when the plate count is not 0, 1 or 2, or when no
			// usable name exists in the chosen branch.
			memberDataXml.SetRibEccX(1.0);
			memberDataXml.SetRibEccY(1.0);
			// The support-plate count read here comes from the object just built, after only the
			// attached members and slabs were set.
			if (memberDataXml.GetNumberOfSuppPlates() == 2)
			{
				if (endSlabProperty != string.Empty)
				{
					XElement xelement = member1D.Element(ns + endSlabProperty);
					// With two plates, X is read straight from the end-slab element; if member1D
					// has no such child, X becomes 0.0 rather than staying 1.0.
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				if (eccYProperty != string.Empty)
				{
					XElement xelement = member1D.Element(ns + eccYProperty);
					memberDataXml.SetRibEccY(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
			}
			else if (memberDataXml.GetNumberOfSuppPlates() == 1)
			{
				// With one plate, the resolved source IDs are preferred, and the property names
				// are used only when a source ID is empty.
				if (eccXSource != string.Empty)
				{
					XElement xelement = member1D.Element(ns + eccXSource);
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				else if (endSlabProperty != string.Empty)
				{
					XElement xelement = member1D.Element(ns + endSlabProperty);
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				if (eccYSource != string.Empty)
				{
					XElement xelement = member1D.Element(ns + eccYSource);
					memberDataXml.SetRibEccY(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				else if (eccYProperty != string.Empty)
				{
					XElement xelement = member1D.Element(ns + eccYProperty);
					memberDataXml.SetRibEccY(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
			}
			else if (memberDataXml.GetNumberOfSuppPlates() == 0)
			{
				// With no support plates both eccentricities are overwritten with 0.0 regardless
				// of the XML.
				memberDataXml.SetRibEccX(0.0);
				memberDataXml.SetRibEccY(0.0);
			}
			double? slabDepth = null;
			if (slabProperty != string.Empty)
			{
				XElement xelement = member1D.Element(ns + slabProperty);
				// With a slab property, depth is looked up from that element; otherwise the other
				// overload is called with -1.
				slabDepth = GetSlabDepthOfRib(ns, root, xelement, nodesDef, this.defFile, missingRibParam, missingSlabParam, "");
			}
			else
			{
				slabDepth = GetSlabDepthOfRib(ns, root, this.defFile, -1, missingSlabParam, "");
			}
			// The error is logged whenever no slab property name was found, even if the fallback
			// lookup returned a depth.
			bool logMissingSlab = !(slabDepth != null) || slabProperty == string.Empty;
			// A null depth is stored as 0.2, so a rib always gets a positive depth: a missing slab
			// gives 0.2, while a found depth of 0.15 stays 0.15.
			memberDataXml.SetSlabDepth((slabDepth != null) ? slabDepth.GetValueOrDefault() : 0.2);
			if (logMissingSlab)
			{
				LogMessageError(typeof(SlabForRibNotFound).FullName, memberName);
			}
			return memberDataXml;
		}
	}
}
