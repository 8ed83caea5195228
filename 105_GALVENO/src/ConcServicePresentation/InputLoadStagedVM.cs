/*
 * Exposes one row of the staged loads table. The row is one InputLoad of the shared loads object,
 * picked in the constructor by combination and load kind. N, Qy and Qz are read and written
 * directly on the load's InternalForce. The three moments are shifted by the reference point when
 * movedForces is set, moved on read and moved back with negated offsets on write. A row built with
 * a dependency forwards Use to that row. A row without one stores Use locally and copies it
 * through SetUseValue into the loads flag for its combination.
 */
using GALVENO.Analysis;
using CI.Common;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.ConcServicePresentation.Presenters;
using System.Windows;

namespace GALVENO.ConcServicePresentation
{
	public class InputLoadStagedVM
	{
		InputLoadsStagedSectionExtreme loads;
		bool use;
		InputLoad inputLoad;
		InputLoadStagedVM dependedLoad;
		/// <summary>
		/// Fixed at construction; decides whether the moment properties are shifted by the loads
		/// object's reference point.
		/// </summary>
		bool movedForces;

		/// <summary>
		/// The if chain has one branch per combination and load kind, so at most one branch
		/// matches. Only permanent branches read a Use flag, so variable and prestress rows start
		/// with use false. A pair with no branch leaves inputLoad null.
		/// </summary>
		public InputLoadStagedVM(InputLoadsStagedSectionExtreme loads, CombinationType combinationType, LoadType loadType, bool movedForces)
		{
			this.loads = loads;
			this.movedForces = movedForces;

			if (combinationType == CombinationType.Fundamental && loadType == LoadType.Permanent)
			{
				use = this.loads.UseFundamental;
				inputLoad = this.loads.PermanentSumGkjFundamental;
			}
			if (combinationType == CombinationType.Fundamental && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiFundamental;

			if (combinationType == CombinationType.Accidental && loadType == LoadType.Permanent)
			{
				use = this.loads.UseAccidental;
				inputLoad = this.loads.PermanentSumGkjAccidental;
			}
			if (combinationType == CombinationType.Accidental && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiAccidental;

			if (combinationType == CombinationType.Fatigue && loadType == LoadType.Permanent)
			{
				use = this.loads.UseFatigue;
				inputLoad = this.loads.PermanentSumGkjFatigue;
			}
			if (combinationType == CombinationType.Fatigue && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiFatigue;


			// FatigueCyclic shares the UseFatigue flag with the plain fatigue combination.
			if (combinationType == CombinationType.FatigueCyclic && loadType == LoadType.Permanent)
			{
				use = this.loads.UseFatigue;
				inputLoad = this.loads.PermanentSumGkjFatigueCyclic;
			}
			if (combinationType == CombinationType.FatigueCyclic && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiFatigueCyclic;

			if (combinationType == CombinationType.Characteristic && loadType == LoadType.Permanent)
			{
				use = this.loads.UseCharacteristic;
				inputLoad = this.loads.PermanentSumGkjCharacteristic;
			}
			if (combinationType == CombinationType.Characteristic && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiCharacteristic;

			if (combinationType == CombinationType.Frequent && loadType == LoadType.Permanent)
			{
				use = this.loads.UseFrequent;
				inputLoad = this.loads.PermanentSumGkjFrequent;
			}
			if (combinationType == CombinationType.Frequent && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiFrequent;

			if (combinationType == CombinationType.QuasiPermanent && loadType == LoadType.Permanent)
			{
				use = this.loads.UseQuasiPermanent;
				inputLoad = this.loads.PermanentSumGkjQuasiPermanent;
			}
			if (combinationType == CombinationType.QuasiPermanent && loadType == LoadType.Variable)
				inputLoad = this.loads.VariableSumQkiQuasiPermanent;

			if (combinationType == CombinationType.Fundamental && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressFundamental;

			if (combinationType == CombinationType.Accidental && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressAccidental;

			if (combinationType == CombinationType.Fatigue && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressFatigue;

			if (combinationType == CombinationType.FatigueCyclic && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressFatigueCyclic;

			if (combinationType == CombinationType.Characteristic && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressCharacteristic;

			if (combinationType == CombinationType.Frequent && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressFrequent;

			if (combinationType == CombinationType.QuasiPermanent && loadType == LoadType.Prestress)
				inputLoad = this.loads.PrestressQuasiPermanent;

			if (combinationType == CombinationType.FireResistance && loadType == LoadType.Permanent)
			{
				use = loads.UseFireResistance;
				inputLoad = loads.PermanentSumGkjFireResistance;
			}
			if (combinationType == CombinationType.FireResistance && loadType == LoadType.Variable)
				inputLoad = loads.VariableSumQkiFireResistance;

			if (combinationType == CombinationType.FireResistance && loadType == LoadType.Prestress)
				inputLoad = loads.PrestressFireResistance;
		}

		/// <summary>
		/// A temporary row is built to reuse the selection chain, and its fields are copied before
		/// the dependency is added. The copied use is false for a variable row, but Use ignores it
		/// while a dependency is set.
		/// </summary>
		public InputLoadStagedVM(InputLoadsStagedSectionExtreme loads, CombinationType combinationType, LoadType loadType, InputLoadStagedVM dependedLoad, bool movedForces)
		{
			InputLoadStagedVM tempLoad = new InputLoadStagedVM(loads, combinationType, loadType, movedForces);
			this.loads = tempLoad.loads;
			this.use = tempLoad.use;
			this.inputLoad = tempLoad.inputLoad;
			this.dependedLoad = dependedLoad;
			this.movedForces = movedForces;
		}

		public bool Use
		{
			get
			{
				// A dependent row always reports its dependency's value, so a permanent row and
				// its variable row show the same state.
				if (this.dependedLoad != null)
					return this.dependedLoad.Use;
				else
					return this.use;
			}
			set
			{
				// The comparison is against the effective value, so on a dependent row it checks
				// the dependency's value.
				if (value != this.Use)
				{
					if (this.dependedLoad != null)
					{
						// Returning here skips SetUseValue on this row; the dependency's setter
						// writes the loads flag instead, and this row's own field stays unchanged.
						this.dependedLoad.Use = value;
						return;
					}
					else
						this.use = value;

					// Reached only by rows without a dependency, including prestress rows. Because
					// SetUseValue goes by the load's combination, a prestress row also writes its
					// combination's Use flag.
					this.SetUseValue();
				}
			}
		}

		public CombinationType CombiType
		{
			get { return this.inputLoad.CombiType; }
		}

		public LoadType LoadType
		{
			get 
			{ 
				return this.inputLoad.LoadType; 
			}
			set 
			{ 
				this.inputLoad.LoadType = value; 
			}
		}

		public string LoadTypeText
		{
			get
			{
				return InputLoadConverter.GetTypeLoad(this.inputLoad.LoadType);
			}
		}

		public double N
		{
			// The as cast yields null if LoadImpulse is not an InternalForce, and the member
			// access then throws. N, Qy and Qz are never shifted by the reference point.
			get { return (this.inputLoad.LoadImpulse as InternalForce).N; }
			set { (this.inputLoad.LoadImpulse as InternalForce).N = value; }
		}

		public double Qy
		{
			get { return (this.inputLoad.LoadImpulse as InternalForce).Qy; }
			set { (this.inputLoad.LoadImpulse as InternalForce).Qy = value; }
		}

		public double Qz
		{
			get { return (this.inputLoad.LoadImpulse as InternalForce).Qz; }
			set { (this.inputLoad.LoadImpulse as InternalForce).Qz = value; }
		}

		public double Mx
		{
			get
			{
				// Move is applied to a new InternalForce built from the load, and only the chosen
				// component of the result is returned.
				InternalForce internalForce = new InternalForce(this.inputLoad.LoadImpulse as IInternalForce);
				if (movedForces)
				{
					// Mx and Mz move by (X, Y) on read and by (-X, -Y) on write.
					return internalForce.Move(loads.ReferencePoint.X, loads.ReferencePoint.Y).Mx;
				}
				else
					return internalForce.Mx;
			}
			set
			{
				if (movedForces)
				{
					// The entered moment is placed in a new force, moved by the negated offsets,
					// and only its Mx is stored. The other stored components keep their values.
					InternalForce internalForce = (new InternalForce(this.inputLoad.LoadImpulse as IInternalForce) { Mx = value }).Move(-loads.ReferencePoint.X, -loads.ReferencePoint.Y);
					(this.inputLoad.LoadImpulse as InternalForce).Mx = internalForce.Mx;
				}
				else
					(this.inputLoad.LoadImpulse as InternalForce).Mx = value;
			}
		}

		public double My
		{
			get
			{
				InternalForce internalForce = new InternalForce(this.inputLoad.LoadImpulse as IInternalForce);
				if (movedForces)
				{
					// My uses a different sign pattern from Mx and Mz: Y is negated on read, and X
					// is negated on write.
					return internalForce.Move(loads.ReferencePoint.X, -loads.ReferencePoint.Y).My;
				}
				else
					return internalForce.My;
			}
			set
			{
				if (movedForces)
				{
					// The offsets are the negation of the getter's (X, -Y), giving (-X, Y); only
					// My is stored back.
					InternalForce internalForce = (new InternalForce(this.inputLoad.LoadImpulse as IInternalForce) { My = value }).Move(-loads.ReferencePoint.X, loads.ReferencePoint.Y);
					(this.inputLoad.LoadImpulse as InternalForce).My = internalForce.My;
				}
				else
					(this.inputLoad.LoadImpulse as InternalForce).My = value;
			}

		}

		public double Mz
		{
			get
			{
				InternalForce internalForce = new InternalForce(this.inputLoad.LoadImpulse as IInternalForce);
				if (movedForces)
				{
					return internalForce.Move(loads.ReferencePoint.X, loads.ReferencePoint.Y).Mz;
				}
				else
					return internalForce.Mz;
			}
			set
			{
				if (movedForces)
				{
					// Same pattern as Mx: the new Mz is moved by (-X, -Y), and only that component
					// is written to the stored load.
					InternalForce internalForce = (new InternalForce(this.inputLoad.LoadImpulse as IInternalForce) { Mz = value }).Move(-loads.ReferencePoint.X, -loads.ReferencePoint.Y);
					(this.inputLoad.LoadImpulse as InternalForce).Mz = internalForce.Mz;
				}
				else
					(this.inputLoad.LoadImpulse as InternalForce).Mz = value;
			}
		}

		/// <summary>
		/// Copies this row's use field into the loads flag that matches its combination. Fatigue
		/// and FatigueCyclic both write UseFatigue, but rows already built keep their own copied
		/// value until they are recreated.
		/// </summary>
		void SetUseValue()
		{
			if (this.inputLoad.CombiType == CombinationType.Fundamental)
				this.loads.UseFundamental = this.use;
			if (this.inputLoad.CombiType == CombinationType.Accidental)
				this.loads.UseAccidental = this.use;
			if (this.inputLoad.CombiType == CombinationType.Fatigue)
				this.loads.UseFatigue = this.use;
			if (this.inputLoad.CombiType == CombinationType.FatigueCyclic)
				this.loads.UseFatigue = this.use;
			if (this.inputLoad.CombiType == CombinationType.Characteristic)
				this.loads.UseCharacteristic = this.use;
			if (this.inputLoad.CombiType == CombinationType.Frequent)
				this.loads.UseFrequent = this.use;
			if (this.inputLoad.CombiType == CombinationType.QuasiPermanent)
				this.loads.UseQuasiPermanent = this.use;
			if (this.inputLoad.CombiType == CombinationType.FireResistance)
				this.loads.UseFireResistance = this.use;
		}
	}
}
