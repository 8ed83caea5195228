/*
 * Converts parts of an XML structural model into model data, with two concerns. GetRibCssId swaps
 * a member's cross-section for a rib section built from its single rectangular part. It reuses an
 * equal rib already in ribCssList or builds a new one, then records the new section in
 * mapCrossSections and in the conversion tables. AddHaunches and AddArbitraryBeamData read their
 * sections from the model's geometry element and register the listed members per member type
 * through AddMemberToMemberDataList. They share lazily created state (mapCreatedCssIndex,
 * generatedCssList, arbitraryBeamDatabList), but AddArbitraryBeamData always replaces
 * arbitraryBeamDatabList, so it discards beams held from earlier calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Linq;
using CI.Common;
using CI.BasicTypes;
using CI.Geometry2D;
using GALVENO.StructModel;
using GALVENO.StructModel.Conversion;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Services.NonConformity;

namespace StructuralModelTools
{
	public partial class StructuralModelFromXML 
	{
		/// <summary>
		/// If input structuralModel is conversion from ESA (ESA command line tool), the source model in ESA can contain ribbeams.
		/// The Ribbeam require special CSS and that is created in this function.
		/// </summary>
		private Int32 GetRibCssId(IStructuralModel structuralModel, MemberDataXml memberData, String memberName,
			Int32 cssId, Int32 cssIdEsa, ICssFactory cssFactory, String missingRibParam, String missingSlabParam)
		{
			// When cssId has no entry in mapCrossSections, or maps to null, the member keeps its
			// original id and nothing is created.
			ICrossSection origCss;
			if (!mapCrossSections.TryGetValue(cssId, out origCss) || origCss == null)
				return cssId;

			// A rib can only be derived when the base section is a symmetric merged composite with
			// exactly one part whose first parametric variable is a Rectangle2D; any other shape
			// yields a warning and the original id.
			if ( !(origCss.GetBaseCss() is GALVENO.CrossSection.CompositeSections.CrossSectionsComposedSymmMerged) || 
				(origCss.GetBaseCss() as GALVENO.CrossSection.CompositeSections.CrossSectionsComposedSymmMerged).Count != 1 ||
				!(((origCss.GetBaseCss() as GALVENO.CrossSection.CompositeSections.CrossSectionsComposedSymmMerged)[0].Clone().GetParametricPartVariable(0)) is Rectangle2D) )
            {
				this.AddWarnOrErr(typeof(OnlyRectForRib), String.Format(Master.Rm.Get(Res.SetRibParamForBeamText), memberName,
						origCss.Name));
				return cssId;
			}

			// The material model is used three times: to size the rib, to choose the matching
			// entry in the rib table and to tag a new rib entry.
			MaterialModelType materialModel = memberData.MaterialModel;
			double b, h, topFlangeWidth, topFlangeWidthRight;
			// Rib width, height and the left and right top flange widths come back through the out
			// parameters; they are the key used to find an equal rib below.
			bool rectOK = SymetricCombinedStructuralModel.GetBHsymmRibbeamData(origCss, materialModel, memberData.Width, memberData.Height, memberData.SlabWidth, memberData.Eccentricity, out b, out h, out topFlangeWidth, out topFlangeWidthRight);

			// search if with equal param was not already created
			var foundRibGeometry = ribCssList.Where(pr =>
			{
				// Each stored rib is evaluated with no parameter overrides, and the values at
				// positions 0, 1, 5 and 6 are compared with b, h and the two flange widths using
				// MathUtils.AreEqual.
				var values = pr.Evaluate(new Dictionary<String, Object>());
				return MathUtils.AreEqual(values[0], b) && MathUtils.AreEqual(values[1], h)
					&& MathUtils.AreEqual(values[5], topFlangeWidth)
					&& MathUtils.AreEqual(values[6], topFlangeWidthRight);
			}).FirstOrDefault();

			// if same rib was already converted use it
			if (foundRibGeometry != null)
				return foundRibGeometry.GetCssId();

			// The three tables are looked up by resource name; the material and rib tables are
			// null-checked before use further down.
			IStructuralModelConversionTables conversionTables = MasterBE.StructuralModelConversionTables(structuralModel);
			ISimpleConversionTableID cssIDConversionTable =
				conversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), Res.CSSGenTable);
			ISimpleConversionTableID materialIDConversionTable =
				conversionTables.GetConversionTable<ISimpleConversionTableID>(typeof(SimpleConversionTableID), Res.MaterialGenTable);
			ISENRibCrossSectionTable sNECrossSectionIDConversionTable =
				conversionTables.GetConversionTable<ISENRibCrossSectionTable>(typeof(SENRibCrossSectionTable), Res.CSSGenSENTable);

			// get unique new id of created rib CSS
			Int32 newIdRibCss = GetAndMarkFreeCrossSectionId(cssIDConversionTable, materialIDConversionTable, mapCrossSections) + 1;
			// Stays null unless the rib table holds rib data for the ESA section id, and it
			// decides below whether the existing table row is removed before being rewritten.
			SENRibCrossSectionData sENRibCrossSectionData = null;
			if (sNECrossSectionIDConversionTable != null)
			{
				Object obj = null;
				if (sNECrossSectionIDConversionTable.TryGetRow(cssIdEsa, out obj))
				{
					sENRibCrossSectionData = obj as SENRibCrossSectionData;
					if (sENRibCrossSectionData != null)
					{
						// Only the stored rib entry whose material model matches this member is
						// considered.
						RibCrossSectionData ribCrossSectionData = sENRibCrossSectionData.RibCssSetup.FirstOrDefault(ps=>AreCssConnectionTypesEqual(ps.MaterialModelType,memberData.MaterialModel));
						if (ribCrossSectionData != null)
						{
							ICrossSection cs;
							// The id stored in the table wins over the freshly reserved one, but
							// only while that id is still unused in mapCrossSections.
							if (!mapCrossSections.TryGetValue(ribCrossSectionData.CssId, out cs) || cs == null)
								newIdRibCss = ribCrossSectionData.CssId;
						}
					}
				}
			}

			// Set by CreateRibCssFromCurrent; only when it is true is the new section renamed,
			// given its table id and recorded in the maps and tables.
			bool storedMissingRibParamCss = false;

			// create new css for beam based on params from current css (only works if is constructed in special way)
			ICrossSection newCss = CreateRibCssFromCurrent(origCss, cssFactory, ribCssList, mapCrossSections, newIdRibCss,
				memberData.CssConnectionType, memberData.MaterialModel, memberData.Width, memberData.Height,
				memberData.SlabWidth, memberData.Eccentricity, out storedMissingRibParamCss);

			// A null result means the rib could not be built, and the member falls back to its
			// original section with the same warning as for non-rectangular shapes.
			if (newCss == null)
			{
				this.AddWarnOrErr(typeof(OnlyRectForRib), String.Format(Master.Rm.Get(Res.SetRibParamForBeamText), memberName, 
					origCss.Name));
				return cssId;
			}
			if (this.mapCreatedCssIndex != null)
			{
				if (storedMissingRibParamCss)
				{
					// Counts ribs made from each original section name: the first gets 1, a later
					// one for the same name gets the stored value plus one, and the entry is
					// replaced with the new count.
					int cssNameCounter = 1;
					if (this.mapCreatedCssIndex.TryGetValue(origCss.Name, out cssNameCounter))
					{
						cssNameCounter++;
						var ib = this.mapCreatedCssIndex.Remove(origCss.Name);
					}
					else
					{
						cssNameCounter = 1;
					}
					this.mapCreatedCssIndex.Add(origCss.Name, cssNameCounter);
					newCss.Name = String.Format(Res.CreatedFromOrigCSSText_1, origCss.Name, cssNameCounter.ReturnToCounter());
				}
			}

			if (storedMissingRibParamCss)
			{
				newCss.SetIDTableValue(newIdRibCss);
				// Identity comparison on the base section stops the same object from being added
				// twice under different keys.
				if (!mapCrossSections.Any(pu => object.ReferenceEquals(pu.Value, SymetricCombinedStructuralModel.GetBaseCss(newCss))))
					mapCrossSections.Add(newCss.GetCssId(), newCss);

				// update table link CSS id to BEId and modfiy id
				if (materialIDConversionTable != null)
				{
					Object obj = -1;
					// The material table row maps the new id to itself, and is written only when
					// no row exists for that id yet.
					if (!materialIDConversionTable.TryGetRow(newIdRibCss, out obj))
					{
						materialIDConversionTable.SetRow(newIdRibCss, newIdRibCss);
					}
				}

				// update table CSS id in SEN to changed Css id only for CSS used for ribs, replace id from Ribs saved in sNECrossSectionIDConversionTable to new
				if (sNECrossSectionIDConversionTable != null)
				{
					// Copies the existing rib setup so the replacement row keeps earlier entries
					// for other material models.
					List<RibCrossSectionData> templist = sENRibCrossSectionData != null ? new List<RibCrossSectionData>(sENRibCrossSectionData.RibCssSetup) : new List<RibCrossSectionData>();
					// A new rib entry is appended only when no entry for this material model
					// exists; the row for the ESA id is then removed and rewritten with the
					// original cssId as NewCssId, and the tables are flagged as modified.
					if (templist.Count == 0 || !templist.Any(ps=>AreCssConnectionTypesEqual(ps.MaterialModelType,memberData.MaterialModel)))
					{ 
					    var rib = new RibCrossSectionData();
					    rib.CssId = newIdRibCss;
					    rib.Width = b;
					    rib.Height = h;
					    rib.MaterialModelType = memberData.MaterialModel;
					    rib.CssConnectionType = memberData.CssConnectionType;
					    rib.TopFlangeWidth = topFlangeWidth;
					    rib.TopFlangeWidthRight = topFlangeWidthRight;
					    rib.Eccentricity = memberData.Eccentricity;
					    templist.Add(rib);
					    if (sENRibCrossSectionData != null)
						    sNECrossSectionIDConversionTable.RemoveRow(cssIdEsa);
					    sNECrossSectionIDConversionTable.SetRow(cssIdEsa,
						    new SENRibCrossSectionData() { NewCssId = cssId, RibCssSetup = templist });
					    conversionTables.SetModified();
		            }
                }
			}
			return newCss.GetCssId();
		}
		/// <summary>
		/// Reads haunch data and does nothing when the model has no geometry element;
		/// haunchBeamDataList is replaced on every call that finds one.
		/// </summary>
		private void AddHaunches(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			XElement geometryElm = GetGeometry(ns, root, STRMODEL);
			if (geometryElm != null)
			{
				String haunchSection = Res.StrMHaunches;
				String haunchType = Res.StrMHaunch;
				String memberName = Res.StrMMemberName;
				String memberNo = Res.StrMMemberNo;
				// Filled by the repository load, mapping each member type key to the guids of
				// members of that type.
				Dictionary<String, IList<Guid>> memberType = new Dictionary<String, IList<Guid>>();
				haunchBeamDataList = new List<HaunchDataXml>();
				// These shared collections are created only when missing, so entries from earlier
				// steps survive.
				if (arbitraryBeamDatabList == null)
					arbitraryBeamDatabList = new List<ArbitraryBeamDataXml>();
				if (this.mapCreatedCssIndex == null)
					this.mapCreatedCssIndex = new Dictionary<String, Int32>();
				if (generatedCssList == null)
					generatedCssList = new List<GeneratedCss>();
				StrMHaunchesXmlRepository.Load(this.defFile, ns, root, haunchBeamDataList, haunchSection, memberName, haunchType, memberNo, MemberMemberType, memberType);

				if (memberType.Count() > 0)
				{
					// Each listed member guid is registered under its member type key.
					foreach (KeyValuePair<String, IList<Guid>> stringIlistMemder in memberType) 
					{
						foreach (Guid memberId in stringIlistMemder.Value)
							AddMemberToMemberDataList(memberId, stringIlistMemder.Key);
					}
				}
			}
		}

		/// <summary>
		/// Loads arbitrary beams, passing the shared section and material maps, factories,
		/// generated section list and name counters, which the repository load can then use.
		/// </summary>
		private void AddArbitraryBeamData(XNamespace ns, XElement root, IStructuralModel structuralModel)
		{
			XElement geometryElm = GetGeometry(ns, root, STRMODEL);
			if (geometryElm != null)
			{
				ICssFactory cssFactory = StructuralModelExtensions.CssFactory(structuralModel);
				IMaterialFactory materialFactory = StructuralModelExtensions.MaterialFactory(structuralModel);
				String arbitraryBeamSection = Res.StrMArbitraryBeams;
				String arbitraryBeamType = Res.StrMArbitraryBeam;
				String memberName = Res.StrMMemberName;
				String memberNo = Res.StrMMemberNo;
				String memberTypeValue = Res.StrMMemberType;
				Dictionary<String, IList<Guid>> memberTypeDictionary = new Dictionary<String, IList<Guid>>();
				// Always a fresh list, so beams loaded by earlier calls are dropped.
				arbitraryBeamDatabList = new List<ArbitraryBeamDataXml>();
				if (this.mapCreatedCssIndex == null)
					this.mapCreatedCssIndex = new Dictionary<String, Int32>();
				if (generatedCssList == null)
					generatedCssList = new List<GeneratedCss>();
				ArbitraryBeamDataXmlRepository.Load(this.defFile, ns, root, structuralModel, cssFactory, materialFactory, arbitraryBeamDatabList, mapCrossSections, mapMaterials, arbitraryBeamSection, memberName, arbitraryBeamType, memberNo, memberTypeValue, generatedCssList, this.mapCreatedCssIndex, memberTypeDictionary);
				if (memberTypeDictionary.Count() > 0)
				{
					foreach (KeyValuePair<String, IList<Guid>> stringIlistMemder in memberTypeDictionary)
					{
						foreach (Guid memberId in stringIlistMemder.Value)
							this.AddMemberToMemberDataList(memberId, stringIlistMemder.Key);
					}
				}
				// Beams are prepared only after their members have been registered in the member
				// data list.
				foreach (ArbitraryBeamDataXml arbitraryBeamDat in arbitraryBeamDatabList)
				{
					this.PrepareArbitraryBeamGeneratedByCommand(arbitraryBeamDat);
				}
			}
		}
	}
}
