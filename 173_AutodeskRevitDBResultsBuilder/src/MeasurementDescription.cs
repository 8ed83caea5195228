/*
 * Holds the fixed properties of one measurement (name, unit types, result type and dependency
 * type) plus a schema GUID string and a results flag. The longer internal constructor first chains
 * into the shorter one, which sets the GUID to empty. It then overwrites the GUID and the flag
 * with the caller's values. GetSchemaGuid creates a GUID the first time it is asked while the
 * stored string is null or empty, and returns that same value afterwards. Of the public
 * properties, only DisplayUnitType and HasResults have setters, and those are internal.
 */
using System;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Represents the measurement type. 
    ///</summary>
    /// 
    public class MeasurementDescription
    {
        private string name;
        private DisplayUnitType displayUnitType;
        private UnitType unitType;
       
        private MeasurementResultType resultType;
        internal string schemaGuid;
        private MeasurementDependencyType dependencyType;
        /// <summary>
        /// The five-argument constructor does not set this, so it stays false unless assigned
        /// later.
        /// </summary>
        internal bool hasResults;

        internal MeasurementDescription(
            string name,
            DisplayUnitType displayUnitType,
            UnitType unitType,
            MeasurementResultType resultType,
            MeasurementDependencyType dependencyType,
            string guid,
            bool hasResults
        ) : this(name, displayUnitType, unitType, resultType, dependencyType)
        {
            // This runs after the chained constructor has set schemaGuid to empty, so passing null
            // or empty here leaves GetSchemaGuid to generate a GUID.
            schemaGuid = guid;
            this.hasResults = hasResults;
        }

        internal MeasurementDescription(
            string name,
            DisplayUnitType displayUnitType,
            UnitType unitType,
            MeasurementResultType resultType,
            MeasurementDependencyType dependencyType
            )
        {
            this.name = name;
            this.displayUnitType = displayUnitType;
            this.unitType = unitType;
            this.resultType = resultType;
            // Empty rather than null marks "no GUID yet" for GetSchemaGuid.
            schemaGuid = "";
            this.dependencyType = dependencyType;
        }

        /// <summary>
        /// The name of measurement.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }
        }


        /// <summary>
        /// The display unit type of the measurement.
        /// </summary>
        public DisplayUnitType DisplayUnitType
        {
            get
            {
                return displayUnitType;
            }
            internal set
            {
                displayUnitType = value;
            }
        }

        /// <summary>
        /// The unit type of the measurement.
        /// </summary>
        public UnitType UnitType
        {
            get
            {
                return unitType;
            }
        }

        /// <summary>
        /// The type of the result data.
        /// </summary>
        public MeasurementResultType ResultType
        {
            get
            {
                return resultType;
            }
        }

        internal string GetSchemaGuid()
        {
            if (String.IsNullOrEmpty(schemaGuid))
            {
                // The new GUID is stored so that later calls return the same value instead of a
                // fresh random one.
                schemaGuid = Guid.NewGuid().ToString();
            }
            return schemaGuid;
        }
        /// <summary>
        /// The type of dependency data.
        /// </summary>
        public MeasurementDependencyType DependencyType
        {
            get
            {
                return dependencyType;
            }
        }

        /// <summary>
        /// Whether this description has results
        /// </summary>
        public bool HasResults
        {
            get
            {
                return hasResults;
            }
            internal set
            {
                hasResults = value;
            }
        }

     
    }
}
