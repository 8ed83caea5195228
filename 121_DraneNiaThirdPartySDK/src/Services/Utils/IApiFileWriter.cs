/*
 * Writes one message object into a given folder path.
 */
namespace DraneNia.ThirdParty.SDK.Services.Utils {
    internal interface IApiFileWriter<in T> where T : class {
        void Write(string writeFolderFullPath, T data);
    }
}
