/*
 * Maps document unique id strings to their package bookkeeping. Entries can be looked up by id or
 * by Document, checked for presence, or removed after their lists are emptied. A Document is
 * turned into its key by ResultsAccess.GetDocumentUniqueId, so both lookup overloads find the same
 * entry.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    class ResultsPackageDocumentsInformation : Dictionary<string, ResultsPackageDocumentInformation>
    {
        public ResultsPackageDocumentInformation GetDocumentInformation(string documentUniqueId)
        {
            // Keys are scanned with ordinal string equality. An unknown id returns null instead of
            // throwing as the indexer would.
            foreach (var key in this.Keys)
                if (key == documentUniqueId)
                    return this[key];
            return null;
        }

        public ResultsPackageDocumentInformation GetDocumentInformation(Document document)
        {
            // The document is converted to the same unique id string used as the dictionary key.
            string key = ResultsAccess.GetDocumentUniqueId(document);
            foreach (var tkey in this.Keys)
                if (tkey == key)
                    return this[tkey];
            return null;
        }

        public bool RemoveDocumentInformation(string documentUniqueId)
        {
            string key = null;
            foreach (var tkey in this.Keys)
                if (tkey == documentUniqueId)
                {
                    key = tkey;
                    break;
                }
            if (key != null)
            {
                // Reading these properties creates any list not yet made, so each is non-null
                // here. Clearing empties the lists for anyone still holding a reference to them.
                if (this[key].Descriptors != null)
                    this[key].Descriptors.Clear();
                if (this[key].FilteredDescriptors != null)
                    this[key].FilteredDescriptors.Clear();                
                if (this[key].AskedProviders != null)
                    this[key].AskedProviders.Clear();
                // The entry is removed only after its lists are emptied. The method returns true
                // when an entry existed and false otherwise.
                this.Remove(key);
                return true;
            }
            return false;
        }

        public bool ContainsDocumentInformation(string documentUniqueId)
        {
            foreach (var key in this.Keys)
                if (key == documentUniqueId)
                    return true;
            return false;
        }
    }
}
