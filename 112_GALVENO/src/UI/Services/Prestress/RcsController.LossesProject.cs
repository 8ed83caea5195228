/*
 * Builds a single-check (RCS) project for one prestressed concrete design member, with one check
 * section at each chosen position along its beams, for the LTL loss calculation. The main method
 * first validates the member and creates and initializes the project while protection settings are
 * temporarily changed. It then reads internal forces for all the member's beams and sorts the
 * selected load items. Where characteristic points of pretensioned tendons cross a beam, it adds
 * those spots to a regular grid of positions and builds a section at each. Tendons are recorded
 * per section in the out map. The nested types are helpers: a tendon/loss record, a stage-time
 * comparer, an internal-force equality comparer and a per-stage record of which combination types
 * are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Services.Concrete.MemberData;
using System.Threading;
using System.Windows;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Common;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.PresentationServices.Common;
using GALVENO.Results;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.MaterialSetup;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.UI.Services.Prestress.Model;
using GALVENO.Services.Prestress;
using GALVENO.Services.Concrete;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Loading;
using CI.Geometry3D;
using GALVENO.Concrete.ReinforcedSection;
using CI.Geometry2D;
using GALVENO.UI.Services.Prestress.ViewModel;
using GALVENO.UI.Services.Prestress.AboutTD;
using GALVENO.Services.PresenterSetup.PlanDrawing.Axes;
using GALVENO.Services.PresenterSetup.PlanDrawing;
using GALVENO.Analysis;
using GALVENO.Services.ResultsServices.CombiCheckResult;
using CI.ProjectData;
using SyneLin.ConcreteBuilder;
using SyneLin.ConcreteBuilder.Builder;
using GALVENO.Services.Concrete.ServicePoint.CheckResult;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.Setup;
using GALVENO.Services.Concrete.Rcs.MemberResultGetters;
using CI.Geometry;
using GALVENO.Concrete.ReinforcedSection.XmlRestorers;
using GALVENO.Epures1DCommon;
using CI.Common.UnitConverters;
using GALVENO.Setup.Geometry;
using GALVENO.Concrete.ReinforcedSection.Setup;
using GALVENO.StructuralElements;
using GALVENO.Services.Concrete.Ec;
using GALVENO.Concrete.SectionResults;
using GALVENO.Prestress.PrestressedSection;
using ServiceDocMan;
using GALVENO.CrossSectionCommon.Boundaries;
using GALVENO.Services.Prestress.Ecp;
using GALVENO.ReinforcedSection.PrestressCS;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Graph2D.GraphRender;
using GALVENO.CrossSectionCommon.Serializing.Xml;
using SyneLin.ConcreteBuilder.Extension;
using TendonDesigner = GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services.PresenterSetup.FRCM.Operations.UserAPI;
using PrideZa.WebBrowser;

using GALVENO.ConcreteResults.CombiData;
using GALVENO.Services.Concrete.Rcs.MemberResultGetters.FatigueReinforced;
using CI.SceneDrw2D.DrwObject;
using GALVENO.UI.Services.Prestress.Builder;
using GALVENO.Services.Prestress.PrestressedCs;
using SyneLin.ConcreteBuilder.Shared;
using CI.Common.UnitConverters.Shared;
using GALVENO.UI.Services.Prestress.Properties;
using GALVENO.CalculationParamsProviders;

namespace GALVENO.UI.Services.Prestress {
    internal partial class RcsController {
        /// <summary>
        /// Data record for one tendon at a section: the tendon, its main tendon, its short-term
        /// losses, its prestressing age and a list of number pairs kept in ForceOnAges; it is
        /// stored per tendon in SectionsTendonBars.MapTendonPositions.
        /// </summary>
        internal class TendonPosition
        {
		public GALVENO.StructModel.Structure.ITendon Tendon { get; set; }
		public GALVENO.StructModel.Structure.ITendon MainTendon { get; set; }
		public IShortTermLosses Losses { get; set; }
		public double AgeOfPrestressing { get; set; }
		public IList<Tuple<double, double>> ForceOnAges { get; set; }
	}

	/// <summary>
	/// Vytvoření RCS pro výpočet LTL ztrát
	/// </summary>
	internal SingleCheckProject CreateRcsProjectForLTLLosses(IDesignMember designMember, TendonResults tendonResults, out IDictionary<ISingleCheckSection, SectionsTendonBars> mapSectionTendons)
        {
           
	    // The out parameter is assigned before any early return, so callers always get a
	    // dictionary, empty when the method returns null.
	    mapSectionTendons = new Dictionary<ISingleCheckSection, SectionsTendonBars>();
	    if (designMember == null)
	    {
		return null;
	    }
	    
	    // Each of the following guards returns null and leaves the out map empty: no prestressed
	    // attribute, no check member, an invalid design member, or beams whose material is not
	    // concrete.
	    var prestressedAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
	    if (prestressedAttribute == null)
	    {
		return null;
	    }
	    var checkMember = StructuralModelTools.MemberDesignGroupTools.GetCheckMember(tendonDesignerProject.StructuralModel, designMember);
	    if (checkMember == null)
	    {
		return null;
	    }
	    if (!PrestressedDesignMemberTools.IsValidDesignMember(tendonDesignerProject.StructuralModel, designMember) ||
		 !BeamDecomposition.IsBeamFromMaterial(designMember.Members.OfType<IMember1D>(), typeof(IMatConcrete)))
	    {
		return null;
	    }
	    var rcsModeler = new RcsTDModeler(this.tendonDesignerProject.Modeler, this.viewModel);
	    // The map stays empty for design codes other than the two handled below, so SetProtection
	    // and SetBackProtection then get no entries.
	    var mapProtection = new Dictionary<int, int>();
	    
	    if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.Ec259Part1)
	    {
		mapProtection.Add(1001, 0);
		mapProtection.Add(1002, 0);
	    }
	    else if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.CzCsn)
	    {
		mapProtection.Add(1009, 0);
		mapProtection.Add(1010, 0);
	    }
	    // SetProtection runs before the project is constructed and initialized, and
	    // SetBackProtection runs right after Initialize with the same map, so the changed settings
	    // apply only while the RCS project is being set up.
	    SetProtection(mapProtection);
	      var rcsApp = new SingleCheckProject(tendonDesignerProject.StructuralModel.ContainerStorage, rcsModeler,
	                   tendonDesignerProject.StructuralModel.DesignCode, true, null);
	    rcsApp.Initialize(false, null, false, false);
	    SetBackProtection(mapProtection);

	    var containerSection = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ISingleCheckSection>();
	    // The single-check section container lives in the shared container storage, so sections
	    // from an earlier run are removed here before new ones are added by the position loop
	    // below.
	    containerSection.Clear();
	    var containerMember = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ICheckMember>();
	    // Construction stages are sorted by Time through ConstructionStageComparer; stages whose
	    // times differ by at most 1e-6 compare equal and keep their storage order, because OrderBy
	    // is stable.
	    var constructionStages = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values.OrderBy(cs => cs, new ConstructionStageComparer()).ToList();

	    var rcsHelper = new ResultHelper1D(tendonDesignerProject.ServiceInputParam, InternalForceDirection.Axis, InternalForcesSolverDimensional.D3);
	    checkMember.Name = designMember.Name;
	    // Concrete member data comes from the check member, which has just been given the design
	    // member's name, and is passed to every section built below.
	    var concMemberData = this.GetConcreteMemberData(checkMember, rcsApp);

	    // ze vsech prvku prutu designmembru se udela jeden rcs prut
	    rcsHelper.ClearAllFromSelection();
	    // All 1D members of the design member go into one selection, so results are read for the
	    // design member as a single RCS member.
	    foreach (var member1d in designMember.Members.OfType<IMember1D>())
	    {
		rcsHelper.AddMemberIntoSeletion(member1d);
	    }
	    rcsHelper.SelectLCs(resultClasses.Values);
	    // Results must be read after the members and result-class load items are selected; the
	    // helper is closed only after every section has been built at the end.
	    rcsHelper.ReadResults(0);

	    var optionalLc = new Dictionary<IMember1D, bool>();
	    var combinations = new List<ICombiInput>();
	    var loadCases = new List<ILoadCase>();
	    // reseni identifikatoru
	    foreach (var resultClass in resultClasses.Values)
	    {
		// Null result classes are skipped here and are never checked for fatigue.
		if (resultClass != null)
		{
		    foreach (var ri in resultClass.Items)
		    {
			if (ri is ILoadCase)
			{
			    if (!loadCases.Contains(ri.LoadItem))
			    {
				loadCases.Add(ri as ILoadCase);
			    }
			}
			else if (ri is ICombiInput)
			{
			    // A combination counts as a construction-stage combination when any stage of the
			    // prestressed attribute (matched by stage id) lists it; only combinations not tied
			    // to any stage are collected, each once.
			    bool isCombiInCS = false;
			    // pokud je to stavebni davka, musi byt prirazena k jednomu stavu... ostatni davky se ukladaji do pole combinations pro nasledne zpracovani
			    foreach (var stage in constructionStages)
			    {
				var dmStage = prestressedAttribute.ConstructionStages.FirstOrDefault(so => so.ConstructionStageId == stage.GetId());
				if (dmStage != null && dmStage.Combinations.Contains(ri.LoadItem))
				{
				    isCombiInCS = true;
				    break;
				}
			    }
			    if (!isCombiInCS && !combinations.Contains(ri.LoadItem))
			    {
				combinations.Add(ri as ICombiInput);
			    }
			}
		    }
		    bool fatigue = false;
		    // The fatigue flag is set only for a ULS_Fatigue result class on Eurocode project
		    // data; it also switches FatigueCheck on in the RCS project data.
		    if (resultClass.TypeResultClass == TypeResultsClass.ULS_Fatigue)
		    {
			IProjectDataEc pde = rcsApp.ProjectOperations.GetProjectData().CodeDependentData as IProjectDataEc;
			if (pde != null)
			{
			    fatigue = true;
			    pde.FatigueCheck = true;
			}
		    }
		    if (fatigue)
		    {
			// Once a fatigue class is seen, every beam of the design member is marked optional;
			// because fatigue is true whenever this branch runs, the map only ever holds true
			// values.
			foreach (var m1d in designMember.Members.OfType<IMember1D>())
			{
			    if (optionalLc.ContainsKey(m1d))
			    {
				if (optionalLc[m1d] != fatigue && fatigue) // pravdu ma opticka davka
				{
				    optionalLc[m1d] = fatigue;
				}
			    }
			    else
			    {
				optionalLc.Add(m1d, fatigue);
			    }
			}
		    }
		}
	    }
	    
	    ILossesCalculatorProvider lossesCalculatorProvider = new LossesCalculatorProvider();
	    var losesSetup = new LossesCalculationSetup();
	    if (tendonDesignerProject.ProjectData != null)
	    {
		losesSetup.Code = tendonDesignerProject.ProjectData.Code;
		if (tendonDesignerProject.ProjectData.CodeDependentData is IProjectDataEc)
		{
		    losesSetup.Annex = (tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
		    if (tendonDesignerProject.ProjectConcreteCalcData is GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2)
		    {
			losesSetup.CodeType = (tendonDesignerProject.ProjectConcreteCalcData as GALVENO.Services.Concrete.Ec2.IProjectDataConcreteEc2).CodeType;
		    }
		}
	    }

	    var pSetup = tendonDesignerProject.PrestressSetup;
	    losesSetup.DeltaAngle = pSetup.MaxAngleChange;

	    Dictionary<IMember1D, IList<double>> tendonsToSectionRelativePosition = new Dictionary<IMember1D, IList<double>>();
	    Dictionary<IMember1D, double> mapMemberLength = new Dictionary<IMember1D, double>();

	    // Only pretensioned tendons are used. A tendon that is not a pretensioned group, or is an
	    // empty group, gets no result and is skipped; calculation data comes from the group's
	    // first tendon.
	    foreach (GALVENO.StructModel.Structure.ITendon t in prestressedAttribute.Tendons.Where(td => td is IPretensionedTendon))
	    {
		GALVENO.StructModel.Structure.IPretensionedTendonGroup ptg = t as GALVENO.StructModel.Structure.IPretensionedTendonGroup;
		ITendonResult tendonResult = null;
		if (ptg != null && ptg.Tendons.Any())
		{
		    IPretensionedCalculationData pereCalc = GetPretensionedCalcData(rcsApp, designMember, ptg.Tendons.First(), tendonDesignerProject);
		    tendonResult = tendonResults.GetResult(ptg, pereCalc, null, true, false);
		}
		if (tendonResult == null)
		{
		    continue;
		}
			    
		// jen pro nasledujici stop pointy - point of contraflexure, point of zero moment, Xi
		foreach (var specialPointValues in new[] { CharacteristicPoint.PointOfContraflexure, CharacteristicPoint.PointOfZeroMoment, CharacteristicPoint.Xi, CharacteristicPoint.Transfer })
		{
		    double relativePosition;

		    // vrati se ztraty pro zadany stop point ... pokud se nalezne presna pozice je to pole o delce 1
		    tendonResult.GetCharacteristicPointValue(specialPointValues, out relativePosition);
		    var losses = tendonResult.GetLossesByTendonPosition(relativePosition, 1e-6);
		    if (losses.Length > 0)
		    {
			Vector3D direction = losses[0].Point.Vector;
			IPoint3D origin = losses[0].Point.Point;
			// pozice na prutu za pocatku designmamberu
			foreach (IMember1D member in designMember.Members.OfType<IMember1D>())
			{ 
			    // nalezeni pruseciku s rovinou
			    PlaneIntersectionOperation.PlaneIntersection planeIntersection = null;
			    if (PlaneIntersectionOperation.GetNearestPlaneIntersection(member.Geometry, direction, origin, ref planeIntersection, 1e-6))
			    {
				// hledani pozice tendonu v rezu
				double relPos = 0;
				double length;

				// Beam lengths are cached per member because the same beam is measured again for
				// each tendon and each characteristic point.
				if (!mapMemberLength.TryGetValue(member, out length))
				{
				    length = CI.Geometry3D.GeomOperation.GetLength(member.Geometry);
				    mapMemberLength.Add(member, length);
				}

				// pocitani relativni pozice na celem prutu!! (Iomember, HaunchyBegin, etc)
				foreach (CI.Geometry3D.ISegment3D segm in member.Geometry.Segments)
				{
				    double len = segm.GetLength();
				    if (segm == planeIntersection.Geometry)
				    {
					len *= planeIntersection.RelativePosition; // relativni pozice pruseciku na segmentu
					relPos += len;
					break;
				    }
				    else
				    {
					relPos += len;
				    }
				}
				relPos /= length;

                                //vyberu ty realne a unikatni pozice tendonu v rezech
                                if (relPos.IsZero(1e-6))
				{
				    break;
				}
				if (relPos.IsEqual(1, 1e-6))
				{
				    break;
				}
				IList<double> relPosList;
				if (!tendonsToSectionRelativePosition.TryGetValue(member, out relPosList))
				{
				    relPosList = new List<double>();
				    tendonsToSectionRelativePosition.Add(member, relPosList);
				}

				// A position already stored for this beam within 1e-6 is not stored again, so each
				// beam's list holds unique relative positions.
				if (relPosList.Any(rp => rp.IsEqual(relPos, 1e-6)))
				{
				    break;
				}
				else
				{
				    relPosList.Add(relPos);
				}

				break; // opakuje se po kazdy prvek designmamberu a je nutne se vyskocit protoze bud se da na konec designmamberu nebo se projde prvek
			    }
			}
		    }
		} 
	    }

		// vypocet pozic v rezu, u kterych se zavola init a nasledne Assembly
		int totalSectionsOnDesignMamber = 10;
		// predpocitam si, z jiste duvodu, minimalni dilec na prutu. 1 m znam konkretni
		double deltaOnMember = 1;

		var memberWrapper = new DesignMemberWrapper(designMember);
		IList<DesignMemberPosition> designMemberPositions = new List<DesignMemberPosition>();
		foreach (var beamMember in designMember.Members.OfType<IMember1D>())
		{
			var beamMemberLength = memberWrapper.Member1DLength(beamMember);
			// The spacing is the beam length over 10, but never under 1 (length units of the
			// member wrapper). For a 25 long beam, delta = 2.5, ceil(25 / 2.5) - 1 = 9 interior
			// sections at 0.1 … 0.9. For a 3.4 long beam, delta = 1, ceil(3.4) - 1 = 3 interior
			// sections spaced 0.85, at 0.25, 0.5 and 0.75.
			deltaOnMember = Math.Max(1, beamMemberLength / totalSectionsOnDesignMamber);
		
			// vsechny pruty maji 0 a 100% +pocet useku
			designMemberPositions.Add(new DesignMemberPosition(designMember, beamMember, 0.0));
			// A beam shorter than the minimum spacing gets a single midpoint section at 0.5
			// between its end sections.
			if (beamMemberLength.IsLesser(deltaOnMember))
			{
				designMemberPositions.Add(new DesignMemberPosition(designMember, beamMember, 0.5));
			}
			else
			{
				// Dividing by numberOfMemberSegment + 1 spreads the interior sections evenly, so
				// the last one sits exactly one spacing before the 1.0 end.
				double numberOfMemberSegment = Math.Ceiling(beamMemberLength / deltaOnMember) - 1;
				double segmentLength = (beamMemberLength / (numberOfMemberSegment + 1));
				for (int ii = 0; ii < numberOfMemberSegment; ii++)
				{
					designMemberPositions.Add(new DesignMemberPosition(designMember, beamMember, ((ii + 1) * segmentLength) / beamMemberLength));
				}
			}
			designMemberPositions.Add(new DesignMemberPosition(designMember, beamMember, 1.0));

			// do rezu zatizeni se pridaji reze, ktere udavaji prutum pozici tendonu
			IList<double> relPosList;
			// Tendon positions are inserted before the first section of the same beam that lies
			// further along, so the beam's positions stay in ascending order. Because every stored
			// position is strictly inside (0, 1), the 1.0 end section always provides an insertion
			// point.
			if (tendonsToSectionRelativePosition.TryGetValue(beamMember, out relPosList))
			{
				foreach (var result in relPosList)
				{
					//jeste se vyhodnoti jestli pozice uz v seznamu pozic neni
					if (!designMemberPositions.Any(dmp => dmp.Member == beamMember && dmp.MemberPositionRelative.IsEqual(result, 1e-6)))
					{
						for (int ii = 0; ii < designMemberPositions.Count; ii++)
						{
							if (designMemberPositions[ii].Member == beamMember)
							{
								if (designMemberPositions[ii].MemberPositionRelative.IsGreater(result, 1e-6))
								{
									designMemberPositions.Insert(ii, new DesignMemberPosition(designMember, beamMember, result));
									break;
								}
							}
						}
					}
				}
			}
		}

		// zpracovani pozic zatizeni materialu
		IDictionary<int, IDictionary<int, IList<InternalForcePosition>>> map1D = new Dictionary<int, IDictionary<int, IList<InternalForcePosition>>>();

		// This dictionary is passed to every SetStagedSectionDataForLTL call, so any tendon
		// results stored in it by that method are kept across all positions of the design member.
		IDictionary<GALVENO.StructModel.Structure.ITendon, ITendonResult> curveResult = new Dictionary<GALVENO.StructModel.Structure.ITendon, ITendonResult>();

		foreach (DesignMemberPosition relPos2Member in designMemberPositions)
		{
		    // The check position wraps the design-member position with its absolute position, a
		    // neutral section location, an empty name and an unknown section type.
		    CheckPosition posUpdatePlan = new CheckPosition(null, relPos2Member,
		                                 relPos2Member.PositionAbsolute,
		                                 SectionLocation.Neutral, string.Empty,
		                                 SectionType.Unknown);

		    // A beam with no entry in optionalLc counts as not optional, which is the case when no
		    // fatigue result class was found.
		    var optional = false;
		    if (optionalLc.ContainsKey(posUpdatePlan.Position.Member))
		    {
			optional = optionalLc[posUpdatePlan.Position.Member];
		    }

		    IDictionary<ITendonBar, TendonPosition> vectorTendonPrestressingForce;
		    IDictionary<GALVENO.StructModel.Structure.ITendon, Tuple<ITendonResult, TendonPosition>> mapTendon;
		    IDictionary<GALVENO.StructModel.Structure.ITendon, Tuple<IConstructionStage, double>> tendonLocalAxis;

		    // upravi pozici v planu, vytvori nove instance CSS, rcs a singlesection pro kazdy combiCalc do rcs projektu
		    var sect = this.SetStagedSectionDataForLTL(
			   tendonDesignerProject, resultClasses, rcsHelper, rcsApp, designMember, checkMember, relPos2Member,
			   posUpdatePlan, ((TendonDesigner.GenerationExtremeStrategy)generationExtremeStrategy), concMemberData, curveResult, out vectorTendonPrestressingForce, out mapTendon, out tendonLocalAxis, map1D, optional);

		    // A null section from SetStagedSectionDataForLTL means no section at this position,
		    // and nothing is recorded for it in the out map.
		    if (sect != null)
		    {
			// For each built section, a map from tendon bar id to tendon and a map from tendon to
			// its TendonPosition are stored with the tendon local-axis map returned by the same
			// call.
			var sectionBars = new SectionsTendonBars{ Section = sect, MapBarTendon = new Dictionary<int, GALVENO.StructModel.Structure.ITendon>(), MapTendonLocalAxis = tendonLocalAxis, MapTendonPositions = new Dictionary<GALVENO.StructModel.Structure.ITendon, TendonPosition>()};
			foreach (var bt in vectorTendonPrestressingForce)
			{
			    sectionBars.MapBarTendon.Add(bt.Key.Id, bt.Value.Tendon);
			    Tuple<ITendonResult, TendonPosition> tplTp;
			    // The lookup's return value is not checked and Item2 is read directly, so every
			    // tendon referenced by a bar must have an entry in mapTendon; Add also throws if
			    // two bars refer to the same tendon.
			    mapTendon.TryGetValue(bt.Value.Tendon, out tplTp);
			    sectionBars.MapTendonPositions.Add(bt.Value.Tendon, tplTp.Item2);
			}
			mapSectionTendons.Add(sect, sectionBars);
		    }
		}
		// The result helper is closed only after all positions are processed, because every
		// SetStagedSectionDataForLTL call uses it.
		rcsHelper.Close();
		return rcsApp;
	}

	/// <summary>
	/// Pairs a cross-section with a reinforced section and an integer Typ; all three values are set
	/// together in the constructor.
	/// </summary>
	internal class CssVsRS
        {
            public CssVsRS(ICrossSection css, IReinforcedSection rs, int typ)
            {
                this.CSS = css;
                this.RS = rs;
                this.Typ = typ;
            }

            public ICrossSection CSS { get; set; }

            public IReinforcedSection RS { get; set; }

            public int Typ { get; set; }
        }

	

	/// <summary>
	/// Orders construction stages by Time with a tolerance of 1e-6: earlier times come first, and
	/// times within the tolerance compare as equal. A null stage is not handled and causes a
	/// NullReferenceException.
	/// </summary>
	internal class ConstructionStageComparer : IComparer<IConstructionStage>
	{
		#region IComparer<IConstructionStage> Members

		public int Compare(IConstructionStage s1, IConstructionStage s2)
		{
			if (s1.Time.IsLesser(s2.Time, 1e-6))
			{
				return -1;
			}
			else if (s1.Time.IsGreater(s2.Time, 1e-6))
			{
				return 1;
			}

			return 0;
		}

		#endregion
	}

	/// <summary>
	/// Treats two 1D combination results as equal when they are the same reference or when their
	/// InternalForce values are equal; two nulls are equal, and null never equals a non-null item.
	/// </summary>
	internal class CheckCombiInternalForcesComparer1D : IEqualityComparer<CheckCombiInternalForces1D>
	{
		#region IEqualityComparer<CheckCombiInternalForces> Members

		public bool Equals(CheckCombiInternalForces1D x, CheckCombiInternalForces1D y)
		{
			if (x == y) return true;
			if (x == null || y == null) return false;

			return x.InternalForce.Equals(y.InternalForce);
		}

		/// <summary>
		/// The hash is 0 for null and 1 for every other item, so it stays consistent with Equals
		/// whatever InternalForce.Equals compares. Hashed collections then put all non-null items
		/// in one bucket and compare each lookup through Equals.
		/// </summary>
		public int GetHashCode(CheckCombiInternalForces1D x)
		{
			if (x == null)
			{
				return 0;
			}

			return 1;
		}

		#endregion
	}

	/// <summary>
	/// Links a section extreme to a stage and time, and records for each of the seven combination
	/// types whether it is filled and which name to show; all flags start false.
	/// </summary>
	class CombiVsSSE
        {
            private double time;
            private IConstructionStage stage;

            private bool fillULS;
            private bool fillULSAcc;
            private bool fillULSFatigue;
            private bool fillULSFatigueCyclic;
            private bool fillSLSCharacteristics;
            private bool fillSLSFrequent;
            private bool fillSLSQuasiPermanent;

            private string ulsName;
            private string ulsAccName;
            private string ulsFatigueName; 
            private string ulsFatigueCyclicName;
            private string slsCharacteristicsName;
            private string slsFrequentName;
            private string slsQuasiPermanentName;

            public CombiVsSSE(SectionExtremeBase sse, double time, IConstructionStage stage)
            {
                this.time = time;
                this.stage = stage;
                this.SSE = sse;
                this.fillULS = false;
                this.fillULSAcc = false;
                this.fillULSFatigue = false;
                this.fillULSFatigueCyclic = false;
                this.fillSLSCharacteristics = false;
                this.fillSLSFrequent = false;
                this.fillSLSQuasiPermanent = false;
            }

            public SectionExtremeBase SSE { get; set; }

            public double Time
            {
                get { return this.time; }
            }

            public IConstructionStage Stage
            {
                get { return this.stage; }
            }

            /// <summary>
            /// True as soon as any one of the seven combination types has been marked filled,
            /// including cyclic fatigue.
            /// </summary>
            public bool IsFilled
            {
                get
                {
                    return this.fillULS || this.fillULSAcc || this.fillULSFatigue || this.fillULSFatigueCyclic || this.fillSLSCharacteristics || this.fillSLSFrequent || this.fillSLSQuasiPermanent;
                }
            }

            /// <summary>
            /// Reads or sets the filled flag of one combination type; any other CombinationType
            /// throws NotSupportedException in both the getter and the setter.
            /// </summary>
            public bool this[CombinationType combiType]
            {
                get
                {
                    switch (combiType)
                    {
                        case CombinationType.ULS: return this.fillULS;
                        case CombinationType.ULSAccidental: return this.fillULSAcc;
                        case CombinationType.ULSFatigue: return this.fillULSFatigue;
                        case CombinationType.ULSFatigueCyclic: return this.fillULSFatigueCyclic;
                        case CombinationType.SLSCharacteristic: return this.fillSLSCharacteristics;
                        case CombinationType.SLSFrequent: return this.fillSLSFrequent;
                        case CombinationType.SLSQuasiPermanent: return this.fillSLSQuasiPermanent;
                        default: throw new System.NotSupportedException();
                    }
                }
                set
                {
                    switch (combiType)
                    {
                        case CombinationType.ULS: this.fillULS = value; return;
                        case CombinationType.ULSAccidental: this.fillULSAcc = value; return;
                        case CombinationType.ULSFatigue: this.fillULSFatigue = value; return;
                        case CombinationType.ULSFatigueCyclic: this.fillULSFatigueCyclic = value; return;
                        case CombinationType.SLSCharacteristic: this.fillSLSCharacteristics = value; return;
                        case CombinationType.SLSFrequent: this.fillSLSFrequent = value; return;
                        case CombinationType.SLSQuasiPermanent: this.fillSLSQuasiPermanent = value; return;
                        default: throw new System.NotSupportedException();
                    }
                }
            }

            /// <summary>
            /// The stored name is used in a description only when the matching filled flag is true,
            /// so setting a name alone does not make it appear.
            /// </summary>
            public void SetName(CombinationType combiType, string name)
            {
                switch (combiType)
                {
                    case CombinationType.ULS: this.ulsName = name; return;
                    case CombinationType.ULSAccidental: this.ulsAccName = name; return;
                    case CombinationType.ULSFatigue: this.ulsFatigueName = name; return;
                    case CombinationType.ULSFatigueCyclic: this.ulsFatigueCyclicName = name; return;
                    case CombinationType.SLSCharacteristic: this.slsCharacteristicsName = name; return;
                    case CombinationType.SLSFrequent: this.slsFrequentName = name; return;
                    case CombinationType.SLSQuasiPermanent: this.slsQuasiPermanentName = name; return;
                    default: throw new System.NotSupportedException();
                }
            }



            public string GetDescription()
            {
                // The RFEM-style text is used only when a WPF application is running and its
                // "TDName" resource text contains "RF-TENDON"; otherwise the default format below
                // is built.
                if (Application.Current != null)
                {
                    object tdNameResource = Application.Current.TryFindResource("TDName");
                    if (tdNameResource != null)
                    {
                        string tdName = tdNameResource.ToString();
                        if(tdName != null && tdName.Contains("RF-TENDON"))
                        {
                            return this.GetDescriptionRFEM();
                        }
                    }
                }

                // The time is formatted twice with the current UI culture, once plainly and once
                // with the "signOnly" parameter, and the two results are written next to each
                // other inside the parentheses.
                TimeConverter timeconverter = new TimeConverter();
                string description =
                string.Format("{0} ({1}{2}): ", this.stage.Name, timeconverter.Convert(time, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture), 
                 timeconverter.Convert(time, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture));

                // ULS and the three SLS parts always appear, with the Nil resource when they are
                // not filled; accidental and fatigue appear only when filled, and cyclic fatigue
                // is never shown. For example, with only ULS filled as "C1": "Stage (time): C1 -
                // Nil - Nil - Nil".
                if (fillULS)
                    description += this.ulsName;
                else
                    description += Properties.Resources.Nil;

                description += " - ";

                if(this.fillULSAcc)
                {
                    description += this.ulsAccName;
                    description += " - ";
                }

                if(this.fillULSFatigue)
                {
                    description += this.ulsFatigueName;
                    description += " - ";
                }

                if (this.fillSLSCharacteristics)
                    description += this.slsCharacteristicsName;
                else
                    description += Properties.Resources.Nil;

                description += " - ";

                if (this.fillSLSFrequent)
                    description += this.slsFrequentName;
                else
                    description += Properties.Resources.Nil;

                description += " - ";

                if (this.fillSLSQuasiPermanent)
                    description += this.slsQuasiPermanentName;
                else
                    description += Properties.Resources.Nil;

                return description;
            }

            /// <summary>
            /// Same order and rules as GetDescription, but each part carries its short type label
            /// in parentheses, and missing ULS or SLS parts show NotAvailableShort instead of Nil,
            /// such as "C1(ULS) - n/a(SLS char) - …".
            /// </summary>
            public string GetDescriptionRFEM()
            {
                TimeConverter timeconverter = new TimeConverter();
                string description =
                string.Format("{0} ({1}{2}): ", this.stage.Name, timeconverter.Convert(time, typeof(double), null, System.Threading.Thread.CurrentThread.CurrentUICulture),
                 timeconverter.Convert(time, typeof(double), "signOnly", System.Threading.Thread.CurrentThread.CurrentUICulture));

                if (fillULS)
                    description += $"{this.ulsName}({Resources.ULSShort})";
                else
                    description += $"{Resources.NotAvailableShort}({Resources.ULSShort})";

                if (this.fillULSAcc)
                {
                    description += $" - {this.ulsAccName}({Resources.AccidentalShort})";
                }

                if (this.fillULSFatigue)
                {
                    description += $" - {this.ulsFatigueName}({Resources.FatigueShort})";
                }

                if (this.fillSLSCharacteristics)
                    description += $" - {this.slsCharacteristicsName}({Resources.SLSCharShort})";
                else
                    description += $" - {Resources.NotAvailableShort}({Resources.SLSCharShort})";

                if (this.fillSLSFrequent)
                    description += $" - {this.slsFrequentName}({Resources.SLSFreqShort})";
                else
                    description += $" - {Resources.NotAvailableShort}({Resources.SLSFreqShort})";

                if (this.fillSLSQuasiPermanent)
                    description += $" - {this.slsQuasiPermanentName}({Resources.SLSQPShort})";
                else
                    description += $" - {Resources.NotAvailableShort}({Resources.SLSQPShort})";

                return description;
            }
        }


	/// <summary>
	/// Holds one combination item together with the internal force that belongs to it.
	/// </summary>
	public class ResultCombiItem
	{
		public ResultCombiItem() { }
		public GALVENO.StructModel.Loading.ICombiItem Item { get; set; }
		public CI.Common.InternalForce InternalForce { get; set; }
	}


    }
}
