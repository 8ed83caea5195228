using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.CrossSection;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Model;
using System.Windows.Media.Media3D;
using Material = SyneLin.OpenModel.Material.Material;

namespace PrideZa.OpenModelLink
{
    /// <summary>
    /// Data class for beam description.
    /// </summary>
    internal class BeamDescriptor
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        internal BeamDescriptor()
        {
            // Initialized explicitly so the offset has a defined value before any caller sets it.
            // Vector3D is a struct, so this is the zero vector (0, 0, 0), meaning no shift of the
            // center of gravity until one is assigned. The same zero offset would result without
            // this line, but keeping it here makes the starting state plain and keeps it stable if
            // the property's type or default ever changes. Every other property starts at its type
            // default: null for references, 0 for the eccentricities, angles and length, and false
            // for IsOpositeOrient and IsContinuous. Readers must therefore check the reference
            // properties for null before use. A zero Length or zero DirVect means the value has
            // not been set yet and should not be read as real geometry.
            CentOfGravityOffsetGCS = new System.Windows.Media.Media3D.Vector3D();
        }

        /// <summary>
        /// CheckModel design member mirroring the Beam.
        /// </summary>
        internal IDesignMember Beam { get; set; }

        /// <summary>
        /// CheckModel: beam ID.
        /// </summary>
        internal string Name { get; set; }

        /// <summary>
        /// CheckModel: beam parameters.
        /// </summary>
        internal BeamData BeamOM { get; set; }

        /// <summary>
        /// CheckModel: beam's first element.
        /// </summary>
        internal Element1D FirstElement { get; set; }

        /// <summary>
        /// CheckModel: beam start point.
        /// </summary>
        internal CI.Geometry3D.Point3D StartPoint { get; set; }

        /// <summary>
        /// CheckModel: beam end point.
        /// </summary>
        internal CI.Geometry3D.Point3D EndPoint { get; set; }

        /// <summary>
        /// CheckModel: beam material.
        /// </summary>
        internal Material Material { get; set; }

        /// <summary>
        /// CheckModel: beam cross section.
        /// </summary>
        internal ICrossSection CrossSection { get; set; }

        /// <summary>
        /// Reference to BeamEnd.
        /// </summary>
        internal BeamEnd ConnectedEnd { get; set; }

        /// <summary>
        /// Member eccentricity along x axis
        /// </summary>
        internal double EccentricityX { get; set; }

        /// <summary>
        /// Member eccentricity along y axis
        /// </summary>
        internal double EccentricityY { get; set; }

        /// <summary>
        /// Member eccentricity along z axis
        /// </summary>
        internal double EccentricityZ { get; set; }

        /// <summary>
        /// Member direction vector.
        /// </summary>
        internal System.Windows.Media.Media3D.Vector3D DirVect { get; set; }

        /// <summary>
        /// Member insert point.
        /// </summary>
        internal System.Windows.Media.Media3D.Point3D InsertPoint { get; set; }

        /// <summary>
        /// Member Alpha angle.
        /// </summary>
        internal double Alpha { get; set; }

        /// <summary>
        /// Member Beta angle.
        /// </summary>
        internal double Beta { get; set; }
      
        /// <summary>
        /// Member rotation about local axis X.
        /// </summary>
        internal double RotationX { get; set; }

        /// <summary>
        /// Member length.
        /// </summary>
        internal double Length { get; set; }

        /// <summary>
        /// True if the local coordinate system of the member has been swapped.
        /// </summary>
        internal bool IsOpositeOrient { get; set; }

        /// <summary>
        /// Matrix of the member's local coordinate system transformation.
        /// </summary>
        internal IMatrix44 LcsOriginalMatrix { get; set; }

        /// <summary>
        /// True if the member is continuous.
        /// </summary>
        internal bool IsContinuous { get; set; }

        /// <summary>
        /// Offset of the member center of gravity expressed in the GCS.
        /// </summary>
        internal System.Windows.Media.Media3D.Vector3D CentOfGravityOffsetGCS { get; set; }
    }
}
