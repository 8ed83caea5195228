using CI.SceneDrw2D;
using GALVENO.UI.Services.Concrete.Results;
using System;

namespace PrideZa.Structure.Results
{
    /// <summary>
    /// Owns an open results file; Dispose should be called when finished with it.
    /// </summary>
    public interface IRcsCheckResults : IDisposable
    {
        /// <summary>
        /// Open the file with check results
        /// </summary>
        /// <param name="workingPath"></param>
        void Open(string workingPath);

        /// <summary>
        /// Close the file with check results
        /// </summary>
        void Close();

        /// <summary>
        /// Remove the check results file
        /// </summary>
        void Remove();

        /// <summary>
        /// Provide a Scene2D object that represents the check results on a section.
        /// </summary>
        /// <param name="sectionId">ID of the designed section</param>
        /// <param name="calculationType">calculation type option</param>
        /// <returns>new instance of Scene2D</returns>
        Scene2D GetResultCheckSectionScene(int sectionId, CheckResultInx calculationType);

        /// <summary>
        /// Provide a string with report code settings used during check results.
        /// </summary>
        string GetReportCodeSettings();

        /// <summary>
        /// Passes the reinforced section data of a single checked section to the check results.
        /// </summary>
        void UpdateRenforcedSectionData(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection singleCheckSection);
    }
}
