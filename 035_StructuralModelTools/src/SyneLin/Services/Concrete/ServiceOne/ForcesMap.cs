/*
 * Maps each pair of a 1D member and a double to one InternalForce; tuple keys match when both
 * components are equal.
 */
using CI.Common;
using GALVENO.StructModel.Structure;
using System;
using System.Collections.Generic;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public class ForcesMap : Dictionary<Tuple<IMember1D, double>, InternalForce>
    {
        public ForcesMap() : base()
        {

        }
    }
}
