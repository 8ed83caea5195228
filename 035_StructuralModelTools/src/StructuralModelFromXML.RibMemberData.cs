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
		/// <summary>
		/// Builds rib data for one member from its mapped XML properties; any property whose name
		/// resolves to empty keeps the default set just before it is read.
		/// </summary>
		private MemberDataXml GetMemberDataToCreateRib(XNamespace ns, XElement root, XElement member1Ds, XElement member1D, XElement nodesDef, string memberName, int cssId, string missingRibParam, string missingSlabParam)
		{
			string text = GetPropertyName(ns, member1Ds, "Start_AttachedMemberID", nodesDef, "Start", "EndPoint", false, missingRibParam, "");
			string text2 = GetPropertyName(ns, member1Ds, "Start_AttachedSlabID", nodesDef, "Start", "EndPoint", false, missingRibParam, "");
			string text3 = GetPropertyName(ns, member1Ds, "End_AttachedMemberID", nodesDef, "End", "EndPoint", false, missingRibParam, "");
			string text4 = GetPropertyName(ns, member1Ds, "End_AttachedSlabID", nodesDef, "End", "EndPoint", false, missingRibParam, "");
			// The end slab property also has a source ID lookup, which can override the end slab
			// name as the eccentricity X source when exactly one support plate is reported.
			string text5 = GetSourceID(ns, member1Ds, "End_AttachedSlabID", "EndPoint", string.Empty, false);
			string text6 = GetPropertyName(ns, member1Ds, "Rib_SlabID", nodesDef, "Slab", "EndPoint", false, missingRibParam, "");
			string text7 = GetPropertyName(ns, member1Ds, "Rib_EccentricityY", nodesDef, "EccentricityY", "EndPoint", false, missingRibParam, "");
			string text8 = GetSourceID(ns, member1Ds, "Rib_EccentricityY", "EndPoint", string.Empty, false);
			if (nodesDef != null)
			{
				// With node definitions present, both source IDs are re-resolved from the end
				// points: the X source and the Y source both use "End".
				text5 = GetSourceFromEndPoint(text5, ns, nodesDef, "End", "", "", "", true);
				text8 = GetSourceFromEndPoint(text8, ns, nodesDef, "End", "", "", "", true);
			}
			MemberDataXml memberDataXml = new MemberDataXml();
			memberDataXml.SetStartAttachedMember(0);
			if (text != string.Empty)
			{
				XElement xelement = member1D.Element(ns + text);
				memberDataXml.SetStartAttachedMember(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetStartAttachedSlab(0);
			if (text2 != string.Empty)
			{
				XElement xelement = member1D.Element(ns + text2);
				memberDataXml.SetStartAttachedSlab(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetEndAttachedMember(0);
			if (text3 != string.Empty)
			{
				XElement xelement = member1D.Element(ns + text3);
				memberDataXml.SetEndAttachedMember(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetEndAttachedSlab(0);
			if (text4 != string.Empty)
			{
				XElement xelement = member1D.Element(ns + text4);
				memberDataXml.SetEndAttachedSlab(GetPropertyValueFromListString(xelement, "Member1D_Property_Value"));
			}
			memberDataXml.SetRibEccX(1.0);
			memberDataXml.SetRibEccY(1.0);
			// The support-plate count read here comes from the object just built, after only the
			// attached members and slabs were set.
			if (memberDataXml.GetNumberOfSuppPlates() == 2)
			{
				if (text4 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text4);
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				if (text7 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text7);
					memberDataXml.SetRibEccY(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
			}
			else if (memberDataXml.GetNumberOfSuppPlates() == 1)
			{
				if (text5 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text5);
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				else if (text4 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text4);
					memberDataXml.SetRibEccX(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				if (text8 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text8);
					memberDataXml.SetRibEccY(xelement != null ? ToDoubleInvariant(xelement, "Member1D_Property_Value") : 0.0);
				}
				else if (text7 != string.Empty)
				{
					XElement xelement = member1D.Element(ns + text7);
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
			double? num = null;
			if (text6 != string.Empty)
			{
				XElement xelement = member1D.Element(ns + text6);
				num = GetSlabDepthOfRib(ns, root, xelement, nodesDef, this.defFile, missingRibParam, missingSlabParam, "");
			}
			else
			{
				num = GetSlabDepthOfRib(ns, root, this.defFile, -1, missingSlabParam, "");
			}
			// The warning is logged when no depth was found, or when there is no Rib_SlabID
			// mapping even if the fallback lookup returned a depth.
			bool flag = !(num != null) || text6 == string.Empty;
			// A missing depth falls back to 0.2.
			memberDataXml.SetSlabDepth((num != null) ? num.GetValueOrDefault() : 0.2);
			if (flag)
			{
				LogMessageError(typeof(SlabForRibNotFound).FullName, memberName);
			}
			return memberDataXml;
		}
	}
}
