/*
 * Exposes three read-only lists: steel materials, concrete materials (MaterialConcete) and
 * connector properties.
 */
using GALVENO.StructModel.Libraries.Material;
using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
    public interface IConnModelMaterialInfo
    {
        IList<IMaterial> MaterialSteel { get; }

        IList<IMaterial> MaterialConcete { get; }

        IList<IConnectorProperties> ConnectorProperties { get; }
    }
}
