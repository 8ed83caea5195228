/*
 * Groups the inputs of a loading update as settable properties without logic: data records,
 * connection data, load cases and two internal-force patterns.
 */
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using System.Collections.Generic;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
    public class UpdateLoadingCmdParam
    {
        public List<WsDataRecord> DataRecords { get; set; }
        public ConnectionDataContract Data { get; set; }
        public List<CalcCaseData> LoadCases { get; set; }
        public List<InternalForcesData> LoadingPattern { get; set; }
        public List<InternalForcesData> LoadingPercentagePattern { get; set; }
    }
}
