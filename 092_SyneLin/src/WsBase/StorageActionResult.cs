/*
 * Carries the outcome of a storage action: a ResultCode of Succeeded, Cancelled or Failed, plus
 * optional bytes, a result object, a project id and a description.
 */
namespace SyneLin.WsBase
{
    /// <summary>
    /// Defines storage action result
    /// </summary>
    public class StorageActionResult
    {
        public StorageActionResult()
        {
        }

        public byte[] Data { get; set; }

        public ResultCode Code { get; set; }

        public object Result { get; set; }

        public string ProjectId { get; set; }

        public string Description { get; set; }

        public enum ResultCode
        {
            Succeeded,
            Cancelled,
            Failed
        }
    }
}
