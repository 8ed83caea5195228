using System.Collections.Generic;
using System.IO;
using ConModeler;
using ConModeler.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Message;

namespace PrideZa.Modules
{
    /// <summary>
    /// Class iniatialized for single connection instance SL (all connections)
    /// </summary>
    public class ProjItemConnectionData
    {

        private ConnData connData;
        public ConnData ConnectionData
        {
            get { return connData; }
            set { connData = value; }
        }

        private string iD;
		public string ConnectionId
		{
			get { return iD; }
			set { iD = value; }
		}


		/// <summary>
		/// Path is Root, a subfolder and ConnectionId plus a suffix; Root and ConnectionId must be
		/// set first.
		/// </summary>
		public string ImageFilePath
		{
			get
			{
				return Path.Combine(Root, EncryptedStrings.Get(15980), string.Concat(ConnectionId, EncryptedStrings.Get(16001)));
			}

		}

		private List<CheckResSummary> _results;

		/// <summary>
		/// Could be null if the calculation was not run
		/// </summary>
		public List<CheckResSummary> ResultsData
		{
			get { return _results; }
			set { _results = value; }
		}

		private List<OpenMessage> _messages;
		/// <summary>
		/// Could be null if the calculation was not run
		/// </summary>
		public List<OpenMessage> MessageData
		{
			get { return _messages; }
			set { _messages = value; }
		}

		public string ResultsFileDir
		{
			get { return Path.Combine(Root, EncryptedStrings.Get(16010)); }
		}

		/// <summary>
		/// Same folder as ResultsFileDir, named from ConnectionId; InitItem sets Root and
		/// ConnectionId before reading this.
		/// </summary>
		public string ResultsFilePath
		{
			get
			{
				return Path.Combine(Root, EncryptedStrings.Get(16010), string.Concat(ConnectionId, EncryptedStrings.Get(16025)));
			}
		}

		string flRoot;

		/// <summary>
		/// Working directory of the connection; every path property is built from it.
		/// </summary>
		public string Root
		{
			get { return flRoot; }
			set { flRoot = value; }
		}



	}
}
