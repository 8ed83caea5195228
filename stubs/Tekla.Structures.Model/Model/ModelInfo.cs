// Stand-in for Tekla Structures' ModelInfo (host API, not served): where the open model lies.
namespace Tekla.Structures.Model
{
    public class ModelInfo
    {
        public string ModelPath { get; set; } = "";
    }
}
