/*
 * Holds one connection's data, check results and messages, and derives its files from Root and
 * ConnectionId; for ConnectionId "12" the thumbnail is Root/Thumbnails/12.png and the results file
 * is 12.xml inside ResultsFileDir.
 */
using System.Collections.Generic;
using System.IO;
using ConModeler.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;

namespace PrideZa.Modules
{
    public class ProjItemConnectionData
    {
        public ConnData ConnectionData { get; set; }

        public string ConnectionId { get; set; }

        public string ImageFilePath => Path.Combine(Root, "Thumbnails", ConnectionId + ".png");

        public List<CheckResSummary> ResultsData { get; set; }

        public List<OpenMessage> MessageData { get; set; }

        public string ResultsFileDir => Path.Combine(Root, "Summary");

        public string ResultsFilePath => Path.Combine(Root, "Summary", ConnectionId + ".xml");

        public string Root { get; set; }
    }
}
