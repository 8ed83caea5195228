namespace App.Actions
{
    using System;
    using GALVENO.Services.NonConformity;

    /// <summary>
    /// The non-conformity of a calculation that handed back no solver status, so whether it finished can't be told (020's CalculateActionCreator reports it); it stops the run's
    /// checks, as an error does.
    /// </summary>
    internal class SucccessCalculationNonConformity : INonConformityIssue
    {
        public string Description
        {
            get { return "The calculation gave back no solver status."; }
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
