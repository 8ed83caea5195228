/*
 * Declares one parameterless Run method returning nothing, so implementers expose results some
 * other way.
 */
using GALVENO.Services.Common;
using CI.StructuralElements;
using CI.DataModel;
using SyneLin.Services.Concrete.ServiceOne;

using GALVENO.StructModel.Loading;
using GALVENO.Results;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public interface IMemberStress
    {
        void Run();
    }
}
