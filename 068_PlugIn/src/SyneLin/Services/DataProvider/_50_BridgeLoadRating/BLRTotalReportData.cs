/*
 * Carries the report options in plain, unserialized form, together with what producing output
 * needs: an output directory, report styles, a member-name flag and a list of selected result
 * types. Unlike BLRReportSetup, OnlyCalculatedTypes here is a bool rather than a
 * TypeConcreteResults value, so moving settings between the two needs a conversion.
 */
using System.Collections.Generic;
using CI.SceneDrw2D;
using CI.StructuralElements;
using CI.StructModelPresentation;
using CI.StructModelPresentation.Renderers;
using SyneLin.Services.DataProvider.Results.Report; 
using SyneLin.Common.PlugIn;
using SyneLin.Common;

namespace SyneLin.Services.DataProvider._50_BridgeLoadRating
{
    public class BLRTotalReportData: ReportDataCommon
    {
        #region Constructors and Initialization
        /// <summary>
        /// Only four flags and the list are set here. Members, OutputDir, ReportStyles and
        /// SectionCheck stay null, and LoadCases and LoadCombinations stay false until a caller
        /// sets them.
        /// </summary>
        public BLRTotalReportData()
        {
            AddMemberName = false; 
            OnlyCalculatedTypes = false;
            AddInternalForcesInCombi = false;
            SelectedTypes = null; 
        }
        #endregion

        #region Public Properties
        public bool AddMemberName { get; set; }

        public IList<ModelItemIdentifier> Members { get; set; }

        public string OutputDir { get; set; } 

        public ReportStyles ReportStyles { get; set; }

        public TypeReport ReportType { get; set; }

        public CheckReportSettings SectionCheck { get; set; }

        public bool ConcreteSetup { get; set; }

        public bool LoadCases { get; set; }

        public bool LoadCombinations { get; set; }

        public bool OnlyCalculatedTypes { get; set; }

        public bool AddInternalForcesInCombi { get; set; }

        public IList<ResultBLRType> SelectedTypes { get; set; } 



        #endregion
    }

}
