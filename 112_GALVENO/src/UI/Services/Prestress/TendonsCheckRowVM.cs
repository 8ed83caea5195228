/*
 * Holds one row of the tendon check table, with all values copied at construction from a losses
 * view model and a tendon view model.
 */
using GALVENO.Results.Checks;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using System;
using System.Linq;

namespace GALVENO.UI.Services.Prestress
{
	public class TendonsCheckRowVM
	{
		public TendonsCheckRowVM(TendonLossesViewModel lossesVM, TendonViewModel tendonVM)
		{
			this.Name = tendonVM.Name;
			// Takes the larger initial stress of the stressed ends: an End indication replaces the
			// begin stress with 0, and a Begin indication replaces the end stress with 0. Example:
			// begin 1300, end 1250 and Indication Begin give max(1300, 0) = 1300; any other
			// indication compares both ends.
			this.MaxInitStress = Math.Max(tendonVM.Indication != TendonIndication.End ? (tendonVM.Tendon as ITendonCalculationData).InitialStressBegin : 0, 
				tendonVM.Indication != TendonIndication.Begin ? (tendonVM.Tendon as ITendonCalculationData).InitialStressEnd : 0);
			this.LimitStressTendon = lossesVM.LimitInitTendonStress;
			this.LimitStressLosses = lossesVM.LimitTendonStress;
			this.ResultTendon = lossesVM.InitResult;
			this.StressMax = lossesVM.MaxStress;
			this.StressMin = lossesVM.MinStress;
			this.ResultLosses = lossesVM.Result;
		}

		public string Name
		{
			get;
			set;
		}

		public double MaxInitStress
		{
			get;
			set;
		}

		public double? LimitStressTendon
		{
			get;
			set;
		}

		public CheckResult ResultTendon
		{
			get;
			set;
		}

		public double? LimitStressLosses
		{
			get;
			set;
		}

		public double? StressMin
		{
			get;
			set;
		}

		public double? StressMax
		{
			get;
			set;
		}

		public CheckResult ResultLosses
		{
			get;
			set;
		}
	}
}
