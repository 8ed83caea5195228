using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using System.Collections.Generic;

namespace SyneLin.DRDesign
{
	/// <summary>
	/// A mutable holder for the nonlinear analysis settings. It holds no validation, so any range
	/// checks on these values, such as fractions between 0 and 1 or counts above zero, must happen
	/// where the values are used.
	/// </summary>
	public class DRDAnalysisModelSetup
	{
		private double _topoMinVolumeFraction;

		private int _topoLevelsOfVolumeFraction;

		private double _topoMinElementVolumeFraction;

		private double _topoMaxElementVolumeFraction;

		private double _topoNlStartVolumeFraction;

		private double _topoNlMinVolumeFraction;

		private int _topoNlLevelsOfVolumeFraction;

		private double _topoNlMinElementVolumeFraction;

		private double _topoNlMaxElementVolumeFraction;

		private int _topoNlNumberDirection;

		private double _maxMassiveElementSize;

		private double _maxThinElementSize;

		private double _maxBarElementSize;

		private int _minNumMassiveElement;

		private int _minNumThinElement;

		private int _minNumBarElement;

		private double _meshDensity;

		private bool _meshAdvancedRestriction;

		private int _numIncrementPrestressing;

		private int _numIncrement;

		private int _numIncrementVariable;

		private int _maxNumLoadStepBisection;

		private double _loadFactor;

		private bool _useLoadSteps;

		private System.Collections.Generic.IList<double> _loadStepCoeffsPrestressing;

		private System.Collections.Generic.IList<double> _loadStepCoeffsPermanent;

		private System.Collections.Generic.IList<double> _loadStepCoeffsVariable;

		private bool _useBondModel;

		private bool _stopAtLimitStrain;

		private bool _useEta_fc;

		private double _bondCoeffKg;

		private double _bondCoeffRf;

		private double _bondFbdCoeff;

		private double _bondStrainLimitCoeff;

		private double _alphaBondStrainLimitCoeff;

		private double _bondTndCoeffKg;

		private double _bondTndCoeffRf;

		private double _bondTndCoeffTL;

		private double _bondTndCoeffTL2;

		private double _bondTndFbdCoeff;

		private double _bondTndStrainLimitCoeff;

		private double _alphaBondTndStrainLimitCoeff;

		private double _barEndKSNCoeff;

		private double _barEndStrainLimitCoeff;

		private double _reinfRationCircleDiam;

		private double _reinfRationMinOverlapping;

		private bool _reinfRatioUseGroupAveraging;

		private double _reinfRatioDiameterForGroup;

		private double _reinfRatioOverallWeightForOtherReinfInGroup;

		private double _reinfRatioGroupMaxDistance;

		private double _tensionStiffeningLambda;

		private double _tensionStiffeningNs;

		private double _crackSpacingLambda;

		private bool _crackEpsCm;

		private bool _useAveragingOnConcreteStrain;

		private bool _useAveragingOnConcreteSoftening;

		private double _absoluteCircleDiameter;

		private double _absoluteEllipseRadiusA;

		private double _minRelativeEllipseRatiusB;

		private double _minRelativeCircleDiameter;

		private double _maxRelativeCircleDiameter;

		private SyneLin.DRDesign.Data.SolverCalculationMethod _solverCalculationMethod;

		private double _startingArcLengthPrestressing;

		private double _maxChangeArcLengthPrestressing;

		private double _startingArcLengthPermanent;

		private double _maxChangeArcLengthPermanent;

		private double _startingArcLengthVariable;

		private double _maxChangeArcLengthVariable;

		/// <summary>
		/// Anchorage coefficients keyed by longitudinal bar end type, read through GetBarEndCoeff.
		/// A key that is absent reads as 0.
		/// </summary>
		private IDictionary<LongReinfEndType, double> _barEndCoeffs;

		/// <summary>
		/// Anchorage coefficients keyed by stirrup end type, read through GetStirrupEndCoeff. A key
		/// that is absent reads as 0.
		/// </summary>
		private IDictionary<StirrupEndType, double> _stirrupEndCoeffs;

		private int _maximumNumberOfIteration;

		private bool _crackNonAutomaticTensStiff;

		private int _maximumDivergedNewtonIteration;

		private bool _useConcreteSoftening;

		/// <summary>
		/// ResetDefault runs first so that both coefficient dictionaries and all three load-step
		/// lists are non-null. GetBarEndCoeff, GetStirrupEndCoeff and the dictionary merge in Set
		/// need them to exist.
		/// </summary>
		public DRDAnalysisModelSetup()
		{
			this.ResetDefault();
		}

		/// <summary>
		/// Relativní hodnota minimálního zlomku hustoty topologie
		/// </summary>
		public double TopoMinVolumeFraction
		{
			get { return this._topoMinVolumeFraction; }
			set { this._topoMinVolumeFraction = value; }
		}

