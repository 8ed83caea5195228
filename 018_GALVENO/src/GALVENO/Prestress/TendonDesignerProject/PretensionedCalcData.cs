using GALVENO.Services.Concrete;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Libraries.Prestress;
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Security.Permissions;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// Calculation data
	/// </summary>
	internal class PretensionedCalcData : IPretensionedCalculationData
	{
		
		 /// <summary>
		 /// Stressing bed
		 /// 
		 /// </summary>
			private IStressingBed stressingBed;

		/// <summary>
		/// Age of member
		/// </summary>
		private double ageOfMember;

		/// <summary>
		/// Concrete setup
		/// </summary>
		private object concreteSetup;

		/// <summary>
		/// Project data concrete
		/// </summary>
		private IProjectDataConcrete projectDataConcrete;

		/// <summary>
		/// All tendons
		/// </summary>
		private IEnumerable<IPretensionedTendon> allTendons;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="stressingBed">stressing bed</param>
		/// <param name="ageOfMember">age of member</param>
		/// <param name="concreteSetup">concrete setup</param>
		/// <param name="projectDataConcrete">project data concrete</param>
		/// <param name="allTendons">all tendons</param>
		internal PretensionedCalcData(IStressingBed stressingBed, double ageOfMember, object concreteSetup, IProjectDataConcrete projectDataConcrete, IEnumerable<IPretensionedTendon> allTendons)
		{
			this.stressingBed = stressingBed;
			// Age of the member in stage time, measured from the beam's local stage time.
			this.ageOfMember = ageOfMember;
			this.concreteSetup = concreteSetup;
			this.projectDataConcrete = projectDataConcrete;
			// The tendon sequence is kept as given, not copied, so it is read again each time it
			// is enumerated.
			this.allTendons = allTendons;
		}
		
		/// <summary>
		/// Stressing bed
		/// </summary>
		public IStressingBed StressingBed
		{
			get
			{
				return this.stressingBed;
			}
		}

		/// <summary>
		/// Gets age of member
		/// </summary>
		public double AgeOfMember
		{
			get
			{
				return this.ageOfMember;
			}
		}

		/// <summary>
		/// Gets concrete setup
		/// </summary>
		public object ConcreteSetup
		{
			get
			{
				return this.concreteSetup;
			}
		}

		/// <summary>
		/// Gets project data concrete
		/// </summary>
		public IProjectDataConcrete ProjectDataConcrete
		{
			get
			{
				return this.projectDataConcrete;
			}
		}

		/// <summary>
		/// Gets or sets all tendonss
		/// </summary>
		public IEnumerable<IPretensionedTendon> AllTendons
		{
			get
			{
				return this.allTendons;
			}

			private set
			{
				this.allTendons = value;
			}
		}
	}
}
