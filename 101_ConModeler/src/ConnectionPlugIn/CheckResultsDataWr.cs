using System.Collections.Generic;
using System.Linq;
using PrideZa.ConnectionBasicTypes;
using SyneLin.Common;
using SyneLin.Connections.Data;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// The check results of the connection, as the check task's tables read them: one wrapper
	/// dictionary a kind of result, made in the editor's data wrapper's container, filled from the
	/// results that the task gets from the DAL (UpdateSource) and emptied when they are dropped.
	/// </summary>
	public class CheckResultsDataWr
	{
		private CheckResultsData myData;

		public CheckResultsDataWr(IConnectionEditorWr owner)
		{
			IUnityContainer context = owner.Context;
			Summary = new DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr>(context, null, null, true);
			Analysis = new DiWrapperDictionary<AnalysisCheckResData, AnalysisCheckResDataWr>(context, null, null, true);
			TotalCapacity = new DiWrapperDictionary<AnalysisCheckResData, AnalysisCheckResDataWr>(context, null, null, true);
			Bucklings = new DiWrapperDictionary<BucklingCheckData, BucklingCheckDataWr>(context, null, null, true);
			Plates = new DiWrapperDictionary<PlateCheckResData, PlateCheckResDataWr>(context, null, null, true);
			PlatesInfo = new DiWrapperDictionary<PlateCheckResDataInfo, PlateCheckResDataInfoWr>(context, null, null, true);
			PlatesDeformation = new DiWrapperDictionary<PlateCheckLocalDeformation, PlateCheckLocalDeformationWr>(context, null, null, true);
			Welds = new DiWrapperDictionary<WeldCheckResData, WeldCheckResDataWr>(context, null, null, true);
			WeldsInfo = new DiWrapperDictionary<WeldCheckResDataInfo, WeldCheckResDataInfoWr>(context, null, null, true);
			FatigueWelds = new DiWrapperDictionary<WeldCheckResData, WeldCheckResDataWr>(context, null, null, true);
			Bolts = new DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr>(context, null, null, true);
			BoltsInfo = new DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr>(context, null, null, true);
			PreBolts = new DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr>(context, null, null, true);
			PreBoltsInfo = new DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr>(context, null, null, true);
			BoltsAnchor = new DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr>(context, null, null, true);
			BoltsAnchorCompression = new DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr>(context, null, null, true);
			BoltsAnchorInfo = new DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr>(context, null, null, true);
			BoltCheckResDataTimbers = new DiWrapperDictionary<BoltCheckResDataTimber, BoltCheckResDataTimberWr>(context, null, null, true);
			ConcreteBlocks = new DiWrapperDictionary<ConcreteBlockCheckResData, ConcreteBlockCheckResDataWr>(context, null, null, true);
			BasePlateShear = new DiWrapperDictionary<BasePlateShearCheckResData, BasePlateShearCheckResDataWr>(context, null, null, true);
			Stiffnesses = new DiWrapperDictionary<StiffnessChekData, StiffnessChekDataWr>(context, null, null, true);
			StiffnessesAxial = new DiWrapperDictionary<StiffnessChekData, StiffnessChekDataWr>(context, null, null, true);
			FatigueChecks = new DiWrapperDictionary<FatigueCheckResData, FatigueCheckResDataWr>(context, null, null, true);
			FatigueSectionsChecks = new DiWrapperDictionary<FatigueCheckResData, FatigueCheckResDataWr>(context, null, null, true);
			FatigueBoltChecks = new DiWrapperDictionary<FatigueBoltCheckResData, FatigueBoltCheckResDataWr>(context, null, null, true);
			FatigueAnchorChecks = new DiWrapperDictionary<FatigueBoltCheckResData, FatigueBoltCheckResDataWr>(context, null, null, true);
		}

		public DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr> Summary { get; private set; }
		public DiWrapperDictionary<AnalysisCheckResData, AnalysisCheckResDataWr> Analysis { get; private set; }
		public DiWrapperDictionary<AnalysisCheckResData, AnalysisCheckResDataWr> TotalCapacity { get; private set; }
		public DiWrapperDictionary<BucklingCheckData, BucklingCheckDataWr> Bucklings { get; private set; }
		public DiWrapperDictionary<PlateCheckResData, PlateCheckResDataWr> Plates { get; private set; }
		public DiWrapperDictionary<PlateCheckResDataInfo, PlateCheckResDataInfoWr> PlatesInfo { get; private set; }
		public DiWrapperDictionary<PlateCheckLocalDeformation, PlateCheckLocalDeformationWr> PlatesDeformation { get; private set; }
		public DiWrapperDictionary<WeldCheckResData, WeldCheckResDataWr> Welds { get; private set; }
		public DiWrapperDictionary<WeldCheckResDataInfo, WeldCheckResDataInfoWr> WeldsInfo { get; private set; }
		public DiWrapperDictionary<WeldCheckResData, WeldCheckResDataWr> FatigueWelds { get; private set; }
		public DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr> Bolts { get; private set; }
		public DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr> BoltsInfo { get; private set; }
		public DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr> PreBolts { get; private set; }
		public DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr> PreBoltsInfo { get; private set; }
		public DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr> BoltsAnchor { get; private set; }
		public DiWrapperDictionary<BoltCheckResData, BoltCheckResDataWr> BoltsAnchorCompression { get; private set; }
		public DiWrapperDictionary<BoltCheckResDataInfo, BoltCheckResDataInfoWr> BoltsAnchorInfo { get; private set; }
		public DiWrapperDictionary<BoltCheckResDataTimber, BoltCheckResDataTimberWr> BoltCheckResDataTimbers { get; private set; }
		public DiWrapperDictionary<ConcreteBlockCheckResData, ConcreteBlockCheckResDataWr> ConcreteBlocks { get; private set; }
		public DiWrapperDictionary<BasePlateShearCheckResData, BasePlateShearCheckResDataWr> BasePlateShear { get; private set; }
		public DiWrapperDictionary<StiffnessChekData, StiffnessChekDataWr> Stiffnesses { get; private set; }
		public DiWrapperDictionary<StiffnessChekData, StiffnessChekDataWr> StiffnessesAxial { get; private set; }
		public DiWrapperDictionary<FatigueCheckResData, FatigueCheckResDataWr> FatigueChecks { get; private set; }
		public DiWrapperDictionary<FatigueCheckResData, FatigueCheckResDataWr> FatigueSectionsChecks { get; private set; }
		public DiWrapperDictionary<FatigueBoltCheckResData, FatigueBoltCheckResDataWr> FatigueBoltChecks { get; private set; }
		public DiWrapperDictionary<FatigueBoltCheckResData, FatigueBoltCheckResDataWr> FatigueAnchorChecks { get; private set; }

		/// <summary>Results are held (UpdateSource was given some and Clean has not run since).</summary>
		public bool IsCheckResults => myData != null;

		public bool IsBolts => Bolts.Count > 0;
		public bool IsPreBolts => PreBolts.Count > 0;
		public bool IsAnchor => BoltsAnchor.Count > 0;
		public bool IsAnchorCompression => BoltsAnchorCompression.Count > 0;
		public bool IsBoltCheckResDataTimbers => BoltCheckResDataTimbers.Count > 0;
		public bool IsWelds => Welds.Count > 0;
		public bool IsConcreteBlocks => ConcreteBlocks.Count > 0;
		public bool IsShearBasePlate => BasePlateShear.Count > 0;
		public bool IsStiffnessBending => Stiffnesses.Count > 0;
		public bool IsStiffnessAxial => StiffnessesAxial.Count > 0;
		public bool IsStiffness => IsStiffnessBending || IsStiffnessAxial;
		public bool IsBuckling => Bucklings.Count > 0;
		public bool IsTotalCapacity => TotalCapacity.Count > 0;
		public bool IsCheckResultLocalDeformation => PlatesDeformation.Count > 0;
		public bool IsFatigueChecks => FatigueChecks.Count > 0;
		public bool IsFatigueSectionChecks => FatigueSectionsChecks.Count > 0;
		public bool IsFatigueWelds => FatigueWelds.Count > 0;
		public bool IsFatigueBoltChecks => FatigueBoltChecks.Count > 0;
		public bool IsFatigueAnchorChecks => FatigueAnchorChecks.Count > 0;

		/// <summary>Both tensioned and compressed anchors are checked (the stand-off anchors' header).</summary>
		public bool AreAnchorsTensionedAndCompressed => IsAnchor && IsAnchorCompression;

		/// <summary>The anchors' checks could be made (a result of one that can be checked).</summary>
		public bool AreAnchorsChecked => AllAnchors().Any(a => a.CanAnchorsBeChecked);

		/// <summary>No concrete block carries a stress.</summary>
		public bool IsConcreteStressZero => ConcreteBlocks.Data == null || ConcreteBlocks.Data.Values.All(b => b.AverageStress == 0.0);

		/// <summary>A base plate passes its shear on by its shear lug alone.</summary>
		public bool IsBasePlateForceTransferedByShearLugOnly => BasePlateShearData().Any() && BasePlateShearData().All(s => s.ShearForceTransfer == (int)ShearForceTransferMethods.ShearIron);

		/// <summary>A base plate passes its shear on by friction or by its shear lug (not by the anchors).</summary>
		public bool IsBasePlateForceTransferedByShearOrShearLug => BasePlateShearData().Any(s => s.ShearForceTransfer != (int)ShearForceTransferMethods.Anchors);

		/// <summary>An anchor's concrete cone area is taken with other anchors' (a group's A_c,N): the table warns of it.</summary>
		public bool AcnWarningMsg => AllAnchors().Any(a => a.ListOfAncAnchorIDs != null && a.ListOfAncAnchorIDs.Count > 1);

		/// <summary>Takes the results in; a kind that the data does not carry keeps what it showed.</summary>
		public void UpdateSource(CheckResultsData data)
		{
			myData = data;
			if (data == null)
				return;
			Update(Summary, data.Summary);
			Update(Analysis, data.Analysis);
			Update(TotalCapacity, data.TotalCapacity);
			Update(Bucklings, data.Bucklings);
			Update(Plates, data.Plates);
			Update(PlatesInfo, data.PlatesInfo);
			Update(PlatesDeformation, data.PlatesDeformation);
			Update(Welds, data.Welds);
			Update(WeldsInfo, data.WeldsInfo);
			Update(FatigueWelds, data.FatigueWelds);
			Update(Bolts, data.Bolts);
			Update(BoltsInfo, data.BoltsInfo);
			Update(PreBolts, data.PreBolts);
			Update(PreBoltsInfo, data.PreBoltsInfo);
			Update(BoltsAnchor, data.BoltsAnchor);
			Update(BoltsAnchorCompression, data.BoltsAnchorCompression);
			Update(BoltsAnchorInfo, data.BoltsAnchorInfo);
			Update(BoltCheckResDataTimbers, data.BoltCheckResDataTimbers);
			Update(ConcreteBlocks, data.ConcreteBlocks);
			Update(BasePlateShear, data.BasePlateShear);
			Update(Stiffnesses, data.Stiffnesess);
			Update(StiffnessesAxial, data.StiffnesessAxial);
			Update(FatigueChecks, data.FatigueChecks);
			Update(FatigueSectionsChecks, data.FatigueSectionsChecks);
			Update(FatigueBoltChecks, data.FatigueBoltChecks);
			Update(FatigueAnchorChecks, data.FatigueAnchorChecks);
		}

		/// <summary>The results last taken in (the same object, not a copy).</summary>
		public CheckResultsData GetData() => myData;

		/// <summary>Drops the results and empties every table.</summary>
		public void Clean()
		{
			myData = null;
			Summary.Clean(); Analysis.Clean(); TotalCapacity.Clean(); Bucklings.Clean();
			Plates.Clean(); PlatesInfo.Clean(); PlatesDeformation.Clean();
			Welds.Clean(); WeldsInfo.Clean(); FatigueWelds.Clean();
			Bolts.Clean(); BoltsInfo.Clean(); PreBolts.Clean(); PreBoltsInfo.Clean();
			BoltsAnchor.Clean(); BoltsAnchorCompression.Clean(); BoltsAnchorInfo.Clean(); BoltCheckResDataTimbers.Clean();
			ConcreteBlocks.Clean(); BasePlateShear.Clean(); Stiffnesses.Clean(); StiffnessesAxial.Clean();
			FatigueChecks.Clean(); FatigueSectionsChecks.Clean(); FatigueBoltChecks.Clean(); FatigueAnchorChecks.Clean();
		}

		private static void Update<T, W>(DiWrapperDictionary<T, W> wrappers, Dictionary<int, T> data) where T : class where W : DiWrapper<T>
		{
			if (data != null)
				wrappers.UpdateSource(data);
		}

		private IEnumerable<BoltCheckResData> AllAnchors()
		{
			return (BoltsAnchor.Data?.Values ?? Enumerable.Empty<BoltCheckResData>()).Concat(BoltsAnchorCompression.Data?.Values ?? Enumerable.Empty<BoltCheckResData>());
		}

		private IEnumerable<BasePlateShearCheckResData> BasePlateShearData()
		{
			return BasePlateShear.Data?.Values ?? Enumerable.Empty<BasePlateShearCheckResData>();
		}
	}
}
