/*
 * Holds one nonconformity found for a design member: its type, severity and description. Values
 * are stored as given in the constructor and exposed only through getters, so an instance does not
 * change after it is built.
 */
using GALVENO.Services.Prestress;
using GALVENO.Services.NonConformity;

namespace GALVENO.UI.Services.Prestress
{
    public class DesignMemberNonconformity
    {
        private TypeDesignMemberNonconformity typ;
        private NonConformitySeverity severity;
        private string description;

        public DesignMemberNonconformity(TypeDesignMemberNonconformity typ, NonConformitySeverity severity, string description)
        {
            this.typ = typ;
            this.severity = severity;
            this.description = description;
        }

        #region Properties

        public TypeDesignMemberNonconformity Typ
        {
            get { return typ; }
        }

        public NonConformitySeverity Severity
        {
            get { return severity; }
        }

        public string Description
        {
            get { return description; }
        }

        #endregion Properties
    }
}
