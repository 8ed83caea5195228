using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// List of material values
    /// </summary>
    /// <remarks>these values need to be serialized so the sorting and selecting needs to be expicit for each concrete class. 
    /// Interfaces and derived classes don't work with serialization</remarks>
    public static class MaterialValues
    {
        /// <summary>
        /// Keys are the property names via nameof, so renaming a property on IMatConcreteCheck
        /// changes the identifier callers look up.
        /// </summary>
        private static readonly IDictionary<string, Func<IMatConcreteCheck, double>> concreteValues = new Dictionary<string, Func<IMatConcreteCheck, double>>()
        {
            { nameof(IMatConcreteCheck.FcxkkFactor), it => it.FcxkkFactor},
            { nameof(IMatConcreteCheck.Fctm), it => it.Fctm},
            { nameof(IMatConcreteCheck.Fctk_0005), it => it.Fctk_0005},
        };

        /// <summary>
        /// Keys come from nameof as well, so a property rename also renames the identifier returned
        /// by ReinforcementIdentifiers.
        /// </summary>
        private static readonly IDictionary<string, Func<IMatReinforcementCheck, double>> reinforcementValues = new Dictionary<string, Func<IMatReinforcementCheck, double>>()
        {
            { nameof(IMatReinforcementCheck.FuReinf), it => it.FuReinf},
            { nameof(IMatReinforcementCheck.EpsilonUk), it => it.EpsilonUk}
        };

        // must be static otherwise the map is created every time
        private static readonly IDictionary<string, Func<IMaterialDiagramReinfSteel, object, double>> reinforcementDiagramValues = new Dictionary<string, Func<IMaterialDiagramReinfSteel, object, double>>()
        {

            { "Stress", (diagram, strain) => DiagramStress(diagram, strain) },
            { "Strain", (diagram, stress) => DiagramStrain(diagram, (double)stress) },
            { "MaxStrain", (diagram, stress) => DiagramMaxStrain(diagram, (double)stress) },
            { "MaxStress", (diagram, stress) => DiagramMaxStress(diagram, (double)stress) }
        };

        /// <summary>
        /// List of concrete identifiers
        /// </summary>
        /// <returns>list of identifiers</returns>
        public static IEnumerable<string> ConcreteIdentifiers()
        {
            // must not contain class propeties (Type)
            return concreteValues.Select(it => it.Key);
        }

        /// <summary>
        /// List of reinforcement identifiers
        /// </summary>
        /// <returns>list of identifiers</returns>
        public static IEnumerable<string> ReinforcementIdentifiers()
        {
            // must not contain class propeties (Type)
            return reinforcementValues.Select(it => it.Key);
        }

        /// <summary>
        /// List of concrete identifiers and values
        /// </summary>
        /// <returns>list of identifiers and values</returns>
        public static IDictionary<string, Func<IMatConcreteCheck, double>> ConcreteValues()
        {
            // Returns the shared static dictionary itself, so any entry a caller adds or removes
            // is seen by every later caller.
            return concreteValues;
        }

        /// <summary>
        /// List of reiforcement identifiers and values
        /// </summary>
        /// <returns>list of identifiers and values</returns>
        public static IDictionary<string, Func<IMatReinforcementCheck, double>> ReinforcementValues()
        {
            return reinforcementValues;
        }

        public static IDictionary<string, Func<IMaterialDiagramReinfSteel, object, double>> ReinforcementDiagramValue(object arg)
        {
            return reinforcementDiagramValues;
        }

        /// <summary>
        /// The unbox cast to double throws InvalidCastException if strain holds a boxed int or any
        /// type other than double.
        /// </summary>
        public static double DiagramStress(IMaterialDiagramReinfSteel diagram, object strain)
        {
            return diagram.GetStress((double)strain);
        }

        /// <summary>
        /// Same unbox rule as DiagramStress: only a boxed double is accepted.
        /// </summary>
        public static double DiagramStrain(IMaterialDiagramReinfSteel diagram, object stress)
        {
            return diagram.GetStrain((double)stress);
        }

        public static double DiagramMaxStrain(IMaterialDiagramReinfSteel diagram, object stress)
        {
            // The result depends only on the linear diagram, so the stress argument has no effect
            // on it.
            var point = diagram.GetLinearDiagram().Points();
            return point.X;
        }

        public static double DiagramMaxStress(IMaterialDiagramReinfSteel diagram, object stress)
        {
            var point = diagram.GetLinearDiagram().Points();
            return point.Y;
        }


    }
}
