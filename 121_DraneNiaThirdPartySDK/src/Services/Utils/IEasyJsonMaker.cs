/*
 * Reads and writes one JSON-serializable class from and to a path, or renders it as a string.
 */
namespace DraneNia.ThirdParty.SDK.Services.Utils {
    public interface IEasyJsonMaker<TInputOutClass> where TInputOutClass: class {

        TInputOutClass ReadJson(string path);

        void WriteJson(string path, TInputOutClass data);

        string GetJsonString(TInputOutClass data);
    }
}
