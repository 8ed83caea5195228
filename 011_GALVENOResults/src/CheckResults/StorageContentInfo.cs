/*
 * Per CheckType, its file name and whether that file was written.
 */
namespace GALVENO.Results.CheckResults
{
    class StorageContentInfo
    {
        public bool fileCreated { get; set; }
        public string fileName { get; set; }
    }
}
