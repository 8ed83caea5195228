/*
 * Adapts one user-entered load of a section, chosen by combination type and load type, for display
 * and editing in a grid row. The constructor selects the matching InputLoad from the section's
 * InputLoads. Every property then reads or writes through to that object, so this class keeps no
 * load values of its own.
 */
using GALVENO.Analysis;
using GALVENO.Concrete.SingleCheckProject;
using elementData = GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;

namespace GALVENO.ConcServicePresentation
{
	public class InputLoadColumnUserValuesVM
	{
		InputLoads loads;

		InputLoad inputLoad;

		public InputLoadColumnUserValuesVM(elementData.InputLoads loads, CombinationType combinationType, LoadType loadType)
		{
			this.loads = loads;

			// The tests are independent and at most one matches. A pair with no branch, such as
			// Characteristic with SecondOrderEffect or any Imposed load, leaves inputLoad null, so
			// such pairs must not be used with the properties below.
			if (combinationType == GALVENO.Analysis.CombinationType.Fundamental && loadType == LoadType.Imperfection)
			{
				this.inputLoad = loads.FundamentalImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.Fundamental && loadType == LoadType.SecondOrderEffect)
			{
				this.inputLoad = loads.FundamentalSecondOrderEffects;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.Accidental && loadType == LoadType.Imperfection)
			{
				this.inputLoad = loads.AccidentalImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.Accidental && loadType == LoadType.SecondOrderEffect)
			{
				this.inputLoad = loads.AccidentalSecondOrderEffects;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.Fatigue && loadType == LoadType.Imperfection)
			{
				this.inputLoad = loads.FatigueImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.Fatigue && loadType == LoadType.SecondOrderEffect)
			{
				this.inputLoad = loads.FatigueSecondOrderEffects;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.FatigueCyclic && loadType == LoadType.Imperfection)
			{
				this.inputLoad = loads.FatigueCyclicImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.FatigueCyclic && loadType == LoadType.SecondOrderEffect)
			{
				this.inputLoad = loads.FatigueCyclicSecondOrderEffects;
			}
			if (
				(combinationType == GALVENO.Analysis.CombinationType.Characteristic && loadType == LoadType.Imperfection)
				)
			{
				this.inputLoad = loads.CharacteristicImperfections;
			}
			if (
				(combinationType == GALVENO.Analysis.CombinationType.Frequent && loadType == LoadType.Imperfection)
				)
			{
				this.inputLoad = loads.FrequentImperfections;
			}
			if (
				(combinationType == GALVENO.Analysis.CombinationType.QuasiPermanent && loadType == LoadType.Imperfection)
				)
			{
				this.inputLoad = loads.QuasiPermanentImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.FireResistance && loadType == LoadType.Imperfection)
			{
				this.inputLoad = loads.FireResistanceImperfections;
			}
			if (combinationType == GALVENO.Analysis.CombinationType.FireResistance && loadType == LoadType.SecondOrderEffect)
			{
				this.inputLoad = loads.FireResistanceSecondOrderEffects;
			}
		}


		public GALVENO.Analysis.CombinationType CombiType
		{
			get { return inputLoad.CombiType; }
			set { inputLoad.CombiType = value; }
		}

		public LoadType LoadType
		{
			get { return inputLoad.LoadType; }
			set { inputLoad.LoadType = value; }
		}

		/// <summary>
		/// Text for the load type column, converted from the stored LoadType.
		/// </summary>
		public string LoadTypeText
		{
			get
			{
				return InputLoadConverter.GetTypeLoad(this.inputLoad.LoadType);
			}
		}

		public double My
		{
			// LoadImpulse is expected to be a CI.Common.InternalForce; only its My and Mz moments
			// are exposed here.
			get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).My; }
			set { (inputLoad.LoadImpulse as CI.Common.InternalForce).My = value; }
		}

		public double Mz
		{
			get { return (inputLoad.LoadImpulse as CI.Common.InternalForce).Mz; }
			set { (inputLoad.LoadImpulse as CI.Common.InternalForce).Mz = value; }
		}
	}
}
