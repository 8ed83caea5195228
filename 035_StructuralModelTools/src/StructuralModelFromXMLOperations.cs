/*
 * Reads a structural model from XML, with subclasses supplying how materials and load groups are
 * built. The shared helpers parse attributes with the invariant culture and return zero when the
 * element or attribute is absent. Headers are resolved by matching a header child's value text and
 * rewriting its local name. Material parameters resolve a header first and then read its "val"
 * attribute into a dictionary keyed by parameter name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using GALVENO.StructModel.Libraries.Material;

namespace StructuralModelTools
{
	internal abstract partial class StructuralModelFromXMLOperations
	{
		/// <summary>
		/// Both issue holders are stored as passed, so this instance and the caller share the same
		/// objects.
		/// </summary>
		NonConformityImportItems nonConfItems;
		IList<INonConformityIssue> importNonConformity;

		/// <summary>
		/// Integer keys map to materials; the field is internal so subclasses and partial parts can
		/// fill or read it.
		/// </summary>
		internal IDictionary<int, IMaterial> mapMaterials;

		internal abstract void AddMaterial(XNamespace ns, XElement xmater, XElement defFile, IStructuralModel structuralModel);
		internal abstract bool AddSteelMaterial();

		internal abstract GALVENO.StructModel.Loading.ILoadGroup CreateLoadGroup(IStructuralModel structuralModel, int loadGroupId);
		internal abstract void SetLoadGroupCoeff(GALVENO.StructModel.Loading.ILoadGroup loadGroup, int xmlType);

		internal StructuralModelFromXMLOperations(NonConformityImportItems nonConfItems, IList<INonConformityIssue> importNonConformity, IDictionary<int, IMaterial> mapMaterials)
		{
			this.nonConfItems = nonConfItems;
			this.importNonConformity = importNonConformity;
			this.mapMaterials = mapMaterials;
		}

		/// <summary>
		/// Returns 0 when the element or the attribute is missing; "12" gives 12, while non-integer
		/// text throws FormatException and values beyond Int32 throw OverflowException.
		/// </summary>
		internal int GetIntXmlAtt(XElement elem, string att)
		{
			int res = 0;
			if (elem != null)
			{
				XAttribute xatt = elem.Attribute(att);
				if (xatt != null)
				{
					string value = xatt.Value;
					if (value != null)
					{
						res = int.Parse(value, System.Globalization.NumberFormatInfo.InvariantInfo);
					}
				}
			}
			return res;
		}


		/// <summary>
		/// Looks two levels down, then reports only when headerString is non-empty and check is
		/// true; either condition failing suppresses reporting but still returns the result.
		/// </summary>
		internal string GetHeaderString(XNamespace ns, XElement xnode, string textHeader, string inputChar, string headerString = "", bool check = true)
		{
			XElement xheader = (XElement)xnode.Element(ns + Singletons.ParameterIdFactory.ReadEncodedString(983))?.Element(ns + "Header");

			if (xheader == null)
			{
				if ((headerString != string.Empty) && check)
				{
					this.ISNonConf(string.Empty, Singletons.ParameterIdFactory.ReadEncodedString(997), Singletons.MeridianMarker.ToName(xnode));
				}
				return string.Empty;
			}
			else
			{
				// The private overload does the matching and returns empty when no child matches.
				string value = GetHeaderString(xheader, textHeader, inputChar);
				if ((headerString != string.Empty) && check)
				{
					this.ISNonConf(value, textHeader, headerString);
				}
				return value;
			}

		}

		/// <summary>
		/// An empty node name returns 0 before lookup; a null elem throws on the Element call.
		/// </summary>
		internal double GetDoubleXmlAtt(XNamespace ns, XElement elem, string xmlNode, string xmlAtt)
		{
			double res = 0;
			if (xmlNode == string.Empty) return 0;
			XElement xelem = (XElement)elem.Element(ns + xmlNode);
			if (xelem != null)
			{
				XAttribute xatt = xelem.Attribute(xmlAtt);
				if (xatt != null)
				{
					res = double.Parse(xatt.Value, System.Globalization.NumberFormatInfo.InvariantInfo);
				}
			}
			return res;
		}

		/// <summary>
		/// Returns false and adds nothing when no header resolves; Add throws ArgumentException on
		/// a repeated paramName.
		/// </summary>
		internal static bool AddMaterialParam(string paramName, string inputChar, bool check, XNamespace ns, XElement xmater, XElement xmaterial,
			XElement nodesDef, IDictionary<string, double> matParams, string missingMatParam)
		{
			string header = GetParamString(ns, xmater, paramName, nodesDef, inputChar, Singletons.ParameterIdFactory.ReadEncodedString(1008), check, missingMatParam, "");
			if (header != string.Empty)
			{
				double value = getAttribute(ns, xmaterial, header, "val");
				matParams.Add(paramName, value);
				return true;
			}
			return false;
		}

		internal static bool AddMaterialParamInt(string paramName, string inputChar, bool check, XNamespace ns, XElement xmater, XElement xmaterial,
			XElement nodesDef, IDictionary<string, double> matParams, string missingMatParam)
		{
			string header = GetParamString(ns, xmater, paramName, nodesDef, inputChar, Singletons.ParameterIdFactory.ReadEncodedString(1008), check, missingMatParam, "");
			if (header != string.Empty)
			{
				// The integer is widened to double when stored, so 3 is kept as 3.0.
				int value = getIntAttribute((XElement)xmaterial.Element(ns + header), "val");
				matParams.Add(paramName, value);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Only spaces are trimmed before matching, and only element children are read; each is
		/// expected to have a value attribute. For example, a local name of "Header12" with inputChar "Col"
		/// returns "Col12".
		/// </summary>
		string GetHeaderString(XElement xheader, string textHeader, string inputChar)
		{
			// The first matching child wins, and a child lacking a value attribute throws
			// NullReferenceException.
			foreach (var item in xheader.Elements())
			{
				XElement xelem = (XElement)item;
				if (((XElement)xelem).Attribute("value").Value.Trim(new char[] { ' ' }) == textHeader)
				{
					return xelem.Name.LocalName.Replace("Header", inputChar);
				}
			}
			return string.Empty;
		}

		void ExceptionCheck(string value, string expected, string xmlNode)
		{
			// Only an empty string throws; a null value passes without error.
			if (value == string.Empty)
			{
				throw new Exception(string.Format(Singletons.ParameterIdFactory.ReadEncodedString(1017), Environment.NewLine, expected, xmlNode));
			}
		}

	}
}
