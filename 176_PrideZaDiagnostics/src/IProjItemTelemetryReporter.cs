namespace PrideZa.Diagnostics
{
    using System;

    /// <summary>
    /// Records what is done with a project's items (connections, members, models): each record is
    /// kept in the project's telemetry storage and written to the log.
    /// </summary>
    public interface IProjItemTelemetryReporter : IDisposable
    {
        /// <summary>
        /// The item came into the project from another application.
        /// </summary>
        void Import(string itemId, ProjectType projectType, string designCode, string applicationName);

        /// <summary>
        /// The item was made by a wizard from the given template.
        /// </summary>
        void Wizard(string itemId, ProjectType projectType, string designCode, string template);

        void Edit(string itemId);

        /// <summary>
        /// A report of the item was made.
        /// </summary>
        void Report(string itemId);

        /// <summary>
        /// The program was started on a project of the given kind.
        /// </summary>
        void NewProgramStartEvent(string sessionId, ProjectType projectType, string projectKind);

        /// <summary>
        /// A calculation of a model ended as the status tells.
        /// </summary>
        void SendCalculationEvent(CalculationTelemetryEvent calculation, GALVENO.ServiceTypes.CalculationControl.CalculationStatus status);
    }
}
