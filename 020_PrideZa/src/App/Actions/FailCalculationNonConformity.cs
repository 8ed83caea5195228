namespace App.Actions
{
    using System;
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// The non-conformity of a calculation that the solver ended unsuccessfully (020's CalculateActionCreator reports it); it stops the run's
    /// checks, as an error does.
    /// </summary>
    internal class FailCalculationNonConformity : INonConformityIssue
    {
        public string Description
        {
            get { return "The calculation failed."; }
        }

        public NonConformitySeverity Severity
        {
            get { return NonConformitySeverity.Error; }

            set { throw new NotSupportedException(); }
        }

        public INonConformity GetNonConformity()
        {
            // There is no source nonconformity behind this issue.
            throw new NotSupportedException();
        }
    }
}
