namespace SyneLin.Connections.NonConformity
{
    using System;
    using System.Runtime.InteropServices;
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// Class for analysis error BoltGrid or contact shear.
    /// </summary>
    [Guid("934902C7-415C-4B04-AFC5-87FAFC4BD535")]
    public class AnalysisErrorBoltGridOrContactShear : ConNonconformityBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisErrorBoltGridOrContactShear"/> class.
        /// </summary>
       public AnalysisErrorBoltGridOrContactShear()
        {
            // Always error severity, whichever constructor runs.
            this.Severity = NonConformitySeverity.Error;
            // An empty description keeps the parameterless form from leaving the text null.
            this.Description = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AnalysisErrorBoltGridOrContactShear"/> class.
        /// </summary>
        public AnalysisErrorBoltGridOrContactShear(string description)
        {
            this.Severity = NonConformitySeverity.Error;
            // The description is stored as passed; null is not replaced here.
            this.Description = description;
        }

        /// <summary>
        /// GetMyGuid.
        /// </summary>
        /// <returns>Guid.</returns>
        protected override Guid GetMyGuid()
        {
            // The GUID is read from the class's Guid attribute, so changing that attribute changes
            // the identity this finding reports.
            return typeof(AnalysisErrorBoltGridOrContactShear).GUID;
        }
    }
}
