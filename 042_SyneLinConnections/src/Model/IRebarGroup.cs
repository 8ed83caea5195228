/*
 * A rebar made up of a read-only list of single rebars.
 */
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    public interface IRebarGroup :IRebar
    {
        IList<IRebarSingle> Rebars { get; }
    }
}
