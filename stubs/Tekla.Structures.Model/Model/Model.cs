// Stand-in for Tekla Structures' Model (host API, not served): the connection to the running model. All
// instances share one in-process store (the model the host has open); no model is open in it.
using System.Collections.Generic;

namespace Tekla.Structures.Model
{
    public class Model
    {
        internal static readonly ModelStore Objects = new ModelStore();

        public bool GetConnectionStatus() => Objects.Info != null;
        public ModelInfo GetInfo() => Objects.Info ?? new ModelInfo();
    }

    internal class ModelStore
    {
        internal ModelInfo Info = null;
        internal readonly List<ModelObject> Selected = new List<ModelObject>();
    }
}
