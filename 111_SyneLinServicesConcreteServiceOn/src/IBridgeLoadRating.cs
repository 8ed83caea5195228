/*
 * Declares two operations: a parameterless Run, and GetModel, which returns an IModel.
 */
using GALVENO.Services.Common;
using System.Collections.Generic;

using CI.OM;
using GALVENO.StructModel.Loading;
using CI.StructuralElements;
using CI.DataModel;
using SyneLin.Services.Concrete.ServiceOne;
using CI.Geometry3D;

using CI.OM.Loading;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public interface IBridgeLoadRating
    {
        void Run();

        /// <summary>
        /// Each rating type maps to one double, since dictionary keys are unique.
        /// </summary>
        IModel GetModel(IDictionary<BridgeLoadRatingType,double> types);
    }
}
