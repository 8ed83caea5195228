/*
 * Holds the defaults that every design-code factory shares. Subclasses supply a currency and four
 * unit costs through abstract properties. GetDefaultCost looks one of these up by cost item type,
 * and CreateDefaultCostSettings packs all of them into a cost settings object. The code, solver
 * and concrete defaults are constants written here that never read the subclass. Each Create
 * method builds a new object per call, so a caller may change what it receives without affecting
 * later defaults.
 */
using System.Collections.Generic;

using SyneLin.OpenModel;
using PrideZa.SettingsStore.SettingsFactory;

using CI.ApplicationSettings;
using CI.ApplicationSettings.Code;
using CI.ApplicationSettings.Cost;
using CI.ApplicationSettings.Solver;
using CI.ApplicationSettings.Concrete;

namespace PrideZa.SettingsStore.SharedSettingsFactory.CodeFactories
{
    /// <summary>
    /// The Create methods are not virtual and none of the shown subclasses define their own, so
    /// code, solver and concrete defaults come out the same for every design code.
    /// </summary>
    public abstract class SettingsFactoryBase
    {
        #region Cost Constants
        /// <summary>
        /// Currency .
        /// </summary>
        public abstract string DefaultCurrency { get; }

        /// <summary>
        /// Default Steel Part Cost.
        /// </summary>
        public abstract double DefaultSteelPartCost { get; }

        /// <summary>
        /// Default Fillet Welds Cost.
        /// </summary>
        public abstract double DefaultFilletWeldsCost { get; }

        /// <summary>
        /// Default Butt Welds Cost.
        /// </summary>
        public abstract double DefaultButtWeldsCost { get; }

        /// <summary>
        /// Default Bolt Grades Cost.
        /// </summary>
        public abstract double DefaultBoltGradesCost { get; }

        /// <inheritdoc />
        public double GetDefaultCost(CostItemType costItemType)
        {
            // Plate maps to the steel part cost. For example, on the SNIP factory Bolt gives 400
            // and FilletWeld gives 3200.
            switch (costItemType)
            {
                case CostItemType.Plate:
                    return DefaultSteelPartCost;
                case CostItemType.Bolt:
                    return DefaultBoltGradesCost;
                case CostItemType.FilletWeld:
                    return DefaultFilletWeldsCost;
                case CostItemType.ButtWeld:
                    return DefaultButtWeldsCost;
                default:
                    // Cost item types outside these four get 0, so they are treated as costing
                    // nothing rather than raising an error.
                    return 0;
            }
        }
        #endregion


        /// <inheritdoc />
        public ISettings CreateDefaultCodeSettings()
        {
            // These values are the same for every design code and unit system, because nothing
            // here reads the subclass.
            return new CodeSettings()
            {
                StopsAtLimitStrain = false,
                IsGeomNonlinearity = true,
                Detailing = false,
                ConeBreakoutCheckType = ConeBreakoutCheckType.CheckNone,
                LocalDeformationCheck = false,
                FrictionCoeffSlipRes = 0.30,
                BaseMetalCapacity = false
            };
        }

        /// <inheritdoc />
        public ISettings CreateDefaultCostSettings()
        {
            // Each cost list starts with a single item titled "DefaultValueHeader" that holds the
            // subclass's figure. Bolt grades are a list of sets whose HeaderItem uses that same
            // title. For the ECEN factory this gives currency "€", steel 2, fillet 40, butt 50 and
            // bolt 5, and the drill-cost percentage and butt weld thickness limit are the same for
            // every code.
            return new CostSettings()
            {
                Currency = DefaultCurrency,
                CalculateCost = true,
                SteelPartsCost = new List<CostItem>(new[] {
                    new CostItem() { Title = "DefaultValueHeader", Value = DefaultSteelPartCost}
                }),
                FilletWeldsCost = new List<CostItem>(new[] {
                    new CostItem() { Title = "DefaultValueHeader", Value = DefaultFilletWeldsCost}
                }),
                ButtWeldsCost = new List<CostItem>(new[] {
                    new CostItem() { Title = "DefaultValueHeader", Value = DefaultButtWeldsCost }
                }),
                BoltGradesCost = new List<CostSet>(new[] {
                    new CostSet() {CostItems = new List<CostItem>(new[] { new CostItem() { Title = "DefaultValueHeader", Value = DefaultBoltGradesCost } }), HeaderItem = "DefaultValueHeader" }
                }),
                AssumeDoubleBevelWeldsForThickPlates = true,
                HoleDrillCostEstimationPercentage = 0.30,
                ButtWeldPlateThicknessLowerLimit = 0.04
            };
        }

        /// <inheritdoc />
        public ISettings CreateDefaultSolverSettings()
        {
            // Mesh and load-step defaults do not depend on the design code, so every factory
            // returns these same numbers.
            return new SolverSettings
            {
                CrtSectMeshMaxElemSize = 0.1,
                CrtSectMeshMinElemNum = 10,
                SteelSectMeshMaxElemSize = 0.1,
                SteelSectMeshMinElemNum = 3,
                LongDirMaxSectDist = 0.25,
                LongDirMinSectNum = 20,
                LoadIncremNum = 1
            };
        }

        /// <inheritdoc />
        public ISettings CreateDefaultConcreteSettings()
        {
            // Concrete factors are constants here, so any code-specific values have to be applied
            // to the returned object after creation.
            return new ConcreteSettings()
            {
                GammaCPersistentTransient = 1.50,
                GammaCAccidental = 1.20,
                GammaSPersistentTransient = 1.15,
                GammaSAccidental = 1.00,
                AlphaCc = 1.00,
                AlphaCt = 1.00,
                K1 = 0.60,
                K2 = 0.45,
                K3 = 0.80
        };
    }
}
}
