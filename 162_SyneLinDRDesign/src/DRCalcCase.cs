using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign.Nonconformity.Issues;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The calculation case of the model for the Design ratio object class.
    /// </summary>
    public class DRCalcCase : Model2DBase
	{
		#region private variables

		/// <summary>
		/// Is active calculation case flag.
		/// </summary>
		private bool isActive = true;

		/// <summary>
		/// Design situation of on calculation case.
		/// </summary>
		private CombinationType combinationType = CombinationType.NotDefined;

		/// <summary>
		/// Type of calculation case.
		/// </summary>
		private CalcCaseType calcCaseType;

		/// <summary>
		/// load case input typ.e
		/// </summary>
		private LoadInputType mLoadInputType;

		/// <summary>
		/// Calculation of case load impulses ..all..
		/// </summary>
		private IList<LoadImpulse2D> loadImpulses = new List<LoadImpulse2D>();
        /// <summary>
        /// Calculation of case load impulses ..Case Variable..
        /// </summary>
        private IList<LoadImpulse2D> loadImpulsesVariable { get; set; } = null;
        /// <summary>
        /// Calculation of case load impulses ..Case Prestressing..
        /// </summary>
        private IList<LoadImpulse2D> loadImpulsesPrestressing { get; set; } = null;

        /// <summary>
        /// List of physical parameters
        /// </summary>
        private IList<PhysicalParameter> physParams;

        /// <summary>
        /// Harmony check id applyed on combination
        /// </summary>
        private int harmonyCheckPreClassCombination;

        /// <summary>
        /// List of tendons for prestress
        /// </summary>
        private IList<Tuple<ITendon2D, double>> tendons = new List<Tuple<ITendon2D, double>>();

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DRCalcCase"/> class.
        /// Creates new calculation object.
        /// </summary>
        public DRCalcCase()
		{
			// Physical parameters start null and are created empty on first read of
			// PhysicalParameters, so validation still reports them as missing until some are
			// added.
			physParams = null;
		    tendons = new List<Tuple<ITendon2D, double>>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="DRCalcCase"/> class.
		/// </summary>
		/// <param name="isActive">if set to <c>true</c> [is active].</param>
		public DRCalcCase(bool isActive, IList<PhysicalParameter> physicalParameters)
		{
			this.isActive = isActive;
			loadImpulses = new List<LoadImpulse2D>();
			// The caller's list is copied, so later changes to that list do not reach this case;
			// null stays null rather than becoming empty.
			physParams = physicalParameters == null ? null : new List<PhysicalParameter>(physicalParameters);
		    tendons = new List<Tuple<ITendon2D, double>>();
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="DRCalcCase"/> class.
		/// </summary>
		/// <param name="isActive">if set to <c>true</c> [is active].</param>
		/// <param name="combinationType">Type of the combination.</param>
		/// <param name="impulses">The impulses.</param>
		public DRCalcCase(bool isActive, CombinationType combinationType, IList<LoadImpulse2D> impulses, IList<PhysicalParameter> physicalParameters)
		{
			this.isActive = isActive;
			this.combinationType = combinationType;
			// Impulses passed in all count as permanent, because the variable and prestressing
			// subsets are only filled through AddLoadImpulse.
			loadImpulses = impulses == null ? new List<LoadImpulse2D>() : new List<LoadImpulse2D>(impulses);
			physParams = physicalParameters == null ? null : new List<PhysicalParameter>(physicalParameters);
		    tendons = new List<Tuple<ITendon2D, double>>();
        }

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether active.
		/// </summary>
		/// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
		public bool IsActive
		{
			get => isActive;
			set => isActive = value;
		}

		#region Combinations 

		/// <summary>
		/// Gets or sets the type of the combination.
		/// </summary>
		/// <value>The type of the design situation.</value>
		public CombinationType CombinationType
		{
			get => combinationType;
			set => combinationType = value;
		}

		#endregion Combinations 

		#region Case types

		/// <summary>
		/// Gets or sets the type of calculation case.
		/// </summary>
		/// <value>The type of calculation case.</value>
		public CalcCaseType CalcCaseType
		{
			get => calcCaseType;
			set => calcCaseType = value;
		}

        /// <summary>
        /// Gets the sub case types contained in this calculation case.
        /// </summary>
		public IEnumerable<CalcCaseType> SubCaseTypes
		{
			get
			{
				// A combination reports one sub case for each kind of content it holds, in the
				// order prestressing, permanent, variable; an empty combination returns an empty
				// list.
				if (calcCaseType == CalcCaseType.Combination)
				{
					var subCases = new List<CalcCaseType>();
					// A combination counts as prestressed when it has tendons, not when it has
					// prestressing impulses.
					if (tendons.Count() > 0)
					{
						subCases.Add(CalcCaseType.LoadCasePrestressing);
					}
                    if (PermanentImpulses.Any())
                    {
                        subCases.Add(CalcCaseType.LoadCasePermanent);
                    }
					if (VariableImpulses.Any())
					{
                        subCases.Add(CalcCaseType.LoadCaseVariable);
					}
					return subCases;
				}

                // Any other case type reports just its own type.
                List<CalcCaseType> ctypes = new List<CalcCaseType>();
                ctypes.Add(CalcCaseType);
                return ctypes;
            }
		}

		#endregion

		/// <summary>
		/// Complexity of load for calculation.
		/// </summary>
		public LoadInputType LoadInputType
		{
			get => mLoadInputType;
			set => mLoadInputType = value;
		}

		#endregion Properties

		#region Collections properties

        /// <summary>
        /// Gets all load impulses.
        /// </summary>
        /// <value>All load impulses.</value>
        public IEnumerable<LoadImpulse2D> Impulses
		{
			get
			{
				if (this.loadImpulses == null)
				{
					this.loadImpulses = new List<LoadImpulse2D>();
				}

				return this.loadImpulses;
			}
		}

        /// <summary>
        /// Gets the impulses of permanent (not variable) load.
        /// </summary>
        /// <value>The impulses of permanent load.</value>
        public IEnumerable<LoadImpulse2D> PermanentImpulses
        {
            get
            {
                if (this.loadImpulses == null)
                {
                    this.loadImpulses = new List<LoadImpulse2D>();
                }
                else
                {
                    // Permanent impulses are not stored on their own: they are every impulse less
                    // the variable and prestressing subsets, worked out on each read.
                    IList<LoadImpulse2D> perm = this.loadImpulses;
                    if (loadImpulsesVariable != null)
                    {
                        // Except compares with the type's default equality and also drops
                        // duplicates, so the same impulse added twice shows once here.
                        perm = loadImpulses.Except(loadImpulsesVariable).ToList();
                    }
                    if (loadImpulsesPrestressing != null)
                    {
                        return perm.Except(loadImpulsesPrestressing).ToList();
                    }
                    return perm;
                }

                return this.loadImpulses;
            }
        }

        /// <summary>
        /// Gets the impulses of variable load.
        /// </summary>
        /// <value>The impulses of variable load.</value>
        public IEnumerable<LoadImpulse2D> VariableImpulses => this.loadImpulsesVariable == null ? (this.loadImpulsesVariable = new List<LoadImpulse2D>()) : this.loadImpulsesVariable;

        /// <summary>
        /// Gets the impulses of prestressing load in load case prestressing type.
        /// </summary>
        /// <value>The impulses of prestressing load.</value>
        public IEnumerable<LoadImpulse2D> PrestressingImpulses => this.loadImpulsesPrestressing == null ? (this.loadImpulsesPrestressing = new List<LoadImpulse2D>()) : this.loadImpulsesPrestressing;

        /// <summary>
        /// Physical Param : SOIL LAYERS ,  RIBS STATIYNG, SOIL HOL LONGTERM..
        /// </summary>
        public IList<PhysicalParameter> PhysicalParameters
		{
			get
			{
				if (physParams == null)
				{
					physParams = new List<PhysicalParameter>();
				}

				return physParams;
			}
			set
			{
				// The assigned list is copied; setting null clears it, and the next read gives
				// back a new empty list.
				physParams = value == null ? null : new List<PhysicalParameter>(value);
			}
		}

		/// <summary>
		/// Combination - harmony check id
		/// </summary>
		public int PredefinedCheckCombination
		{
			get => harmonyCheckPreClassCombination;
			set => harmonyCheckPreClassCombination = value;
		}

        /// <summary>
        /// Gets the tendons for prestress.
        /// </summary>
        /// <value>The tendons.</value>
        public IEnumerable<Tuple<ITendon2D, double>> Tendons
        {
            get
            {
                if (tendons == null)
                {
                    tendons = new List<Tuple<ITendon2D, double>>();
                }

                return tendons;
            }
        }

        #endregion

        #region GCS methods
        /// <summary>
        /// Get load impulses by load type
        /// </summary>
        /// <param name="subCase">Limit state sub type</param>
        /// <returns>Enumerator of impulses</returns>
        public IEnumerable<LoadImpulse2D> GetImpulses(SubCaseType subCase)
        {
            switch (subCase)
            {
                case SubCaseType.Permanent:
                    return PermanentImpulses;
                case SubCaseType.Variable:
                    return VariableImpulses;
                case SubCaseType.Prestressing:
                    return PrestressingImpulses;
                default:
                    // Only the three load sub types are handled; any other value throws.
                    throw new NotImplementedException("GetImpulses");
            }
        }

        /// <summary>
        /// Get case load( SubCasetype )
        /// </summary>
        /// <returns></returns>
        public SubCaseType GetImpulseType()
        {
            // Only the three single load case types map to a sub type; a combination or any other
            // type throws.
            if (this.calcCaseType == CalcCaseType.LoadCasePermanent)
            {
                return SubCaseType.Permanent;
            }
            else if (this.calcCaseType == CalcCaseType.LoadCaseVariable)
            {
                return SubCaseType.Variable;
            }
            else if (this.calcCaseType == CalcCaseType.LoadCasePrestressing)
            {
                return SubCaseType.Prestressing;
            }
            else
            {
                throw new NotImplementedException("getImpulseType - wrong calcCaseType");
            }
        }

		#endregion GCS methods

		#region Methods

		/// <summary>
		/// Adds a load impulse.
		/// </summary>
		/// <param name="impulse">The impulse.</param>
		/// <param name="subCaseType">The sub case type of the added load.</param>
		public void AddLoadImpulse(LoadImpulse2D impulse, SubCaseType subCaseType = SubCaseType.Permanent)
		{
			if (this.loadImpulses == null)
			{
				this.loadImpulses = new List<LoadImpulse2D>();
			}

			// Every impulse goes into the full list, and variable or prestressing ones also go
			// into their subset, so each subset always stays part of the full list.
			this.loadImpulses.Add(impulse);

            if (subCaseType == SubCaseType.Variable)
            {
                if (this.loadImpulsesVariable == null)
                {
                    this.loadImpulsesVariable = new List<LoadImpulse2D>();
                }

                this.loadImpulsesVariable.Add(impulse);
            }
            else if (subCaseType == SubCaseType.Prestressing)
            {
                if (this.loadImpulsesPrestressing == null)
                {
                    this.loadImpulsesPrestressing = new List<LoadImpulse2D>();
                }

                this.loadImpulsesPrestressing.Add(impulse);
            }
        }

		/// <summary>
		/// Removes the load impulse.
		/// </summary>
		/// <param name="impulse">The impulse.</param>
		public void RemoveLoadImpulse(LoadImpulse2D impulse)
		{
			// The impulse is taken out of the full list and both subsets, so no subset keeps an
			// impulse the full list has lost; List.Remove takes out only the first match.
			if (this.loadImpulses != null)
			{
				bool b = this.loadImpulses.Remove(impulse);
			}
			if (this.loadImpulsesVariable != null)
			{
				bool b = this.loadImpulsesVariable.Remove(impulse);
			}
            if (this.loadImpulsesPrestressing != null)
            {
                bool b = this.loadImpulsesPrestressing.Remove(impulse);
            }
        }

        /// <summary>
        /// Adds a tendon for prestress.
        /// </summary>
        /// <param name="tendon">The tendon.</param>
        /// <param name="coefficient">The prestressing coefficient.</param>
        public void AddTendon(ITendon2D tendon, double coefficient)
        {
            if (this.tendons == null)
            {
                this.tendons = new List<Tuple<ITendon2D, double>>();
            }

            // The same tendon can be added more than once, each time with its own coefficient.
            tendons.Add(Tuple.Create(tendon, coefficient));
        }

        /// <summary>
        /// Removes the tendon.
        /// </summary>
        /// <param name="tendon">The tendon.</param>
        public void RemoveTendon(ITendon2D tendon)
        {
            if (this.tendons != null)
            {
                // Only the first entry for the tendon, compared by reference, is removed; any
                // others stay.
                var tendonTuple = tendons.FirstOrDefault(t => t.Item1 == tendon);
                if (tendonTuple != null)
                    this.tendons.Remove(tendonTuple);
            }
        }

        #endregion

        /// <summary>
        /// Validates the data object.
        /// </summary>
        /// <param name="nonconformities">The nonconformities.</param>
        /// <returns>True if valid.</returns>
        protected override bool ValidDataObject(Nonconformity.DRModel2DNonConformities nonconformities)
		{
			bool valid = true;

			// A case with no impulses is still valid when it has tendons, because prestress can
			// come from tendons alone.
			if (this.loadImpulses == null || this.loadImpulses.Count == 0)
            {
                if (this.tendons == null || this.tendons.Count() == 0)
                {
                    valid = false;
                    nonconformities.AddNonconformityDetail(this, typeof(IssueCalcCaseNoImpulses));
                }
			}

			// Physical parameters are required even when loads are present.
			if (this.physParams == null || this.physParams.Count == 0)
			{
				valid = false;
				nonconformities.AddNonconformityDetail(this, typeof(IssueCalcCaseNoPhysicalParameters));
			}

			return valid;
		}

		/// <summary>
		/// Merges the load impulses in combination.
		/// </summary>
		/// <param name="loadFactorPerm">The load factor of permanent load.</param>
		/// <param name="loadFactorVar">The load factor of variable load.</param>
		/// <param name="loadFactorPre">The load factor of prestressing load.</param>
		/// <returns>Converted load impulses</returns>
		public IList<LoadImpulse2D> MergeLoadImpulsesInCombination(
            double loadFactorPerm = 1.0,
            double loadFactorVar = 1.0,
            double loadFactorPre = 1.0)
        {
			// Only a combination can be merged; any other case type returns null, not an empty
			// list.
			if (this.CalcCaseType != CalcCaseType.Combination)
			{
				return null;
			}

			List<LoadImpulse2D> newImpulses = new List<LoadImpulse2D>();
			foreach (var impulse in this.Impulses)
			{
                // An impulse in neither subset takes the permanent factor. Variable is checked
                // before prestressing, so an impulse found in both gets the variable factor.
                double factor = loadFactorPerm; // default
                // Variable
                if (this.VariableImpulses != null && this.VariableImpulses.Contains(impulse))
                {
                    factor = loadFactorVar;
                }
                // Prestress
                else if (this.PrestressingImpulses != null && this.PrestressingImpulses.Contains(impulse))
                {
                    factor = loadFactorPre;
                }

                // A factor within 1E-6 of zero leaves the impulse out of the result, so a factor
                // of 0 drops that whole kind of load. Negative factors are still applied.
                if (!(Math.Abs(factor) < 1E-6))
                {
                    // Each impulse adds its own factored copy into newImpulses, and may fold it
                    // into a like entry already there.
                    impulse.MergeImpulses(newImpulses, factor);
				}
			}

            return newImpulses;
		}
    }
}
