/*
 * Stores internal forces as a check result with fixed answers: always exactly calculated, a check
 * value of 0 against a limit of double.MaxValue, and no nonconformity. Only the calculator id and
 * the force list are stored, and setting either one calls Modify from the base class.
 */
using CI.Common;
using CI.DataModel;
using GALVENO.Results.Checks;
using GALVENO.Services.NonConformity;
using System;
using System.Collections.Generic;

namespace PrideZa.Structure.Results
{
	public class IntegratedInternalForces : PersistentBase, IResultCheckBase
	{
		#region IResultCheckBase implementation

		public CheckResult Result => CheckResult.ExactlyCalculated;

		public double CheckValue => 0;

		public double LimitCheckValue => double.MaxValue;

		public INonConformityInSection NonConformityInSection => null;

		public Guid CalculatorId
		{
			get => calculatorId;
			set
			{
				calculatorId = value;
				Modify();
			}
		}

		public CalculationType Check => CalculationType.ExternalK2;
		public List<InternalForcePosition> InternalForces
		{
			get
			{
				return internalForcesLst;
			}
			set
			{
				internalForcesLst = value;
				Modify();
			}
		}
		private Guid calculatorId;
		private List<InternalForcePosition> internalForcesLst;
		#endregion IResultCheckBase implementation
	}
}
