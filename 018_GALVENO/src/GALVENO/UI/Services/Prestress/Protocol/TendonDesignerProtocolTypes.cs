using System;

namespace GALVENO.UI.Services.Prestress.Protocol
{
    /// <summary>
    /// 2D presenters of the Tendon Designer scene.
    /// </summary>
    [Obsolete]
    public enum TendonDesignerScene2DPresenters
    {
        /// <summary>
        /// Values are explicit, so removing or reordering members keeps the numbers of the rest.
        /// </summary>
        NoResult = 0,
        DesignBeamGeometry = 1,
        Positions = 2,
        TendonGeometry = 3,
        EquivalentLoad = 4,
        Losses = 5,
        TendonGeometryWithGridX = 6,
        TendonGeometryWithGridYZ = 7,
    }

    /// <summary>
    /// Table types of the Tendon Designer.
    /// </summary>
    [Obsolete]
    public enum TendonDesignerTableTypes
    {
        /// <summary>
        /// NoSet is 0, the default value of the type.
        /// </summary>
        NoSet = 0,
        PointTable = 1,
        LineTable = 2,
        TendonPointGridXTable = 3,
        TendonPointGridYZTable = 4,
        TendonDetailParametersTable = 5,
        TendonCoordinate3DTable = 6,
    }
}
