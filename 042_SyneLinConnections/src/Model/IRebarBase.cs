/*
 * A rebar with a read-only list of geometry pieces and settable start and end hooks.
 */
using System.Collections.Generic;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace SyneLin.Connections.Model
{
    public interface IRebarBase:IRebar
    {
        IList<IRebarGeometry> Geometry { get; }

        IRebarHookBase StartHook { get; set; }

        IRebarHookBase EndHook { get; set; }
    }
}
