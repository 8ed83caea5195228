using System;
using System.Runtime.Serialization;

namespace SyneLin.Common
{
    /// <summary>
    /// Points at one report document that a service made: its id, the file it was written to,
    /// the address a browser opens it at, and whether it is deleted with its session.
    /// </summary>
    [DataContract, Serializable]
    public class DocumentIdentifierData
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Path { get; set; }

        [DataMember]
        public string Url { get; set; }

        /// <summary>The same as <see cref="Path"/>: the file the document was written to.</summary>
        public string FileName
        {
            get { return Path; }
            set { Path = value; }
        }

        [DataMember]
        public bool IsTemporary { get; set; }
    }
}
