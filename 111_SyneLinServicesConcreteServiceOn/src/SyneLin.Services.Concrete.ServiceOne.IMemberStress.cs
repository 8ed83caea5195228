using GALVENO.Services.Common;
using GALVENO.StructModel.Math.F3D;
using CI.StructuralElements;
using CI.DataModel;
using SyneLin.Services.Concrete.ServiceOne;

using CI.OM;
using GALVENO.StructModel.Loading;
using GALVENO.Results;

namespace SyneLin.Services.Concrete.ServiceOne
{
    /// <summary>
    /// Contract for running member stress checks; Run takes no input and returns nothing.
    /// </summary>
    public interface IMemberStress
    {
        void Run();
    }
}
