/*
 * Writes a CheckResultsStorage to a file with BinaryFormatter and reads it back; each stream is
 * closed in a finally block even when the formatter throws.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;



namespace GALVENO.Results.CheckResults
{
    class StorageSerializer
    {
        public void  SerializeToFile(string fileName, CheckResultsStorage storage)
        {
            // FileMode.Create overwrites an existing file of the same name.
            Stream stream = new FileStream(fileName, FileMode.Create);
            IFormatter formatter = new BinaryFormatter();
            try
            {

                formatter.Serialize(stream, storage);
            }
            finally
            {
                stream.Close();
            }
        }

        public CheckResultsStorage DeserializeFromFile(string fileName, CheckResultsStorage storage)
        {
            IFormatter formatter = new BinaryFormatter();
            // FileMode.Open throws FileNotFoundException for a missing file, so callers read only
            // files marked fileCreated.
            Stream stream = new FileStream(fileName, FileMode.Open);

            storage = null;
            try
            {
                storage = (CheckResultsStorage)formatter.Deserialize(stream);
            }
            finally
            {
                stream.Close();
            }
            return storage;
        }
    }
}
