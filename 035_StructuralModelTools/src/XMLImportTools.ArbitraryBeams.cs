/*
 * Reads project information and arbitrary-beam container records from an XML document, and
 * resolves the begin and end cross-sections of a span. GetProjectInfoData and AddArbitraryBeamData
 * both follow the same pattern: find a section under root, use its Filter's Project attribute to
 * pick the matching definition in defFile, resolve child node names through NodeInnerTextByName,
 * then read values from each record. AddArbitraryBeamData first copies its messages and
 * nonconformity map into class-level fields. GetSpanEndsCss maps haunch references through an
 * optional conversion table into mapCrossSections, and for one-haunch spans may build new haunched
 * sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Geometry;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Loading;
using StructuralModelTools;
using GALVENO.StructModel.Objects;
using GALVENO.StructModel.Structures;
using Singletons;


// ReSharper disable once CheckNamespace
namespace StructuralModelTools
{
		/// <summary>
	/// Class used for importing projects in XML formats
	/// </summary>
	public partial class XMLImportTools
	{

		#region Public methods
		/// <summary>
		/// Gets project data
		/// </summary>
		/// <param name="ns">namespace</param>
		/// <param name="root">root element</param>
		/// <param name="defFile">element describing what data should be loaded</param>
		/// <param name="project">project</param>
		/// <param name="part">part</param>
		/// <param name="author">author</param>
		/// <param name="description">description</param>
		public static bool GetProjectInfoData(XNamespace ns, XElement root, XElement defFile, out String project, out String part, out String author, out String description)
		{
			// The outputs start empty, so a false return or any skipped field still leaves a
			// defined empty string.
			project = String.Empty;
			part = String.Empty;
			author = String.Empty;
			description = String.Empty;

			// Without a ProjectInformation section the method returns false and all four outputs
			// stay empty.
			XElement eProjDescription = DescendedChildElementByName(ns, root, "ProjectInformation");
			if (eProjDescription != null)
			{
				// The Filter's Project attribute selects which ProjectInformation definition in
				// defFile drives the node-name lookups below.
				var defProj = eProjDescription.Element(ns + "Filter").Attribute("Project").Value;
				var eDef = DescendedChildElementByName(ns, defFile, "ProjectInformation", defProj);

				// Each lookup yields the child node name that holds one field; an empty result
				// means that field is not read and stays empty.
				String projNode = NodeInnerTextByName(ns, eProjDescription, "ProjectNameText", eDef, "ProjectName", ParameterIdFactory.ReadEncodedString(1008), false, "", "");
				String partNode = NodeInnerTextByName(ns, eProjDescription, "ProjectPartText", eDef, "ProjectPart", ParameterIdFactory.ReadEncodedString(1008), false, "", "");
				String authorNode = NodeInnerTextByName(ns, eProjDescription, "AuthorText", eDef, "Author", ParameterIdFactory.ReadEncodedString(1008), false, "", "");
				String descNode = NodeInnerTextByName(ns, eProjDescription, "DescriptionText", eDef, "Description", ParameterIdFactory.ReadEncodedString(1008), false, "", "");

				// Only the first ProjectInformation descendant is used, because the loop returns
				// true on its first pass; with none the method falls through to false.
				var descs = eProjDescription.Descendants(ns + "ProjectInformation");
				foreach (var desc in descs)
				{
					// Every field reads its value from the same attribute name, produced by
					// ParameterIdFactory.
					if (projNode != String.Empty) project = desc.Element(ns + projNode).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
					if (partNode != String.Empty) part = desc.Element(ns + partNode).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
					if (authorNode != String.Empty) author = desc.Element(ns + authorNode).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
					if (descNode != String.Empty) description = desc.Element(ns + descNode).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates list of beam objects containing arbitrary cross-sections
		/// </summary>
		/// <param name="ns">namespace</param>
		/// <param name="root">root element</param>
		/// <param name="defFile">element describing what data should be loaded</param>
		/// <param name="cssArbBeams">list for loaded arbitrary beams</param>
		/// <param name="missingParamMsgInp">missing parameter message</param>
		/// <param name="nonConf">a map of values which did not conformed to the expected value from the filter</param>
		public static void AddArbitraryBeamData(XElement defFile, XNamespace ns, XElement root, IList<ArbitraryBeamDataXml> cssArbBeams, string missingParamMsgInp, string errorMsgInp, string containerMsgInp, string missingMsgInp, string missingParamHint, IDictionary<string, IList<Guid>> nonConf = null)
		{
			// These class-level fields outlive the call, and each call replaces whatever the
			// previous call stored.
			missingParamMsg = missingParamMsgInp;
			errorMsg = errorMsgInp;
			containerMsg = containerMsgInp;
			missingMsg = missingMsgInp;
			nonConformity = nonConf;

			XElement eMeta = DescendedChildElementByName(ns, root, "Containers");
			if (eMeta != null)
			{
				var defProj = eMeta.Element(ns + "Filter").Attribute("Project").Value;
				var ePropVal = DescendedChildElementByName(ns, defFile, "ArbitraryBeams", defProj);
				// The ID node name is resolved with false for the flag that the other four lookups
				// pass as true.
				String idNode = NodeInnerTextByName(ns, eMeta, "ID", ePropVal, "ID", ParameterIdFactory.ReadEncodedString(1008), false, missingParamMsg, missingParamHint);
				String nameNode = NodeInnerTextByName(ns, eMeta, "Name", ePropVal, "Name", ParameterIdFactory.ReadEncodedString(1008), true, missingParamMsg, missingParamHint);
				String undergrNode = NodeInnerTextByName(ns, eMeta, "IsUnderground", ePropVal, "IsUnderground", ParameterIdFactory.ReadEncodedString(1008), true, missingParamMsg, missingParamHint);
				String bearLengthNode = NodeInnerTextByName(ns, eMeta, "BearingLength", ePropVal, "BearLength", ParameterIdFactory.ReadEncodedString(1008), true, missingParamMsg, missingParamHint);
				String inclineAngleNode = NodeInnerTextByName(ns, eMeta, "InclineAngle", ePropVal, "InclineAngle", ParameterIdFactory.ReadEncodedString(1008), true, missingParamMsg, missingParamHint);

				// Each AbstractContainer yields at most one entry in cssArbBeams; containers
				// rejected for a bad Id are skipped entirely.
				var cssElems = eMeta.Descendants(ns + "AbstractContainer");
				foreach (var cssElem in cssElems) {
					ArbitraryBeamDataXml data = new ArbitraryBeamDataXml();
					// Geometry and material are read from the container's Container value before
					// any of the optional fields.
					data.ReadGeometryAndMaterial(NodeDoubleValueByName(cssElem, "Container"));

					ArbitraryBeamDataXml currData = data;

					XElement helpFilter = null;
					// id holds the record's name text and is the key reported with nonconformity
					// entries; without a name node it stays empty.
					var id = String.Empty;
					if (nameNode != String.Empty)
					{
						id = cssElem.Element(ns + nameNode).Attribute(ParameterIdFactory.ReadEncodedString(1011)).Value;
					}
					if (idNode != String.Empty)
					{
						helpFilter = cssElem.Element(ns + idNode);
						// An Id below 1, such as 0 or -3, records a nonconformity and the continue
						// skips this container, so it is never added.
						currData.Id = NodeIntValueByName(helpFilter, ePropVal, ParameterIdFactory.ReadEncodedString(16116), missingParamMsg);
						if (currData.Id < 1)
						{
							AddToNonConformity(new Guid(ParameterIdFactory.ReadEncodedString(26293)), id);
							continue;
						}
					}
					else
					{
						// When no ID node is defined, the record is flagged but still processed
						// and added.
						AddToNonConformity(new Guid(ParameterIdFactory.ReadEncodedString(26293)), id);
					}
					if (undergrNode != String.Empty)
					{
						helpFilter = cssElem.Element(ns + undergrNode);
						// Underground is true only for a value of exactly 1; a value of 0 or 2
						// gives false.
						currData.Underground = NodeDoubleValueByName(helpFilter, ParameterIdFactory.ReadEncodedString(1011)) == 1;
					}
					if (bearLengthNode != String.Empty)
					{
						helpFilter = cssElem.Element(ns + bearLengthNode);
						currData.BearLength = NodeDoubleValueByName(helpFilter, ParameterIdFactory.ReadEncodedString(975));
					}
					if (inclineAngleNode != String.Empty)
					{
						helpFilter = cssElem.Element(ns + inclineAngleNode);
						bool rightNonConformCheck = false;
						// This overload reports through rightNonConformCheck whether the angle
						// failed the definition's check; a flagged angle is still stored and the
						// beam kept.
						currData.InclineAngle = NodeDoubleValueByName(helpFilter, ePropVal, out rightNonConformCheck);
						if (rightNonConformCheck)
						{
							AddToNonConformity(new Guid(ParameterIdFactory.ReadEncodedString(26366)), id);
						}
					}
					cssArbBeams.Add(currData);
				}
			}
		}
		/// <summary>
		/// Finds and returns boundary cross-sections (css)
		/// </summary>
		/// <param name="ns">namespace</param>
		/// <param name="root">root element</param>
		/// <param name="defFile">element describing what data should be loaded</param>
		public static Boolean GetSpanEndsCss(XElement defFile, XElement root, ISimpleConversionTableID tableCss, ISimpleConversionTableID tableGeneratedCss, ICssFactory cssFactory, IMaterialFactory matFactory,
			IDictionary<Int32, ICrossSection> mapCrossSections, IDictionary<Int32, IMaterial> mapMaterials, SpanBeamDataXml span, String missingParamMsg, String errorMsg, String containerMsg, String missingMsg,
			String missingParamHint, IList<GeneratedCss> generatedCssList, IDictionary<String, Int32> mapCreatedCssIndex, Int32 cssIdBegOrig, Int32 cssIdEndOrig, out ICrossSection cssBegin, out ICrossSection cssEnd)
		{
			// Both outputs start null, so every early false return leaves them null.
			cssBegin = null;
			cssEnd = null;

			// A span whose length is under 1e-10 in magnitude has no usable ends and is rejected.
			if (Math.Abs(span.SpanLenght) < 0.0000000001)
				return false;

			HaunchDataXml haunchCrossSectionB;
			
			// With one haunch, both ends are derived from HaunchRef1.
			if (span.HaunchCount == 1)
			{
				Int32 id = span.HaunchRef1;

				// tableCss optionally remaps the reference; for example, if 12 maps to 40, the
				// lookup uses 40, and without a table or entry the original id is kept.
				if (tableCss != null)
				{
					object newId;
					if (tableCss.TryGetSimpleResultValue(id, out newId))
						id = (Int32)newId;
				}

				// A missing or null section for the reference ends the method with false.
				if (!mapCrossSections.TryGetValue(id, out cssBegin) || cssBegin == null)
					return false;

				if (Math.Abs(span.SpanLenght) < 0.0000000001)
					return false;
					
				// Only when both tendon counts are zero is the span rejected here.
				if (span.TendonCount1 == 0)
				{
					if (span.TendonCount2 == 0)
						return false;
				}
					
				haunchCrossSectionB = new HaunchDataXml();
				haunchCrossSectionB.HaunchID = span.HaunchRef1;
				// The referenced section's parameters are fetched; a null or empty result returns
				// false, because the first parameter is needed as the template key.
				IDictionary<String, Double> dictP = Helper.GetCrossSectionParameters(defFile, root, span.HaunchRef1, missingParamMsg, errorMsg, containerMsg, missingMsg, missingParamHint);
				if (dictP == null || dictP.Count < 1)
					return false;

				haunchCrossSectionB.HaunchParams = new Dictionary<String, Double>();
				KeyValuePair<String, Double> first = dictP.First();

				Double t = -1;
				// With one tendon at an open beginning, a new section is built from the referenced
				// one with Span1HaunchDepth replacing its first parameter, numbered from
				// cssIdBegOrig. A closed beginning keeps the section found above.
				if (span.TendonCount1 == 1)
				{
					if (!span.BeginSectionClosed)
					{
						t = 1;
						haunchCrossSectionB.HaunchParams.Add(first.Key, span.Span1HaunchDepth);
						cssBegin = CreateHaunchedCrossSection(defFile, root, tableCss, tableGeneratedCss, cssFactory, mapCrossSections, matFactory,
							mapMaterials, haunchCrossSectionB, t, missingParamMsg, errorMsg, containerMsg, missingMsg, missingParamHint, generatedCssList, mapCreatedCssIndex,
							cssIdBegOrig);
					}
				}
				else
				{
					// For any other tendon count, the begin section is looked up again from the
					// mapped reference.
					id = span.HaunchRef1;
					if (tableCss != null)
					{
						object newId;
						if (tableCss.TryGetSimpleResultValue(id, out newId))
							id = (Int32)newId;
					}
					mapCrossSections.TryGetValue(id, out cssBegin);
				}

				if (span.TendonCount2 == 1)
				{
					if (!span.EndSectionClosed)
					{
						t = 1;
						// Clearing first makes the end section carry only Span2HaunchDepth, not
						// the begin depth added above.
						haunchCrossSectionB.HaunchParams.Clear();
						haunchCrossSectionB.HaunchParams.Add(first.Key, span.Span2HaunchDepth);
						cssEnd = CreateHaunchedCrossSection(defFile, root, tableCss, tableGeneratedCss, cssFactory, mapCrossSections, matFactory,
							mapMaterials, haunchCrossSectionB, t, missingParamMsg, errorMsg, containerMsg, missingMsg, missingParamHint, generatedCssList, mapCreatedCssIndex,
							cssIdEndOrig);
					}
				}
				else
				{
					// The end section is looked up from the mapped reference rather than built.
					id = span.HaunchRef1;
					if (tableCss != null)
					{
						object newId;
						if (tableCss.TryGetSimpleResultValue(id, out newId))
							id = (Int32)newId;
					}
					mapCrossSections.TryGetValue(id, out cssEnd);
				}

				// Success requires both ends, so a failed creation or lookup on either side gives
				// false.
				return cssBegin != null && cssEnd != null;

			}

			// With two haunches, begin and end come from HaunchRef1 and HaunchRef2, each remapped
			// through tableCss; no new sections are created.
			if (span.HaunchCount == 2)
			{
				// There are cross-sections on all ends
				Int32 cssBeginId = span.HaunchRef1;
				
				if (tableCss != null)
				{
					object newId;
					if (tableCss.TryGetSimpleResultValue(cssBeginId, out newId))
						cssBeginId = (Int32)newId;
				}

				if (!mapCrossSections.TryGetValue(cssBeginId, out cssBegin) || cssBegin == null)
					return false;

				Int32 cssEndId = span.HaunchRef2;
				
				if (tableCss != null)
				{
					object newId;
					if (tableCss.TryGetSimpleResultValue(cssEndId, out newId))
						cssEndId = (Int32)newId;
				}

				// A missing or null end section returns false even though cssBegin was already
				// assigned.
				if (!mapCrossSections.TryGetValue(cssEndId, out cssEnd) || cssEnd == null)
					return false;

				return true;
			}

			// Any other haunch count, such as 0 or 3, resolves nothing and returns false.
			return false;
		}
		#endregion
	}
}
