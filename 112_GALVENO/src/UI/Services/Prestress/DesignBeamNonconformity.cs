/*
 * Holds one design beam nonconformity as an immutable record. Its type, severity and description
 * are set once by the constructor and read back through get-only properties.
 */
using GALVENO.Services.NonConformity;
using System;

namespace GALVENO.UI.Services.Prestress
{
    [Obsolete]
    public class DesignBeamNonconformity
    {
        private TypeDesignBeamNonconformity typ;
        private NonConformitySeverity severity;
        private String description;

        /// <summary>
        /// The arguments are stored without any check, so a null description is kept as given.
        /// </summary>
        public DesignBeamNonconformity(TypeDesignBeamNonconformity typ, NonConformitySeverity severity, String description)
        {
            this.typ = typ;
            this.severity = severity;
            this.description = description;
        }

        /// <summary>
        /// Type of nonconformity
        /// </summary>
        public TypeDesignBeamNonconformity Typ
        {
            get { return typ; }
        }

        /// <summary>
        /// Severity of nonconformity
        /// </summary>
        public NonConformitySeverity Severity
        {
            get { return severity; }
        }
        
        /// <summary>
        /// Description of nonconformity
        /// </summary>
        public String Description
        {
            get { return description; }
        }
    }
}
