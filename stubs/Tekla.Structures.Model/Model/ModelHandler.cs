// Stand-in for Tekla Structures' ModelHandler (host API, not served): opens and closes the stand-in model.
using System.IO;

namespace Tekla.Structures.Model
{
    public class ModelHandler
    {
        public bool Open(string modelFolder, bool autoUpgrade)
        {
            if (string.IsNullOrEmpty(modelFolder) || !Directory.Exists(modelFolder)) return false;
            Model.Objects.Open(modelFolder, Path.GetFileName(modelFolder.TrimEnd('/', '\\')) + ".db1");
            return true;
        }

        public bool Close() { Model.Objects.Close(); return true; }
    }
}