		/// <summary>
		/// Maximální počet hladin zlomků hustoty topologie
		/// </summary>
		public int TopoLevelsOfVolumeFraction
		{
			get { return this._topoLevelsOfVolumeFraction; }
			set { this._topoLevelsOfVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota minimálního zlomku hustoty topologie elementu
		/// </summary>
		public double TopoMinElementVolumeFraction
		{
			get { return this._topoMinElementVolumeFraction; }
			set { this._topoMinElementVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota maximálního zlomku hustoty topologie elementu
		/// </summary>
		public double TopoMaxElementVolumeFraction
		{
			get { return this._topoMaxElementVolumeFraction; }
			set { this._topoMaxElementVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota pro zahájení optimalizace topologie nelineárního modelu
		/// </summary>
		public double TopoNlStartVolumeFraction
		{
			get { return this._topoNlStartVolumeFraction; }
			set { this._topoNlStartVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota minimálního zlomku hustoty topologie nelineárního modelu
		/// </summary>
		public double TopoNlMinVolumeFraction
		{
			get { return this._topoNlMinVolumeFraction; }
			set { this._topoNlMinVolumeFraction = value; }
		}

		/// <summary>
		/// Maximální počet hladin zlomků hustoty topologie nelineárního modelu
		/// </summary>
		public int TopoNlLevelsOfVolumeFraction
		{
			get { return this._topoNlLevelsOfVolumeFraction; }
			set { this._topoNlLevelsOfVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota minimálního zlomku hustoty topologie elementu nelineárního modelu
		/// </summary>
		public double TopoNlMinElementVolumeFraction
		{
			get { return this._topoNlMinElementVolumeFraction; }
			set { this._topoNlMinElementVolumeFraction = value; }
		}

		/// <summary>
		/// Relativní hodnota maximálního zlomku hustoty topologie elementu nelineárního modelu
		/// </summary>
		public double TopoNlMaxElementVolumeFraction
		{
			get { return this._topoNlMaxElementVolumeFraction; }
			set { this._topoNlMaxElementVolumeFraction = value; }
		}

		/// <summary>
		/// Počet směrů optimalizace v nelineárním modelu
		/// </summary>
		public int TopoNlNumberDirection
		{
			get { return this._topoNlNumberDirection; }
			set { this._topoNlNumberDirection = value; }
		}

		/// <summary>
		/// Maximální velikost robustního elementu
		/// </summary>
		public double MaxMassiveElementSize
		{
			get { return this._maxMassiveElementSize; }
			set { this._maxMassiveElementSize = value; }
		}

		/// <summary>
		/// Maximální velikost elementu plátu
		/// </summary>
		public double MaxThinElementSize
		{
			get { return this._maxThinElementSize; }
			set { this._maxThinElementSize = value; }
		}

		/// <summary>
		/// Maximální velikost elementu liniové prvku
		/// </summary>
		public double MaxBarElementSize
		{
			get { return this._maxBarElementSize; }
			set { this._maxBarElementSize = value; }
		}

		/// <summary>
		/// Minimální celkový počet elementů robustních prvků
		/// </summary>
		public int MinNumMassiveElement
		{
			get { return this._minNumMassiveElement; }
			set { this._minNumMassiveElement = value; }
		}

		/// <summary>
		/// Minimální celkový počet elementů plátu
		/// </summary>
		public int MinNumThinElement
		{
			get { return this._minNumThinElement; }
			set { this._minNumThinElement = value; }
		}

		/// <summary>
		/// Minimální celkový počet elementů liniových prvků
		/// </summary>
		public int MinNumBarElement
		{
			get { return this._minNumBarElement; }
			set { this._minNumBarElement = value; }
		}

		/// <summary>
		/// Faktor hustoty sítě
		/// </summary>
		public double MeshDensity
		{
			get { return this._meshDensity; }
			set { this._meshDensity = value; }
		}

		/// <summary>
		/// Pokročilé omezení sítě
		/// </summary>
		public bool MeshAdvancedRestriction
		{
			get { return this._meshAdvancedRestriction; }
			set { this._meshAdvancedRestriction = value; }
		}

		/// <summary>
		/// Počet přírůstků předpětí
		/// </summary>
		public int NumIncrementPrestressing
		{
			get { return this._numIncrementPrestressing; }
			set { this._numIncrementPrestressing = value; }
		}

		/// <summary>
		/// Počet přírůstků stálého zatížení
		/// </summary>
		public int NumIncrement
		{
			get { return this._numIncrement; }
			set { this._numIncrement = value; }
		}

		/// <summary>
		/// Počet přírůstků proměnného zatížení
		/// </summary>
		public int NumIncrementVariable
		{
			get { return this._numIncrementVariable; }
			set { this._numIncrementVariable = value; }
		}

		/// <summary>
		/// Maximální počet kroků bisekce
		/// </summary>
		public int MaxNumLoadStepBisection
		{
			get { return this._maxNumLoadStepBisection; }
			set { this._maxNumLoadStepBisection = value; }
		}

		/// <summary>
		/// Násobící faktor pro zatížení při výpočtu
		/// </summary>
		public double LoadFactor
		{
			get { return this._loadFactor; }
			set { this._loadFactor = value; }
		}

		/// <summary>
		/// Zda by měly být vstupní kroky použity
		/// </summary>
		public bool UseLoadSteps
		{
			get { return this._useLoadSteps; }
			set { this._useLoadSteps = value; }
		}

		/// <summary>
		/// Koeficienty zatěžovacích kroků pro předpětí
		/// </summary>
		public System.Collections.Generic.IList<double> LoadStepCoeffsPrestressing
		{
			get { return this._loadStepCoeffsPrestressing; }
			set { this._loadStepCoeffsPrestressing = value; }
		}

		/// <summary>
		/// Koeficienty zatěžovacích kroků pro stálé zatížení
		/// </summary>
		public System.Collections.Generic.IList<double> LoadStepCoeffsPermanent
		{
			get { return this._loadStepCoeffsPermanent; }
			set { this._loadStepCoeffsPermanent = value; }
		}

		/// <summary>
		/// Koeficienty zatěžovacích kroků pro proměnné zatížení
		/// </summary>
		public System.Collections.Generic.IList<double> LoadStepCoeffsVariable
		{
			get { return this._loadStepCoeffsVariable; }
			set { this._loadStepCoeffsVariable = value; }
		}

		/// <summary>
		/// Použít model soudržnosti
		/// </summary>
		public bool UseBondModel
		{
			get { return this._useBondModel; }
			set { this._useBondModel = value; }
		}

		/// <summary>
		/// Zastavit při dosažení limitního přetvoření
		/// </summary>
		public bool StopAtLimitStrain
		{
			get { return this._stopAtLimitStrain; }
			set { this._stopAtLimitStrain = value; }
		}

		/// <summary>
		/// Používat redukci z křivky betonu
		/// </summary>
		public bool UseEta_fc
		{
			get { return this._useEta_fc; }
			set { this._useEta_fc = value; }
		}

		/// <summary>
		/// Koeficient kg soudržnosti
		/// </summary>
		public double BondCoeffKg
		{
			get { return this._bondCoeffKg; }
			set { this._bondCoeffKg = value; }
		}

		/// <summary>
		/// Koeficient rf soudržnosti
		/// </summary>
		public double BondCoeffRf
		{
			get { return this._bondCoeffRf; }
			set { this._bondCoeffRf = value; }
		}

		/// <summary>
		/// Koeficient návrhové soudržnosti fbd
		/// </summary>
		public double BondFbdCoeff
		{
			get { return this._bondFbdCoeff; }
			set { this._bondFbdCoeff = value; }
		}

		/// <summary>
		/// Koeficient meze přetvoření soudržnosti
		/// </summary>
		public double BondStrainLimitCoeff
		{
			get { return this._bondStrainLimitCoeff; }
			set { this._bondStrainLimitCoeff = value; }
		}

		/// <summary>
		/// Koeficient alfa meze přetvoření soudržnosti
		/// </summary>
		public double AlphaBondStrainLimitCoeff
		{
			get { return this._alphaBondStrainLimitCoeff; }
			set { this._alphaBondStrainLimitCoeff = value; }
		}

		/// <summary>
		/// Koeficient kg soudržnosti Tnd
		/// </summary>
		public double BondTndCoeffKg
		{
			get { return this._bondTndCoeffKg; }
			set { this._bondTndCoeffKg = value; }
		}

		/// <summary>
		/// Koeficient rf soudržnosti Tnd
		/// </summary>
		public double BondTndCoeffRf
		{
			get { return this._bondTndCoeffRf; }
			set { this._bondTndCoeffRf = value; }
		}

		/// <summary>
		/// Délkový koeficient v modelu soudržnosti Tnd
		/// </summary>
		public double BondTndCoeffTL
		{
			get { return this._bondTndCoeffTL; }
			set { this._bondTndCoeffTL = value; }
		}

		/// <summary>
		/// Délkový koeficient 2 v modelu soudržnosti Tnd
		/// </summary>
		public double BondTndCoeffTL2
		{
			get { return this._bondTndCoeffTL2; }
			set { this._bondTndCoeffTL2 = value; }
		}

		/// <summary>
		/// Koeficient návrhové soudržnosti fbd pro model Tnd
		/// </summary>
		public double BondTndFbdCoeff
		{
			get { return this._bondTndFbdCoeff; }
			set { this._bondTndFbdCoeff = value; }
		}

		/// <summary>
		/// Koeficient meze přetvoření pro model Tnd
		/// </summary>
		public double BondTndStrainLimitCoeff
		{
			get { return this._bondTndStrainLimitCoeff; }
			set { this._bondTndStrainLimitCoeff = value; }
		}

		/// <summary>
		/// Koeficient alfa meze přetvoření pro model Tnd
		/// </summary>
		public double AlphaBondTndStrainLimitCoeff
		{
			get { return this._alphaBondTndStrainLimitCoeff; }
			set { this._alphaBondTndStrainLimitCoeff = value; }
		}

		/// <summary>
		/// Koeficient KSN konce prutu
		/// </summary>
		public double BarEndKSNCoeff
		{
			get { return this._barEndKSNCoeff; }
			set { this._barEndKSNCoeff = value; }
		}

		/// <summary>
		/// Koeficient meze přetvoření konce prutu
		/// </summary>
		public double BarEndStrainLimitCoeff
		{
			get { return this._barEndStrainLimitCoeff; }
			set { this._barEndStrainLimitCoeff = value; }
		}

		/// <summary>
		/// Průměr kruhu pro stanovení stupně vyztužení
		/// </summary>
		public double ReinfRationCircleDiam
		{
			get { return this._reinfRationCircleDiam; }
			set { this._reinfRationCircleDiam = value; }
		}

		/// <summary>
		/// Minimální překrytí reinf. výztuže
		/// </summary>
		public double ReinfRationMinOverlapping
		{
			get { return this._reinfRationMinOverlapping; }
			set { this._reinfRationMinOverlapping = value; }
		}

		/// <summary>
		/// Zda je nutné použít skupinové průměrování při stanovení reinf. poměru
		/// </summary>
		public bool ReinfRatioUseGroupAveraging
		{
			get { return this._reinfRatioUseGroupAveraging; }
			set { this._reinfRatioUseGroupAveraging = value; }
		}

		/// <summary>
		/// Průměr prutu pro skupinové průměrování
		/// </summary>
		public double ReinfRatioDiameterForGroup
		{
			get { return this._reinfRatioDiameterForGroup; }
			set { this._reinfRatioDiameterForGroup = value; }
		}

		/// <summary>
		/// Váha ostatní výztuže ve skupině
		/// </summary>
		public double ReinfRatioOverallWeightForOtherReinfInGroup
		{
			get { return this._reinfRatioOverallWeightForOtherReinfInGroup; }
			set { this._reinfRatioOverallWeightForOtherReinfInGroup = value; }
		}

		/// <summary>
		/// Maximální vzdálenost mezi pruty pro posouzení, zda náleží do skupiny
		/// </summary>
		public double ReinfRatioGroupMaxDistance
		{
			get { return this._reinfRatioGroupMaxDistance; }
			set { this._reinfRatioGroupMaxDistance = value; }
		}

		/// <summary>
		/// Faktor lambda tahového zpevnění
		/// </summary>
		public double TensionStiffeningLambda
		{
			get { return this._tensionStiffeningLambda; }
			set { this._tensionStiffeningLambda = value; }
		}

		/// <summary>
		/// Parametr Ns tahového zpevnění
		/// </summary>
		public double TensionStiffeningNs
		{
			get { return this._tensionStiffeningNs; }
			set { this._tensionStiffeningNs = value; }
		}

		/// <summary>
		/// Faktor redukování distance trhlin
		/// </summary>
		public double CrackSpacingLambda
		{
			get { return this._crackSpacingLambda; }
			set { this._crackSpacingLambda = value; }
		}

		/// <summary>
		/// Výpočet epsCm redukovaného trhlinami
		/// </summary>
		public bool CrackEpsCm
		{
			get { return this._crackEpsCm; }
			set { this._crackEpsCm = value; }
		}

		/// <summary>
		/// Používat průměrování přetvoření betonu
		/// </summary>
		public bool UseAveragingOnConcreteStrain
		{
			get { return this._useAveragingOnConcreteStrain; }
			set { this._useAveragingOnConcreteStrain = value; }
		}

		/// <summary>
		/// Používat průměrnou redukci z křivky betonu
		/// </summary>
		public bool UseAveragingOnConcreteSoftening
		{
			get { return this._useAveragingOnConcreteSoftening; }
			set { this._useAveragingOnConcreteSoftening = value; }
		}

		/// <summary>
		/// Absolutní průměr kruhu
		/// </summary>
		public double AbsoluteCircleDiameter
		{
			get { return this._absoluteCircleDiameter; }
			set { this._absoluteCircleDiameter = value; }
		}

		/// <summary>
		/// Absolutní poloosa A elipsy
		/// </summary>
		public double AbsoluteEllipseRadiusA
		{
			get { return this._absoluteEllipseRadiusA; }
			set { this._absoluteEllipseRadiusA = value; }
		}

		/// <summary>
		/// Relativní rozměry elipsy - min
		/// </summary>
		public double MinRelativeEllipseRatiusB
		{
			get { return this._minRelativeEllipseRatiusB; }
			set { this._minRelativeEllipseRatiusB = value; }
		}

		/// <summary>
		/// Relativní rozměry kruhu - min
		/// </summary>
		public double MinRelativeCircleDiameter
		{
			get { return this._minRelativeCircleDiameter; }
			set { this._minRelativeCircleDiameter = value; }
		}

		/// <summary>
		/// Relativní rozměry kruhu - max
		/// </summary>
		public double MaxRelativeCircleDiameter
		{
			get { return this._maxRelativeCircleDiameter; }
			set { this._maxRelativeCircleDiameter = value; }
		}

		/// <summary>
		/// Metoda pro nelineární výpočet
		/// </summary>
		public SyneLin.DRDesign.Data.SolverCalculationMethod SolverCalculationMethod
		{
			get { return this._solverCalculationMethod; }
			set { this._solverCalculationMethod = value; }
		}

		/// <summary>
		/// Velikost prvního kroku lambda zatěžování při iteraci stanovení předpětí
		/// </summary>
		public double StartingArcLengthPrestressing
		{
			get { return this._startingArcLengthPrestressing; }
			set { this._startingArcLengthPrestressing = value; }
		}

		/// <summary>
		/// Maximální změna vzdálenosti kroku lambda zatěžování při iteraci stanovení předpětí
		/// </summary>
		public double MaxChangeArcLengthPrestressing
		{
			get { return this._maxChangeArcLengthPrestressing; }
			set { this._maxChangeArcLengthPrestressing = value; }
		}

		/// <summary>
		/// Velikost prvního kroku lambda zatěžování při iteraci stanovení permanentní
		/// </summary>
		public double StartingArcLengthPermanent
		{
			get { return this._startingArcLengthPermanent; }
			set { this._startingArcLengthPermanent = value; }
		}

		/// <summary>
		/// Maximální změna vzdálenosti kroku lambda zatěžování při iteraci stanovení permanentní
		/// </summary>
		public double MaxChangeArcLengthPermanent
		{
			get { return this._maxChangeArcLengthPermanent; }
			set { this._maxChangeArcLengthPermanent = value; }
		}

		/// <summary>
		/// Velikost prvního kroku lambda zatěžování při iteraci stanovení variabilní
		/// </summary>
		public double StartingArcLengthVariable
		{
			get { return this._startingArcLengthVariable; }
			set { this._startingArcLengthVariable = value; }
		}

		/// <summary>
		/// Maximální změna vzdálenosti kroku lambda zatěžování při iteraci stanovení variabilní
		/// </summary>
		public double MaxChangeArcLengthVariable
		{
			get { return this._maxChangeArcLengthVariable; }
			set { this._maxChangeArcLengthVariable = value; }
		}

		/// <summary>
		/// Returns the coefficient stored for the given bar-end type, or 0 when the type has no
		/// entry. After ResetDefault the types shown there all have entries, and any other type
		/// falls back to 0. A caller cannot tell a missing key from an explicit 0, such as the
		/// default for StraightEndAnchored.
		/// </summary>
		public double GetBarEndCoeff(LongReinfEndType longReinfEndType)
		{
			if (this._barEndCoeffs.ContainsKey(longReinfEndType))
			{
				return this._barEndCoeffs[longReinfEndType];
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns the coefficient stored for the given stirrup-end type, or 0 when the type has no
		/// entry. This is the same fallback as GetBarEndCoeff, so an unlisted type behaves like
		/// StraightEndAnchored, whose default is also 0.
		/// </summary>
		public double GetStirrupEndCoeff(StirrupEndType stirrupEndType)
		{
            if (this._stirrupEndCoeffs.ContainsKey(stirrupEndType))
            {
				return this._stirrupEndCoeffs[stirrupEndType];
            }
            else
            {
				return 0;
            }
        }
         
		/// <summary>
		/// Maximální počet iterací Novtonových kroků při konvergenci
		/// </summary>
		public int MaximumNumberOfIteration
		{
			get { return _maximumNumberOfIteration; }
			set { _maximumNumberOfIteration = value; }
		}

		/// <summary>
		/// Používat neautomatické tahové zpevnění
		/// </summary>
		public bool CrackNonAutomaticTensStiff
		{
			get { return _crackNonAutomaticTensStiff; }
			set { _crackNonAutomaticTensStiff = value; }
		}

		/// <summary>
		/// Number of divergent iterations during Newton Raphson iteration is allowed (-1 is off)
		/// </summary>
		public int MaximumDivergedNewtonIteration
		{
			get { return _maximumDivergedNewtonIteration; }
			set { _maximumDivergedNewtonIteration = value; }
		}

        /// <summary>
        /// Use concrete softening
        /// </summary>
		public bool UseConcreteSoftening
		{
			get { return _useConcreteSoftening; }
			set { _useConcreteSoftening = value; }
		}

        /// <summary>
        /// Restores every setting to its default. The lists and both end-coefficient dictionaries
        /// are replaced with new instances rather than cleared, so any collection obtained earlier
        /// from a getter keeps its old contents and is no longer tied to this object.
        /// </summary>
        public void ResetDefault()
		{
			// Default mesh limits, in the units the mesher uses: massive 0.2, thin 0.01 and bar
			// 0.5, with at least 15, 3 and 10 elements respectively.
			this._maxMassiveElementSize = 0.2;
			this._maxThinElementSize = 0.01;
			this._maxBarElementSize = 0.5;
			this._minNumMassiveElement = 15;
			this._minNumThinElement = 3;
			this._minNumBarElement = 10;
			this._meshDensity = 1;
			this._meshAdvancedRestriction = true;
			// The prestressing, permanent and variable loads each get one increment by default.
			this._numIncrementPrestressing = 1;
			this._numIncrement = 1;
			this._numIncrementVariable = 1;
			// The number of bisections of a load step is limited to 10 by default.
			this._maxNumLoadStepBisection = 10;
			this._loadFactor = 1;
			this._useLoadSteps = false;
			// The load-step coefficient lists start empty. UseLoadSteps is false by default, so
			// the increment counts above apply unless steps are switched on and filled in.
			this._loadStepCoeffsPrestressing = new System.Collections.Generic.List<double>();
			this._loadStepCoeffsPermanent = new System.Collections.Generic.List<double>();
			this._loadStepCoeffsVariable = new System.Collections.Generic.List<double>();
			this._useBondModel = true;
			this._stopAtLimitStrain = true;
			this._useEta_fc = true;
			// The dictionaries are created before any entries are written. The indexer assignments
			// below add each key, or overwrite it if the same key appeared twice.
			this._barEndCoeffs = new System.Collections.Generic.Dictionary<LongReinfEndType, double>();
			this._stirrupEndCoeffs = new System.Collections.Generic.Dictionary<StirrupEndType, double>();
			// Default bar-end coefficients: 0 for a straight anchored end, 0.25 to 0.5 for bent
			// and loop ends, and 10 for Plate and WallFace ends.
			this._barEndCoeffs[LongReinfEndType.StraightEndAnchored] = 0;
			this._barEndCoeffs[LongReinfEndType.BentStraight] = 0.25;
			this._barEndCoeffs[LongReinfEndType.BentNonStraight] = 0.3;
			this._barEndCoeffs[LongReinfEndType.LoopCorner] = 0.5;
			this._barEndCoeffs[LongReinfEndType.LoopContinuous] = 0.5;
			this._barEndCoeffs[LongReinfEndType.Plate] = 10;
			this._barEndCoeffs[LongReinfEndType.WallFace] = 10;
			// Default stirrup-end coefficients. LoopCorner is 0.7, while LoopContinuous and
			// LoopStraight are 0.5 and Plate is 10. The stirrup values differ from the bar-end
			// values for the same end names, for example BentStraight is 0.5 here but 0.25 for
			// bars.
			this._stirrupEndCoeffs[StirrupEndType.StraightEndAnchored] = 0;
			this._stirrupEndCoeffs[StirrupEndType.BentStraight] = 0.5;
			this._stirrupEndCoeffs[StirrupEndType.BentNonStraight] = 0.5;
			this._stirrupEndCoeffs[StirrupEndType.LoopCorner] = 0.7;
			this._stirrupEndCoeffs[StirrupEndType.LoopContinuous] = 0.5;
			this._stirrupEndCoeffs[StirrupEndType.Plate] = 10;
			this._stirrupEndCoeffs[StirrupEndType.LoopStraight] = 0.5;
			this._bondCoeffKg = 0.2;
			this._bondCoeffRf = 1;
			this._bondFbdCoeff = 0.1;
			this._bondStrainLimitCoeff = 10;
			this._alphaBondStrainLimitCoeff = 1e-05;
			this._bondTndCoeffKg = 0.01;
			this._bondTndCoeffRf = 0.1;
			this._bondTndCoeffTL = 0.3;
			this._bondTndCoeffTL2 = 1.5;
			this._bondTndFbdCoeff = 0.1;
			this._bondTndStrainLimitCoeff = 10;
			this._alphaBondTndStrainLimitCoeff = 1e-05;
			this._barEndKSNCoeff = 8;
			this._barEndStrainLimitCoeff = 6;
			// The default circle diameter for the reinforcement ratio is 0, and group averaging is
			// switched on with a bar diameter of 0.8, other-reinforcement weight of 1 and maximum
			// group distance of 0.1.
			this._reinfRationCircleDiam = 0;
			this._reinfRationMinOverlapping = 0.5;
			this._reinfRatioUseGroupAveraging = true;
			this._reinfRatioDiameterForGroup = 0.8;
			this._reinfRatioOverallWeightForOtherReinfInGroup = 1;
			this._reinfRatioGroupMaxDistance = 0.1;
			// The topology volume-fraction defaults keep the element minimum below the maximum:
			// 0.01 against 1 for the linear model and 0.0001 against 0.1 for the nonlinear model.
			this._topoMinVolumeFraction = 0.2;
			this._topoLevelsOfVolumeFraction = 4;
			this._topoMinElementVolumeFraction = 0.01;
			this._topoMaxElementVolumeFraction = 1;
			this._topoNlStartVolumeFraction = 0.007;
			this._topoNlLevelsOfVolumeFraction = 1;
			this._topoNlMinVolumeFraction = 0.01;
			this._topoNlMinElementVolumeFraction = 0.0001;
			this._topoNlMaxElementVolumeFraction = 0.1;
			this._topoNlNumberDirection = 2;
			this._tensionStiffeningLambda = 0.67;
			this._tensionStiffeningNs = 10;
			this._crackSpacingLambda = 1;
			this._crackEpsCm = false;
			this._useAveragingOnConcreteStrain = false;
			this._useAveragingOnConcreteSoftening = false;
			this._absoluteCircleDiameter = 0.075;
			this._absoluteEllipseRadiusA = 0.25;
			this._minRelativeEllipseRatiusB = 0.3;
			this._minRelativeCircleDiameter = 1;
			this._maxRelativeCircleDiameter = 5;
			// The displacement-increment method is the default solver method. The arc-length
			// starting values and maximum changes below, 0.5 and 0.6 for each of the three load
			// kinds, are set here either way.
			this._solverCalculationMethod = SyneLin.DRDesign.Data.SolverCalculationMethod.DisplacementIncrement;
			this._startingArcLengthPrestressing = 0.5;
			this._maxChangeArcLengthPrestressing = 0.6;
			this._startingArcLengthPermanent = 0.5;
			this._maxChangeArcLengthPermanent = 0.6;
			this._startingArcLengthVariable = 0.5;
			this._maxChangeArcLengthVariable = 0.6;
			// By default the solver allows at most 35 Newton iterations, and at most 5 diverging
			// iterations per the MaximumDivergedNewtonIteration rule, where -1 turns that check
			// off.
			this._maximumNumberOfIteration = 35;
			this._crackNonAutomaticTensStiff = false;
			this._maximumDivergedNewtonIteration = 5;
			this._useConcreteSoftening = true;
		}

		/// <summary>
		/// Copies the analysis settings from a project setup. MaxThinElementSize,
		/// MaxBarElementSize, MinNumThinElement, MinNumBarElement, MaxNumLoadStepBisection and
		/// LoadFactor are not read from setup here, so they keep whatever values they held before
		/// the call.
		/// </summary>
		public void Set(SyneLin.DRDesign.DRAnalysisSetup setup)
		{
			this._maxMassiveElementSize = setup.MaxMassiveElementSize;
			// The setup property is plural (MinNumMassiveElements) while the field name is
			// singular.
			this._minNumMassiveElement = setup.MinNumMassiveElements;
			this._meshDensity = setup.MeshDensity;
			this._meshAdvancedRestriction = setup.MeshAdvancedRestriction;
			this._numIncrementPrestressing = setup.NumberOfLoadIncrementsPrestressing;
			this._numIncrement = setup.NumberOfLoadIncrements;
			this._numIncrementVariable = setup.NumberOfLoadIncrementsVariable;
			// The setup property named LoadSteps drives UseLoadSteps.
			this._useLoadSteps = setup.LoadSteps;
			// The three load-step lists are taken by reference from setup. No copy is made here,
			// so later changes made through either object go into the same list instance that
			// setup handed out.
			this._loadStepCoeffsPrestressing = setup.LoadStepCoeffsPrestressing;
			this._loadStepCoeffsPermanent = setup.LoadStepCoeffsPermanent;
			this._loadStepCoeffsVariable = setup.LoadStepCoeffsVariable;
			// The setup property named UseBond drives UseBondModel.
			this._useBondModel = setup.UseBond;
			this._stopAtLimitStrain = setup.StopAtLimitStrain;
			this._useEta_fc = setup.UseEta_fc;
			// The two coefficient dictionaries are merged rather than replaced. An entry in setup
			// overwrites the matching key, and keys that setup lacks keep their earlier value.
			// After a fresh construction those are the defaults from ResetDefault, for example
			// BentStraight = 0.25 for bars. This relies on _barEndCoeffs and _stirrupEndCoeffs
			// already existing, which the constructor guarantees.
			foreach(var item in setup.BarEndCoeffs)
			{
				this._barEndCoeffs[item.Key] = item.Value;
            }
			foreach (var item in setup.StirrupEndCoeffs)
			{
				this._stirrupEndCoeffs[item.Key] = item.Value;
			}
			this._bondCoeffKg = setup.BondCoeffKg;
			this._bondCoeffRf = setup.BondCoeffRf;
			this._bondFbdCoeff = setup.BondFbdCoeff;
            this._bondStrainLimitCoeff = setup.BondStrainLimitCoeff;
			this._alphaBondStrainLimitCoeff = setup.AlphaBondStrainLimitCoeff;
			this._bondTndCoeffKg = setup.BondTndCoeffKg;
			this._bondTndCoeffRf = setup.BondTndCoeffRf;
			this._bondTndCoeffTL = setup.BondTndCoeffTL;
			this._bondTndCoeffTL2 = setup.BondTndCoeffTL2;
			this._bondTndFbdCoeff = setup.BondTndFbdCoeff;
			this._bondTndStrainLimitCoeff = setup.BondTndStrainLimitCoeff;
			this._alphaBondTndStrainLimitCoeff = setup.AlphaBondTndStrainLimitCoeff;
			this._barEndKSNCoeff = setup.BarEndKSNCoeff;
			this._barEndStrainLimitCoeff = setup.BarEndStrainLimitCoeff;
			this._reinfRationCircleDiam = setup.ReinfRationCircleDiam;
			this._reinfRationMinOverlapping = setup.ReinfRationMinOverlapping;
			// The group-averaging flag and maximum distance come from setup properties with
			// different names: UseReinfRatioGroup and ReinfRatioMaxDistance.
			this._reinfRatioUseGroupAveraging = setup.UseReinfRatioGroup;
			this._reinfRatioDiameterForGroup = setup.ReinfRatioDiameterForGroup;
			this._reinfRatioOverallWeightForOtherReinfInGroup = setup.ReinfRatioOverallWeightForOtherReinfInGroup;
			this._reinfRatioGroupMaxDistance = setup.ReinfRatioMaxDistance;
			this._topoMinVolumeFraction = setup.TopoMinVolumeFraction;
			this._topoLevelsOfVolumeFraction = setup.TopoLevelsOfVolumeFraction;
			this._topoMinElementVolumeFraction = setup.TopoMinElementVolumeFraction;
			this._topoMaxElementVolumeFraction = setup.TopoMaxElementVolumeFraction;
			this._topoNlStartVolumeFraction = setup.TopoNlStartVolumeFraction;
			this._topoNlLevelsOfVolumeFraction = setup.TopoNlLevelsOfVolumeFraction;
			this._topoNlMinVolumeFraction = setup.TopoNlMinVolumeFraction;
			this._topoNlMinElementVolumeFraction = setup.TopoNlMinElementVolumeFraction;
			this._topoNlMaxElementVolumeFraction = setup.TopoNlMaxElementVolumeFraction;
			this._topoNlNumberDirection = setup.TopoNlNumberDirection;
			this._tensionStiffeningLambda = setup.TensionStiffeningLambda;
			this._tensionStiffeningNs = setup.TensionStiffeningNs;
			this._crackSpacingLambda = setup.CrackSpacingLambda;
			this._crackEpsCm = setup.CrackEpsCm;
			this._useAveragingOnConcreteStrain = setup.UseAveragingOnConcreteStrain;
			this._useAveragingOnConcreteSoftening = setup.UseAveragingOnConcreteSoftening;
			this._absoluteCircleDiameter = setup.AbsoluteCircleDiameter;
			this._absoluteEllipseRadiusA = setup.AbsoluteEllipseRadiusA;
			this._minRelativeEllipseRatiusB = setup.MinRelativeEllipseRatiusB;
			this._minRelativeCircleDiameter = setup.MinRelativeCircleDiameter;
			this._maxRelativeCircleDiameter = setup.MaxRelativeCircleDiameter;
			this._solverCalculationMethod = setup.SolverCalculationMethod;
			this._startingArcLengthPrestressing = setup.StartingArcLengthPrestressing;
			this._maxChangeArcLengthPrestressing = setup.MaxChangeArcLengthPrestressing;
			this._startingArcLengthPermanent = setup.StartingArcLengthPermanent;
			this._maxChangeArcLengthPermanent = setup.MaxChangeArcLengthPermanent;
			this._startingArcLengthVariable = setup.StartingArcLengthVariable;
			this._maxChangeArcLengthVariable = setup.MaxChangeArcLengthVariable;
			this._maximumNumberOfIteration = setup.MaximumNumberOfIteration;
			// CrackNonAutomaticTensStiff is filled from the setup property named
			// UseNonAutomaticTensStiff.
			this._crackNonAutomaticTensStiff = setup.UseNonAutomaticTensStiff;
			this._maximumDivergedNewtonIteration = setup.MaximumDivergedNewtonIteration;
			// UseConcreteSoftening is filled from the setup property named UseSofteningControlled.
			this._useConcreteSoftening = setup.UseSofteningControlled;
		}

		/// <summary>The mesh settings that the FE model builder and the mesher read: the element size,
		/// the element counts and largest sizes by material, the band widths and the radii around points.</summary>
		public double MeshSize { get; set; }

		public bool AutoMeshSize { get; set; }

		public double MaxElementSize { get; set; }

		public double ElementsPerLength { get; set; }

		public int NumberOfElements { get; set; }

		public int NumberOfElementsConcrete { get; set; }

		public int NumberOfElementsSteel { get; set; }

		public double MaxElementSizeConcrete { get; set; }

		public double MaxElementSizeSteel { get; set; }

		public double MeshLength { get; set; }

		public double MeshHeight2 { get; set; }

		public double ConnectionLength { get; set; }

		public double MinBandWidthFactor { get; set; }

		public double MaxBandWidthFactor { get; set; }

		public double RadiusForZeroMeshSize { get; set; }

		public double RadiusForStandardMeshSize { get; set; }

		public double MinCrackWidth { get; set; }

		public int NumIntegrationPoints { get; set; }

		public double SafetyFactor { get; set; }

		/// <summary>The nonlinear solution's settings that the sub cases are dispatched with: convergence
		/// tolerances, line searches and load steps.</summary>
		public int NumberOfLoadSteps { get; set; }

		public int MaxIterByLocalStep { get; set; }

		public double ForceBasedConvergenceToleranceRatio { get; set; }

		public double DisplacementBasedConvergenceToleranceRatio { get; set; }

		public int ConstructPhaseMaxIterByLocalStep { get; set; }

		public double ConstructPhaseForceToleranceRatio { get; set; }

		public double ConstructPhaseDisplacementToleranceRatio { get; set; }

		public int LinearBucklingSetRevertValue { get; set; }

		public double LinearBucklingForceToleranceRatio { get; set; }

		public double LinearBucklingDisplacementToleranceRatio { get; set; }

		public int BisectionCount { get; set; }

		public double LinearSoeTol { get; set; }

		public bool UseDiagonalizedStiffness { get; set; }

		public bool UseIncrementalLoadSteps { get; set; }

		/// <summary>The material and bond options that the builder takes over into the analysis
		/// model's materials and bond elements.</summary>
		public bool UseDesignDiagrams { get; set; }

		public bool UnloadingCurve { get; set; }

		public bool IgnoreConfinedSteelExpansion { get; set; }

		public double ShearRetention { get; set; }

		public bool NonlinearBond { get; set; }

		public double ElasticModulus { get; set; }

		public double StiffnessFactor { get; set; }

		public bool HoldAnalysisModel { get; set; }

		public bool IPrimaryBushAsEccentricity { get; set; }
	}
}
