using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.DB.ResultsBuilder
{
	#region classes
    /// <summary>
    /// Identifies a project across saves. Guid is either read from the document's storage or newly
    /// created. ClosingId is filled only when the document starts closing, so a closed document can
    /// still be found by that id.
    /// </summary>
    class RevitDocumentId
    {
        public Document Document { get; set; }
		
        public int ClosingId { get; set; }

        public Guid Guid { get; set; }

        /// <summary>
        /// True when Guid was read from storage. SaveDocumentId then skips writing, so a stored id
        /// is never overwritten.
        /// </summary>
        public bool IsLoaded { get; set; }
        
        /// <summary>
        /// Saving the id needs both this per-document flag and the global enableSave flag.
        /// </summary>
        public bool CanSaveId { get; set; }
    }

    class RevitDocumentIdCollection : List<RevitDocumentId>
    {
        public RevitDocumentId GetDocumentId(Document document)
        {
            // Each lookup is a linear scan that returns the first match. Entries with a null
            // Document are never matched by a Document lookup.
            foreach (var docId in this)
                if (docId.Document != null && docId.Document.Equals(document))
                    return docId;
            
            return null;
        }

        public RevitDocumentId GetDocumentId(int closingId)
        {
            foreach (var docId in this)
                if (docId.ClosingId == closingId)
                    return docId;

            return null;
        }

        public bool RemoveDocumentId(Document document)
        {
            RevitDocumentId docId = null;
            foreach (var docId_ in this)
                if (docId_.Document != null && docId_.Document.Equals(document))
                {
                    docId = docId_;
                    break;
                }

            if (docId != null)
            {
                Remove(docId);
                return true;
            }
            else return false;
        }

        public bool RemoveDocumentId(int closingId)
        {
            RevitDocumentId docId = null;
            foreach (var docId_ in this)
                if (docId_.ClosingId == closingId)
                {
                    docId = docId_;
                    break;
                }

            if (docId != null)
            {
                Remove(docId);
                return true;
            }
            else return false;
        }

        public bool RemoveDocumentId(string uniqueId)
        {
            RevitDocumentId docId = null;
            foreach (var docId_ in this)
                if (docId_.Guid.ToString() == uniqueId)
                {
                    docId = docId_;
                    break;
                }

            if (docId != null)
            {
                Remove(docId);
                return true;
            }
            else return false;
        }

        public bool ContainsDocumentId(Document document)
        {
            foreach (var docId in this)
                if (docId.Document != null && docId.Document.Equals(document))
                    return true;

            return false;
        }

        public bool ContainsDocumentId(int closingId)
        {
            foreach (var docId in this)
                if (docId.ClosingId == closingId)
                    return true;

            return false;
        }

        public Document GetDocument(string uniqueId)
        {
            foreach (var docId in this)
            {
                if (docId.Guid.ToString() == uniqueId)
                    return docId.Document;
            }

            return null;
        }
    }

    class RevitDocumentsManagerSaveAsArgs : EventArgs
    {
        public Guid Guid { get; set; }
    }
    #endregion

    static class RevitDocumentsManager
    {
		
        static RevitDocumentIdCollection documents = new RevitDocumentIdCollection();
        static object lockerSaveAs = new Object();
        /// <summary>
        /// Starts as false, so no document id is written to storage until EnableSave(true) is
        /// called.
        /// </summary>
        static bool enableSave = false;

        public static event EventHandler<RevitDocumentsManagerSaveAsArgs> DocumentSavingAs;

		/// <summary>
		/// Registers Document object at manager.
		/// This method performs self registration on Document event handling: document closing, saving and saving as.
		/// </summary>
		/// <param name="document">Document object to register.</param>
		/// <returns>RevitDocumentId object of registered document.</returns>
		public static RevitDocumentId RegisterDocument(Document document)
		{
			// Registering the same document twice returns the existing entry, so there is only one
			// entry per document.
			if (documents.ContainsDocumentId(document))
                return documents.GetDocumentId(document);

			RevitDocumentId docId = new RevitDocumentId();
			docId.Document = document;
			docId.Guid = Guid.NewGuid();
			// Loading may replace the new Guid with the one already stored in the document.
			LoadDocumentId(docId);

			// Removing the handlers before adding them keeps each one attached only once, even if
			// the document was registered earlier and then dropped from the list.
			document.DocumentClosing -= document_DocumentClosing;
			document.DocumentSaving -= document_DocumentSaving;
			document.DocumentSavingAs -= document_DocumentSavingAs;
			document.DocumentClosing += document_DocumentClosing;
			document.DocumentSaving += document_DocumentSaving;
			document.DocumentSavingAs += document_DocumentSavingAs;

			documents.Add(docId);
			
			return docId;
		}
		
        private static void document_DocumentSavingAs(object sender, DocumentSavingAsEventArgs e)
        {
			// On Save As, subscribers get the old Guid first. The document is then removed and
			// registered again, which gives it a fresh Guid unless storage already holds one. Only
			// after that is the new entry's Guid saved.
			lock(lockerSaveAs)
			{
				RevitDocumentId docId = documents.GetDocumentId(e.Document);
				if (docId != null)
				{
					if (DocumentSavingAs != null)
						DocumentSavingAs(null, new RevitDocumentsManagerSaveAsArgs() { Guid = docId.Guid } );

					UnRegisterDocument(docId.Guid.ToString());
					RevitDocumentId newDocId = RegisterDocument(docId.Document);
					// This saves the entry RegisterDocument just created, keeping the old entry's
					// save permission. If the new entry has IsLoaded or lacks CanSaveId, nothing is written.
					newDocId.CanSaveId = docId.CanSaveId;
					SaveDocumentId(newDocId);
				}
			}
        }

        private static void document_DocumentSaving(object sender, DocumentSavingEventArgs e)
        {
            RevitDocumentId docId = documents.GetDocumentId(e.Document);
            if (docId != null)
                SaveDocumentId(docId);
        }

        private static void document_DocumentClosing(object sender, DocumentClosingEventArgs e)
        {
            RevitDocumentId docId = documents.GetDocumentId(e.Document);
            if (docId != null)
                docId.ClosingId = e.DocumentId;
        }

		/// <summary>
		/// Unregisters Document object from manager.
		/// This method performs self cancellation of Document events handling: document closing, saving and saving as.
		/// </summary>
		/// <param name="document">This Document object will be unregistered.</param>
		public static void UnRegisterDocument(Document document)
		{
			documents.RemoveDocumentId(document);
			
			// Caution: Just need to unregister events handling !!!!!!!
			document.DocumentClosing -= document_DocumentClosing;
			document.DocumentSaving -= document_DocumentSaving;
			document.DocumentSavingAs -= document_DocumentSavingAs;
		}

		/// <summary>
		/// Unregisters Document object from manager by its ClosingId.
		/// </summary>
		/// <param name="closingId">ClosingId of deleted Document.</param>
		public static void UnRegisterDocument(int closingId)
		{
			documents.RemoveDocumentId(closingId);
		}

		/// <summary>
		/// Unregisters Document object from manager by its own unique id 
		/// </summary>
		/// <param name="uniqueId">A string that uniquely identifies every Document object.</param>
		public static void UnRegisterDocument(string uniqueId)
		{
			documents.RemoveDocumentId(uniqueId);
		}

		/// <summary>
		/// Gets unique identification of Document object.
		/// </summary>
		/// <returns>Returns <see cref="Guid"/> of <see cref="Document"/>.</returns>
		public static Guid GetDocumentGuid(Document document)
		{
			RevitDocumentId docId = documents.GetDocumentId(document);
			
			if (docId != null)
				return docId.Guid;
			else 
			{
				// Asking for the Guid of an unknown document registers it as a side effect and
				// attaches its event handlers.
				docId = RegisterDocument(document);
				return docId.Guid;
			}
		}

		/// <summary>
		/// Gets unique identification of Document object as a string
		/// </summary>
		/// <returns><see cref="string"/> - value that represent the unique identity of Document</returns>
		public static string GetDocumentGuidAsString(Document document)
		{
			RevitDocumentId docId = documents.GetDocumentId(document);
			
			if (docId != null)
				return docId.Guid.ToString();
			else
			{
				docId = RegisterDocument(document);
				return docId.Guid.ToString();
			}
		}

		/// <summary>
		/// Determines whether the Document object is contained in the documents.
		/// </summary>
		/// <returns>Returns <see cref="bool"/> value that indicates if Document object is contained in the documents.</returns>
		public static bool ContainsDocument(Document document)
		{
			RevitDocumentId docId = documents.GetDocumentId(document);
			
			if (docId != null)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Gets unique identification of Document object by its ClosingId.
		/// </summary>
		/// <param name="closingId">ClosingId of deleted Document. Returns Guid.Empty if document is not found.</param>
		public static Guid GetDocumentGuid(int closingId)
		{
			RevitDocumentId docId = documents.GetDocumentId(closingId);
			
			if (docId != null)
				return docId.Guid;
			else 
				return Guid.Empty;
		}

		/// <summary>
		/// Gets unique identification of Document object as a string by its ClosingId.
		/// </summary>
		/// <param name="closingId">ClosingId of deleted Document. Returns null if document is not found.</param>
		public static string GetDocumentGuidAsString(int closingId)
		{
			RevitDocumentId docId = documents.GetDocumentId(closingId);
			
			if (docId != null)
				return docId.Guid.ToString();
			else 
				return null;
		}

        /// <summary>
        /// Gets Document object by distinctive string
        /// </summary>
		public static Document GetDocument(string uniqueId)
		{
			return documents.GetDocument(uniqueId);
		}

		/// <summary>
		/// Sets special flag, that enables saving Document object in storage
		/// </summary>
		public static void EnableSave(Document document, bool enable)
		{
			RevitDocumentId docId = documents.GetDocumentId(document);
			
			if (docId != null)
				docId.CanSaveId = enable;
		}

		/// <summary>
		/// Enables special flag, that enables saving each Document object in storage
		/// </summary>
		public static void EnableSave(bool enable)
		{
			enableSave = enable;
		}

		#region
		const string DocumentIdGuid = "{62C7A40C-09F4-4DB7-AF74-C0DF34C27B8E}";
		const string DocumentGuid	= "DocumentGuid";
		#endregion

        private static Schema BuildSchema()
		{
			Guid schemaId = new Guid(DocumentIdGuid);

			Schema schema = Schema.Lookup(schemaId);
			if (schema == null)
			{
				SchemaBuilder schemaBuilder = new SchemaBuilder(schemaId);
				ResultsAccess.CommonSchemaBuilderInitialization(schemaBuilder, ResultsAccess.StorageVersionType.NoVersion);
				schemaBuilder.SetSchemaName("ResultsAccessRevitDocumentId");
				schemaBuilder.AddSimpleField(DocumentGuid, typeof(string));
				
				schema = schemaBuilder.Finish();
			}
			
			return schema;
		}

        /// <summary>
        /// Returns the first element that carries an entity of this schema. When create is true and
        /// none exists, it creates a new DataStorage, which needs an open transaction.
        /// </summary>
        private static Element GetStorageElement(Document document, Guid guid, bool create = false)
		{
			FilteredElementCollector collector = new FilteredElementCollector(document);
			ExtensibleStorageFilter extensibleStorageFilter = new ExtensibleStorageFilter(guid);
			Element foundElement = null;
			IList<Element> elements = collector.WherePasses(extensibleStorageFilter).ToElements();
			
			if(elements.Count > 0)
				foundElement = elements[0];
			else if(create)
                foundElement = DataStorage.Create(document);

			return foundElement;
		}

        private static void SaveDocumentId(RevitDocumentId id)
		{
			// Nothing is written for an id that was loaded from storage, or when either the
			// per-document or the global save flag is off.
			if (id.IsLoaded || (!id.CanSaveId) || (!enableSave))
				return;

			Schema schema = BuildSchema();
			Entity entity = new Entity(schema);

			entity.Set<string>(DocumentGuid, id.Guid.ToString());

			// The storage element is created and its entity set inside one transaction of the
			// document being saved.
			Transaction transaction = new Transaction(id.Document);
			transaction.SetName("ResultsAccessRevitDocumentId");
			transaction.Start();

            Element storageElement = GetStorageElement(id.Document, schema.GUID, true);
			storageElement.SetEntity(entity);

			transaction.Commit();
		}

        private static void LoadDocumentId(RevitDocumentId id)
		{
			Schema schema = BuildSchema();
            Element storageElement = GetStorageElement(id.Document, schema.GUID);
            if (storageElement == null)
                return;

			Entity entity = storageElement.GetEntity(schema);
			if (entity != null && entity.IsValid())
			{
				// A stored string that is not a valid Guid makes this constructor throw.
				id.Guid = new Guid(entity.Get<string>(DocumentGuid));
				id.IsLoaded = true;
			}
		}
	}
}
