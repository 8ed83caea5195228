/*
 * Reads the 1D member collection of an XML structural model and builds one member per member
 * element, with one analysis element for each segment of its polyline. Tag names are resolved
 * first, and a definition file found through GetOldFileXmlData overrides them. Each member element
 * is then read for offsets, alignment, releases, a cross-section id (converted, rotated or taken
 * from member data) and segment geometry, and plain or tapered elements are created from these.
 * The method relies on mapCrossSections already holding the model's cross sections by id, and it
 * fills mapMember1D and mapMember1DName for later lookups. Missing members or geometry are
 * reported through HandleNonConformity, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Windows;

using CI.Geometry3D;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;

using Singletons;

namespace StructuralModelTools
{
	/// <summary>
	/// Creates and loads structural model from XML files containing structural model and results.
	/// </summary>
	public partial class StructuralModelFromXML
	{
		/// <summary>
		/// Creates ModelTools model from 1D structural members.
		/// </summary>
		private void AddMembers1D(XNamespace ns, XElement root, IStructuralModel structuralModel, Func<ICrossSection, IDictionary<int, IList<FibreSettings>>, bool> recalculateGeneralCrossSection)
		{
			// Gets XElement with 1D structural members.
			XElement xMembers1D = GetElement(ns, root, ParameterIdFactory.FromId(16116));
			// The conversion table may be null; when it exists it maps cross-section ids read from
			// the file to ids in the model.
			ISimpleConversionTableID tableConv = structuralModel.DataContext.ConversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), ParameterIdFactory.FromId(15227));

			// Without a member collection, the only effect is the non-conformity reported in the
			// else branch.
			if (xMembers1D != null)
			{
				// When this is null, the tags from GetString and GetTagName stand, and every tag
				// set only inside the definition block below stays empty.
				XElement definitionFileXmlData = GetOldFileXmlData(ns, defFile, ParameterIdFactory.FromId(16116), null);
				// Name of the member.
				string memberNameTag = GetString(ns, xMembers1D, ParameterIdFactory.FromId(4650), definitionFileXmlData, ParameterIdFactory.FromId(1323), ParameterIdFactory.FromId(1008), true,
					XmlCheckSearchExceptions.ReturnNULL, XmlCheckXmlErrExceptions.ReturnNULL);
				// Segments of the member.
				string segmentsTag = GetString(ns, xMembers1D, ParameterIdFactory.FromId(14711), definitionFileXmlData, ParameterIdFactory.FromId(14765), ParameterIdFactory.FromId(1008), true,
					XmlCheckSearchExceptions.ReturnNULL, XmlCheckXmlErrExceptions.ReturnNULL);
				// Cross section of the member.
				string crossSectionTag = GetString(ns, xMembers1D, ParameterIdFactory.FromId(15227), definitionFileXmlData, ParameterIdFactory.FromId(16193), ParameterIdFactory.FromId(1008), true,
					XmlCheckSearchExceptions.ReturnNULL, XmlCheckXmlErrExceptions.ReturnNULL);
				string releaseValueTag = GetTagName(ns, xMembers1D, ParameterIdFactory.FromId(16270), ParameterIdFactory.FromId(1008), "", true);
				string memberTypeTag = GetTagName(ns, xMembers1D, ParameterIdFactory.FromId(16295), ParameterIdFactory.FromId(1008), "", true);
				string rotationAngleTag = GetTagName(ns, xMembers1D, ParameterIdFactory.FromId(16304), ParameterIdFactory.FromId(1008), string.Empty, false);
				// These tags are filled only from the definition file; left empty, the reads for
				// quadrant rotation, releases and alignment are skipped by their empty checks, so
				// those values stay zero.
				string rotationQuadrantTag = string.Empty;
				string offsetYTag = string.Empty;
				string offsetZTag = string.Empty;
				string releaseTypeTag = string.Empty;
				string relXmlTag0 = string.Empty;
				string relXmlTag1 = string.Empty;
				string relXmlTag2 = string.Empty;
				string relXmlTag3 = string.Empty;
				string relXmlTag4 = string.Empty;
				string relXmlTag5 = string.Empty;
				string alignmentTag = string.Empty;
				Dictionary<int, IList<CrossSectionRotated>> mapRotatedCss;
				string prefix, memberIdName, separator, segmentsName, crossSectionName, memberTypeName, rotationName;

				// Each GetDefinitionTagName call receives the current tag and its result replaces
				// it; member id, segments, cross section, member type and rotation use
				// XmlModelTags names with the separator, the rest pass empty strings.
				if (definitionFileXmlData != null)
				{
					prefix = string.Empty;
					memberIdName = XmlModelTags.MemberIdName;
					separator = XmlModelTags.TagSeparator;
					segmentsName = XmlModelTags.SegmentsName;
					crossSectionName = XmlModelTags.CrossSectionName;
					memberTypeName = XmlModelTags.MemberTypeName;
					rotationName = XmlModelTags.RotationName;
					memberNameTag = GetDefinitionTagName(memberNameTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(1323), prefix, memberIdName, separator, true);
					segmentsTag = GetDefinitionTagName(segmentsTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(14765), prefix, segmentsName, separator, true);
					crossSectionTag = GetDefinitionTagName(crossSectionTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16193), prefix, crossSectionName, separator, true);
					releaseValueTag = GetDefinitionTagName(releaseValueTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16315), "", "", "", true);
					memberTypeTag = GetDefinitionTagName(memberTypeTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16392), prefix, memberTypeName, separator, true);
					rotationAngleTag = GetDefinitionTagName(rotationAngleTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16469), prefix, rotationName, separator, false);
					// Quadrant and angle rotation resolve against the same rotation name, and the
					// quadrant tag takes precedence when both are found.
					rotationQuadrantTag = GetDefinitionTagName(rotationQuadrantTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16546), prefix, rotationName, separator, false);
					offsetYTag = GetDefinitionTagName(offsetYTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16623), "", "", "", true);
					offsetZTag = GetDefinitionTagName(offsetZTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16700), "", "", "", true);
					releaseTypeTag = GetDefinitionTagName(releaseTypeTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(16777), "", "", "", true);
					relXmlTag0 = GetDefinitionTagName(relXmlTag0, ns, definitionFileXmlData, ParameterIdFactory.FromId(16854), "", "", "", true);
					relXmlTag1 = GetDefinitionTagName(relXmlTag1, ns, definitionFileXmlData, ParameterIdFactory.FromId(16931), "", "", "", true);
					relXmlTag2 = GetDefinitionTagName(relXmlTag2, ns, definitionFileXmlData, ParameterIdFactory.FromId(17008), "", "", "", true);
					relXmlTag3 = GetDefinitionTagName(relXmlTag3, ns, definitionFileXmlData, ParameterIdFactory.FromId(17085), "", "", "", true);
					relXmlTag4 = GetDefinitionTagName(relXmlTag4, ns, definitionFileXmlData, ParameterIdFactory.FromId(17162), "", "", "", true);
					relXmlTag5 = GetDefinitionTagName(relXmlTag5, ns, definitionFileXmlData, ParameterIdFactory.FromId(17239), "", "", "", true);
					alignmentTag = GetDefinitionTagName(alignmentTag, ns, definitionFileXmlData, ParameterIdFactory.FromId(17316), "", "", "", true);
				}

				// Create dictionary with rotated cross sections.
				mapRotatedCss = new Dictionary<int, IList<CrossSectionRotated>>();
				// ribCssList is replaced on every call, while the two collections below are
				// created only when null and so keep entries from earlier calls.
				ribCssList = new List<int>();

				if (mapCreatedCssIndex == null)
				{
					mapCreatedCssIndex = new Dictionary<int, int>();
				}

				if (generatedCssList == null)
				{
					generatedCssList = new List<int>();
				}

				// Each member element is handled independently; a failure to find geometry affects
				// only that member.
				foreach (XElement xmember in xMembers1D.Elements(ns + ParameterIdFactory.FromId(1862)))
				{
					// Get id of the member.
					int memberId = GetInt(xmember, ParameterIdFactory.FromId(1869));
					// The name is used for non-conformity messages and for CheckTagsExist and
					// member data lookups before the member itself exists.
					string memberName = xmember.Element(ns + memberNameTag).Attribute(ParameterIdFactory.FromId(1011)).Value;
					double offsetY = GetDouble(ns, xmember, offsetYTag, ParameterIdFactory.FromId(1011));
					double offsetZ = GetDouble(ns, xmember, offsetZTag, ParameterIdFactory.FromId(1011));

					int alignmentType = 0;
					// An alignment type of 0 leaves the Z offsets as read; only types 2 and 4
					// change them later.
					if (!alignmentTag.Equals(string.Empty))
					{
						alignmentType = GetInt(xmember.Element(ns + alignmentTag), ParameterIdFactory.FromId(1011));
					}

					double release0 = 0d;
					double release1 = 0d;
					double release2 = 0d;
					double releaseValue = 0d;
					int releaseType = 0;
					if (!releaseTypeTag.Equals(string.Empty))
					{
						releaseType = GetInt(xmember.Element(ns + releaseTypeTag), ParameterIdFactory.FromId(1011));
						// Types 3 and 4 take their three values from the first tag group, types 1
						// and 2 from the second; if a group is incomplete the type is reset to 0
						// and the values stay zero.
						if (releaseType == 3 || releaseType == 4)
						{
							if (CheckTagsExist(relXmlTag0, relXmlTag1, relXmlTag2, memberName))
							{
								release0 = GetDouble(ns, xmember, relXmlTag0, ParameterIdFactory.FromId(1011));
								release1 = GetDouble(ns, xmember, relXmlTag1, ParameterIdFactory.FromId(1011));
								release2 = GetDouble(ns, xmember, relXmlTag2, ParameterIdFactory.FromId(1011));
							}
							else
							{
								releaseType = 0;
							}
						}

						// Because a type reset to 0 above no longer matches here, at most one tag
						// group is read per member.
						if (releaseType == 1 || releaseType == 2)
						{
							if (CheckTagsExist(relXmlTag3, relXmlTag4, relXmlTag5, memberName))
							{
								release0 = GetDouble(ns, xmember, relXmlTag3, ParameterIdFactory.FromId(1011));
								release1 = GetDouble(ns, xmember, relXmlTag4, ParameterIdFactory.FromId(1011));
								release2 = GetDouble(ns, xmember, relXmlTag5, ParameterIdFactory.FromId(1011));
							}
							else
							{
								releaseType = 0;
							}
						}
					}

					// The release value is read whenever its tag exists, independently of the
					// release type.
					if (!releaseValueTag.Equals(string.Empty))
					{
						releaseValue = GetDouble(ns, xmember, releaseValueTag, ParameterIdFactory.FromId(1011));
					}

					// Id of cross sections used for the member.
					int ribCssID = 0;
					// The unconverted file id is kept because rotation and member data build from
					// the original section; for example, file id 5 converted to 9 still passes 5
					// to GetCrossSection.
					int originalCssID = 0;
					XElement xCrossSection = xmember.Element(ns + crossSectionTag);
					int memberType;
					MemberDataXml memberData;
					XElement xmember1DSegments;
					if (xCrossSection != null)
					{
						originalCssID = GetInt(xCrossSection, ParameterIdFactory.FromId(975));
						ribCssID = originalCssID;
						// TryGetNewID works through an object reference, so ribCssID changes only
						// when the lookup succeeds.
						if (tableConv != null)
						{
							object convertedID = ribCssID;
							if (tableConv.TryGetNewID(ribCssID, ref convertedID))
							{
								ribCssID = (int)convertedID;
							}
						}

						if (!rotationAngleTag.Equals(string.Empty) || !rotationQuadrantTag.Equals(string.Empty))
						{
							double dAngle = 0d;
							// A quadrant from 0 to 3 becomes a multiple of a right angle, e.g. 2
							// gives π; any other quadrant leaves the angle at 0, so no rotated
							// section is made.
							if (!rotationQuadrantTag.Equals(string.Empty))
							{
								int quadrant = GetInt(xmember.Element(ns + rotationQuadrantTag), ParameterIdFactory.FromId(1011));
								if (quadrant >= 0 && quadrant <= 3)
								{
									dAngle = quadrant * Math.PI / 2d;
								}
							}
							else
							{
								dAngle = GetDouble(ns, xmember, rotationAngleTag, ParameterIdFactory.FromId(1011));
							}

							// Angles within 1e-6 of zero keep the converted id; otherwise the
							// rotated section id replaces it, with mapRotatedCss shared across all
							// members of this call.
							if (!GeomOperation.IsZero(dAngle, 1e-06))
							{
								ribCssID = GetCrossSection(structuralModel, mapRotatedCss, originalCssID, dAngle, recalculateGeneralCrossSection);
							}
						}
					}

					memberType = 0;
					memberData = null;
					if (!memberTypeTag.Equals(string.Empty))
					{
						XElement xMemberType = xmember.Element(ns + memberTypeTag);
						memberType = GetInt(xMemberType, ParameterIdFactory.FromId(1011));
						// Only member type 12 reads member data, and a non-null result may replace
						// ribCssID with a section derived from that data.
						if (memberType == 12)
						{
							string dataTag = XmlModelTags.MemberDataTag;
							string itemTag = XmlModelTags.MemberDataItemTag;
							memberData = GetMemberDataXml(ns, root, xMembers1D, xmember, definitionFileXmlData, memberName, ribCssID, dataTag, itemTag);
							if (memberData != null)
							{
								ribCssID = GetMemberDataCrossSection(structuralModel, memberData, memberName, ribCssID, originalCssID, structuralModel.CrossSections, dataTag, itemTag);
							}
						}
					}

					// Get segments creating one member.
					xmember1DSegments = xmember.Element(ns + segmentsTag);
					// A member without a segments element is skipped without a non-conformity.
					if (xmember1DSegments != null)
					{
						IList<XmlLine> listSegmentSRBSegments = GetSRBSegments(ns, xmember1DSegments, ParameterIdFactory.FromId(12180), ParameterIdFactory.FromId(13352), structuralModel);

						IPolyLine3D polyLine3D = XmlGeometryConvertor.CreateIPolyLine3DFromSRBSegments(this, listSegmentSRBSegments, structuralModel.TableConversion(), false);

						// An empty or missing polyline means no member is created, and the name is
						// reported instead.
						if (polyLine3D == null || polyLine3D.Segments == null || polyLine3D.Segments.Count() < 1)
						{
							HandleNonConformity(NonConformityFactory.Create(typeof(GALVENO.Services.NonConformity.NoMembers1DBecauseNodeNotFound)), memberName);
						}
						else
						{
							IMember1D structuralMember = structuralModel.Elements1D.CreateMember1D(memberId);

							// SetCast receives 0 when the member type tag is absent.
							ModelExtensions.SetCast(this, structuralMember, memberType);

							structuralMember.GeometricLine3D = polyLine3D;
							structuralMember.Name = xmember.Element(ns + memberNameTag).Attribute(ParameterIdFactory.FromId(1011)).Value;
							// The id map keeps the latest member per id, while the name map keeps
							// the first member seen with each name.
							mapMember1D[structuralMember.ID] = structuralMember;
							if (!mapMember1DName.ContainsKey(structuralMember.Name))
							{
								mapMember1DName[structuralMember.Name] = structuralMember;
							}

							// The arbitrary beam data is looked up with the polyline length; when
							// found, the geometry is replaced and listSegmentGeom is filled, and
							// the loop below walks the replaced geometry.
							ArbitraryBeamDataXml arbitraryBeamDataXml = GetArbitraryBeamDataXml(root, structuralModel, memberId, GeomOperation.GetLength(structuralMember.GeometricLine3D));
							List<SegmentGeometryForArbitraryBeam> listSegmentGeom = new List<SegmentGeometryForArbitraryBeam>();
							if (arbitraryBeamDataXml != null)
							{
								structuralMember.GeometricLine3D = GetArbitraryBeamCrossSection(structuralModel, structuralMember.GeometricLine3D, arbitraryBeamDataXml, listSegmentGeom);
							}

							// segmentId counts segments in loop order so
							// TryChangeCssIfStartEndNotTheSame can match each segment to its own
							// data.
							int segmentId = 0;
							// Creates several elements for member 1D
							// Iterate over polyline of member defining member and add one element
							// for each line segment.
							foreach (ISegment3D segment3D in structuralMember.GeometricLine3D.Segments)
							{
								ICrossSection rotatedCss = null;
								// A section id missing from mapCrossSections gives each such
								// segment a new 0.1 by 0.1 rectangle, and material 0 of the model
								// is changed in place to E 12.5e9, G 30e9 and ν 0.2, which every
								// other user of that material then sees.
								if (!mapCrossSections.TryGetValue(ribCssID, out rotatedCss))
								{
									// create rectangular css 0.1 x 0.1
									IMaterial material = structuralModel.Materials.Get(0);
									material.YoungsModulus = 12.5 * 1E+9;
									material.ModulusOfShear = 30 * 1E+9;
									material.PoissonsRatio = 0.20;

									rotatedCss = structuralModel.CrossSections.CreateRectangle(0.1, 0.1, material);
								}

								ICrossSection startCss = null;
								ICrossSection endCss = null;
								Point startPoint = new Point();
								Point endPoint = new Point();
								IElement1D element = null;
								// A true result gives a tapered element with distinct start and
								// end sections; otherwise a plain element takes the start section
								// if one came back, else the section found above.
								if (TryChangeCssIfStartEndNotTheSame(structuralModel, segmentId, arbitraryBeamDataXml, listSegmentGeom,
									memberData, memberName, out startCss, out endCss, out startPoint, out endPoint))
								{
									element = structuralModel.Elements1D.CreateElement1DTapered();
									element.CrossSection = startCss;
									element.CrossSectionEnd = endCss;
								}
								else
								{
									element = structuralModel.Elements1D.CreateElement1D();
									element.CrossSection = startCss ?? rotatedCss;
								}

								element.Segment = segment3D;
								// The point's X adds to the Y offset and its Y adds to the Z
								// offset; points left at their default add nothing.
								element.StartOffsetInMemberPartY = offsetY + startPoint.X;
								element.StartOffsetInMemberPartZ = offsetZ + startPoint.Y;
								element.EndOffsetInMemberPartY = offsetY + endPoint.X;
								element.EndOffsetInMemberPartZ = offsetZ + endPoint.Y;

								// Alignment 2 and 4 overwrite both Z offsets, discarding offsetZ
								// and the point Y; for example, a section rectangle with Top 0.15
								// gives offsets of -0.15 for type 2.
								if (alignmentType == 2 || alignmentType == 4)
								{
									Rect rectStart = element.CrossSection.GetRect();
									// CrossSectionEnd is assigned above only for tapered elements;
									// plain elements use the start section for the end.
									Rect rectEnd = (element.CrossSectionEnd ?? element.CrossSection).GetRect();

									switch (alignmentType)
									{
										case 2:
											element.StartOffsetInMemberPartZ = -rectStart.Top;
											element.EndOffsetInMemberPartZ = -rectEnd.Top;
											break;
										case 4:
											element.StartOffsetInMemberPartZ = -rectStart.Bottom;
											element.EndOffsetInMemberPartZ = -rectEnd.Bottom;
											break;
										default:
											break;
									}
								}

								// Every element of a member receives the same release settings.
								SetReleasedStartEnd(element, releaseType, releaseValue, release0, release1, release2);
								// Elements are added in segment order, so part order follows the
								// polyline.
								structuralMember.Parts.AddItem(element);
								segmentId++;
							}
						}
					}
				}
			}
			else
			{
				// The non-conformity is raised with an empty name since no member is involved.
				HandleNonConformity(NonConformityFactory.Create(typeof(GALVENO.Services.NonConformity.NoMembers1D)), string.Empty);
			}
		}
	}
}
