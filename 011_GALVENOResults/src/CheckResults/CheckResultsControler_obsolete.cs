/*
 * Keeps check results for one CheckType in memory at a time and pages the others out to binary
 * files. AddResult and GetResult first compare the requested CheckType with lastCheckType. On a
 * change, the in-memory storage is written to its file if it was modified. The requested type's
 * storage is then read back from its file, or started empty if it has none. The content map
 * records each known type's file name and whether that file exists yet. SaveAll writes the
 * in-memory storage; until it or a switch runs, the latest additions exist only in memory.
 */
using System;
using System.Collections.Generic;
using GALVENO.Results.Checks;
using GALVENO.Results.CheckResults;
using GALVENO.Results;

namespace GALVENO.Results.CheckResults
{
    public class CheckResultsControler_obsolete : ICheckResultsControler_obsolete
    {

        /// <summary>
        /// Storage for lastCheckType only; a switch replaces it with a loaded or new storage.
        /// </summary>
        CheckResultsStorage storage = new CheckResultsStorage();
        
        CheckType lastCheckType = new CheckType();

        /// <summary>
        /// Every CheckType seen by AddResult, with its file name (origin.ToString()) and whether
        /// that file has been written; GetResult never adds entries.
        /// </summary>
        Dictionary<CheckType, StorageContentInfo> content = new Dictionary<CheckType, StorageContentInfo>();

        /// <summary>
        /// Set by every AddResult and cleared when GetResult switches type; whenever it is true,
        /// lastCheckType has an entry in content, so the lookups before each flush find one.
        /// </summary>
        bool modified = false;

        /// <summary>
        /// File names are Path + fileName with no separator added, so a directory path needs its
        /// trailing separator.
        /// </summary>
        string Path;

        public CheckResultsControler_obsolete (string path)
        {
            this.Path = path;
        }




        public void AddResult(CheckType origin, int LCId, int LCType, int memberId, int memberType,ICheckResultsItem obj)
        {
            // A new controller has lastCheckType equal to a default CheckType, so a first request
            // with that value goes straight to the in-memory storage and is registered in content
            // here if it is not yet.
            if(origin.Equals(lastCheckType ))
            {
                if (!content.ContainsKey(origin))
                    content.Add(origin, new StorageContentInfo { fileCreated = false, fileName = origin.ToString() });
                storage.AddResult(obj, LCId, LCType,memberId,memberType);
            }
            else
            {
               
                StorageSerializer storageSerializer = new StorageSerializer();


                if (content.ContainsKey(origin))
                {
                    // The outgoing storage is flushed before it is replaced, or its unsaved
                    // additions would be lost.
                    if (modified)
                    {
                        StorageContentInfo s = null;
                        content.TryGetValue(lastCheckType, out s);
                        storageSerializer.SerializeToFile(Path + s.fileName, storage);
                        s.fileCreated = true;
                    }

                    StorageContentInfo s2 = null;
                    content.TryGetValue(origin, out s2);
                    // A type registered but never flushed has no file yet, so it starts from an
                    // empty storage.
                    if (s2.fileCreated)
                        storage = storageSerializer.DeserializeFromFile(Path+s2.fileName,storage);
                    else
                        storage = new CheckResultsStorage();
                    
                }
                else
                {
                    StorageContentInfo last = null;
                    // This is the first result for a new type: flush the outgoing storage, then
                    // start empty and register the new type with fileCreated false.
                    if (modified && content.TryGetValue(lastCheckType, out last))
                    {
                        storageSerializer.SerializeToFile(Path + last.fileName, storage);
                        last.fileCreated = true;
                    }
                    storage = new CheckResultsStorage();
                    StorageContentInfo s  = new StorageContentInfo ();
                    s.fileCreated = false;
                    s.fileName =origin.ToString();
                    content.Add(origin, s );
                }
                storage.AddResult(obj, LCId, LCType, memberId, memberType);
                lastCheckType = origin;
            }
            modified = true;
        }

        /// <summary>
        /// For a CheckType that AddResult has never seen, returns false with obj null and does not
        /// switch storage; otherwise it switches like AddResult.
        /// </summary>
        public bool GetResult(CheckType origin, int LCId, int LCType, int memberId, int memberType, out ICheckResultsItem obj)
        {
            if (origin.Equals(lastCheckType))
            {
                return storage.GetResult(out obj, LCId, LCType, memberId, memberType);
            }
            else
            {
                StorageSerializer storageSerializer = new StorageSerializer();

                if (content.ContainsKey(origin))
                {
                    if (modified)
                    {
                        StorageContentInfo s = null;
                        content.TryGetValue(lastCheckType, out s);
                        storageSerializer.SerializeToFile(Path + s.fileName, storage);
                        s.fileCreated = true;
                    }
                    
                    StorageContentInfo s2=null;
                    content.TryGetValue(origin, out s2);
                    if (s2.fileCreated)
                        storage = storageSerializer.DeserializeFromFile(Path + s2.fileName, storage);
                    else 
                        storage = new CheckResultsStorage();
                }
                else
                {
                    obj = null;
                    return false;
                }
                lastCheckType = origin;
                // zbytecne serializace pri read onlz analizah
                modified = false;
                return storage.GetResult(out obj, LCId, LCType, memberId, memberType);
            }
        }
        /// <summary>
        /// Writes only the current storage, since the others were written when the controller
        /// switched away from them; does nothing unless an AddResult has run since GetResult last
        /// switched type.
        /// </summary>
        public void SaveAll()
        {
            if (modified)
            {
                StorageSerializer storageSerializer = new StorageSerializer();
                StorageContentInfo s = null;
                if (content.TryGetValue(lastCheckType, out s))
                {
                    storageSerializer.SerializeToFile(Path + s.fileName, storage);
                    s.fileCreated = true;
                }
            }
        }
    }
}
