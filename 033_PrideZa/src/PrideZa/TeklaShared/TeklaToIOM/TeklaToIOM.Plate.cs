/*
 * Converts a Tekla plate part into an open-model plate record. Thickness comes from a report
 * property, the axes from the part's coordinate system, and a closed 2D outline from the solid
 * face whose normal matches the plate normal. All lengths are scaled by 0.001, from Tekla
 * millimetres to metres. The plate is added to the last connection of the open model, which is
 * created if none exists. Its number is then recorded in the connection descriptor, and the
 * caller's counter is advanced so each converted plate gets its own number.
 */
using CI.Geometry3D;
using Connection.IdeaShared.IdeaServices;
using SyneLin.OpenModel.Connection;
using PrideZa.TeklaShared.Descriptors;
using PrideZa.TeklaShared.Tools.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Solid;
using Model = Tekla.Structures.Model;
using Point = Tekla.Structures.Geometry3d.Point;
using Vector = Tekla.Structures.Geometry3d.Vector;
using Media3D = System.Windows.Media.Media3D;
using External = SyneLin.OpenModel;

namespace PrideZa.TeklaShared.TeklaToIOM
{
    public partial class TeklaToIOM
    {
        #region Plates
        
        /// <summary>
        /// Convert the plate to SyneLin model structure, its outline is taken from the face perpendicular to the plate.
        /// </summary>
        /// <param name="openModel">The converted openmODEL.</param>
        /// <param name="part">TeklaPlate</param>
        /// <param name="connectionDescriptor">The connection descriptor.</param>
        /// <param name="plateNumber">The number of converted plates.</param>
        /// <returns>The converted plate.</returns>
        private External.Connection.PlateData CreatePlate(External.OpenModel openModel, Part part, ConnectionDescriptor connectionDescriptor, ref int plateNumber)
        {
            External.Material.Material material = GetMaterial(openModel, part.Material);
            Hashtable userProperties = new Hashtable();
            // The report properties listed in propertyNames fill the hashtable; thickness is then
            // read under ParameterKey01, so a 12 mm plate becomes 0.012.
            part.GetDoubleReportProperties(propertyNames, ref userProperties);

            External.Connection.PlateData plate = new External.Connection.PlateData();
            plate.Thickness = (double)userProperties[ParameterKey01] * 0.001;
            // The id is the caller's running counter, which is only advanced at the end, after the
            // plate has been registered.
            plate.Id = plateNumber;
            plate.Material = material.Name;

            External.Connection.PlateData ret = plate;

            int partId = part.Identifier.ID;
            ret.OriginalModelId = partId.ToString();

            Solid plateSolid = part.GetSolid(Solid.SolidCreationTypeEnum.HIGH_ACCURACY);

            CoordinateSystem ucs = part.GetCoordinateSystem();
            // The plate normal is the cross product of the part's local X and Y axes; it becomes
            // AxisZ and picks the outline face below.
            Media3D.Vector3D plateNormal = TeklaExtensions.ToVector3D(Vector.Cross(ucs.AxisX, ucs.AxisY));
            plateNormal.Normalize();

            FaceEnumerator facesEnum = plateSolid.GetFaceEnumerator();
            Face currentFace = null;

            // The first face whose unit normal matches the plate normal within 1e-8 is taken as
            // the outline face, so a face pointing the opposite way does not match.
            while (facesEnum.MoveNext())
            {
                Media3D.Vector3D currentVector = TeklaExtensions.ToVector3D(facesEnum.Current.Normal);
                currentVector.Normalize();

                if (currentVector.AreEqual(plateNormal, 0.00000001))
                {
                    currentFace = facesEnum.Current;
                    break;
                }
            }

            if (currentFace == null)
            {
                currentFace = facesEnum.Current;
            }

            // Only the first loop of the face is read; its vertices, in enumeration order, become
            // the outline, and any further loops are not used.
            LoopEnumerator currentPointEnumerator = currentFace.GetLoopEnumerator();
            if (!currentPointEnumerator.MoveNext())
            {
                throw new Exception(Resources.Error_TeklaNoPoint);
            }

            VertexEnumerator vertexEnum = currentPointEnumerator.Current.GetVertexEnumerator();

            List<Media3D.Point3D> vertices = new List<Media3D.Point3D>();
            while (vertexEnum.MoveNext())
            {
                vertices.Add(TeklaExtensions.ToPoint3D(vertexEnum.Current));
            }

            // The origin defaults to the coordinate-system origin. For a Beam it is the midpoint
            // of the first and last centre-line points: start (0,0,0) and end (200,100,0) give
            // (100,50,0).
            Point center = ucs.Origin;
            Beam beam = part as Beam;
            if (beam != null)
            {
                var beamPoints = beam.GetCenterLine(false);
                Point start = beamPoints[0] as Point;
                Point end = beamPoints[beamPoints.Count - 1] as Point;
                center = new Point((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
            }

            Media3D.Vector3D axisX = TeklaExtensions.ToVector3D(ucs.AxisX);
            axisX.Normalize();
            Media3D.Vector3D axisY = TeklaExtensions.ToVector3D(ucs.AxisY);
            axisY.Normalize();

            ret.Origin = new External.Geometry3D.Point3D
            {
                X = center.X * 0.001,
                Y = center.Y * 0.001,
                Z = center.Z * 0.001
            };

            ret.AxisX = new External.Geometry3D.Vector3D
            {
                X = axisX.X,
                Y = axisX.Y,
                Z = axisX.Z
            };

            ret.AxisY = new External.Geometry3D.Vector3D
            {
                X = axisY.X,
                Y = axisY.Y,
                Z = axisY.Z
            };

            ret.AxisZ = new External.Geometry3D.Vector3D
            {
                X = plateNormal.X,
                Y = plateNormal.Y,
                Z = plateNormal.Z
            };

            // The matrix is built from the unit axes and the plate normal, with the metre-scaled
            // centre as its origin. Each vertex is scaled the same way before Transform, so both
            // use one unit.
            Matrix44 mtx = Matrix44.BuildMatrix(axisX.ToCIVector3D(), axisY.ToCIVector3D(), plateNormal.ToCIVector3D());

            Media3D.Point3D pom = center.ToPoint3D();
            pom.X *= 0.001;
            pom.Y *= 0.001;
            pom.Z *= 0.001;

            mtx.SetOrigin(pom);

            pom = new Media3D.Point3D();
            pom.X = vertices[0].X * 0.001;
            pom.Y = vertices[0].Y * 0.001;
            pom.Z = vertices[0].Z * 0.001;

            Media3D.Point3D result = mtx.Transform(pom);

            // The region is a comma-separated list of {x:..,y:..} pairs, keeping only X and Y of
            // each transformed vertex.
            StringBuilder shape = new StringBuilder();

            System.Windows.Point param = new System.Windows.Point(result.X, result.Y);

            // F6 with the invariant culture gives six decimals and a '.' separator under any
            // locale; 0.1 is written as 0.100000.
            shape.AppendFormat("{{x:{0},y:{1}}}", param.X.ToString("F6", CultureInfo.InvariantCulture), param.Y.ToString("F6", CultureInfo.InvariantCulture));

            for (int i = 1; i < vertices.Count; i++)
            {
                pom = new Media3D.Point3D();
                pom.X = vertices[i].X * 0.001;
                pom.Y = vertices[i].Y * 0.001;
                pom.Z = vertices[i].Z * 0.001;

                result = mtx.Transform(pom);
                param = new System.Windows.Point(result.X, result.Y);
                shape.AppendFormat(",{{x:{0},y:{1}}}", param.X.ToString("F6", CultureInfo.InvariantCulture), param.Y.ToString("F6", CultureInfo.InvariantCulture));
            }

            // The first vertex is appended again to close the polygon, so a four-vertex loop
            // yields five pairs.
            pom = new Media3D.Point3D();
            pom.X = vertices[0].X * 0.001;
            pom.Y = vertices[0].Y * 0.001;
            pom.Z = vertices[0].Z * 0.001;

            result = mtx.Transform(pom);
            param = new System.Windows.Point(result.X, result.Y);
            shape.AppendFormat(",{{x:{0},y:{1}}}", param.X.ToString("F6", CultureInfo.InvariantCulture), param.Y.ToString("F6", CultureInfo.InvariantCulture));

            ret.Region = shape.ToString();

            // An empty open model gets a new connection, and the plate always goes into the last
            // connection in the list.
            if (openModel.Connections.Count == 0)
            {
                openModel.Connections.Add(new ConnectionData());
            }

            List<External.Connection.PlateData> plates = openModel.Connections[openModel.Connections.Count - 1].Plates;
            // The plates list of that connection is created on first use, so later plates append
            // to the same list.
            if (plates == null)
            {
                plates = new List<External.Connection.PlateData>();
                openModel.Connections[openModel.Connections.Count - 1].Plates = plates;
            }

            plates.Add(ret);

            // The part's identifier is mapped to this plate's number. The by-ref counter is then
            // incremented, so the next call numbers its plate one higher.
            connectionDescriptor.PlateNumbers.Add(part.Identifier, plateNumber);
            plateNumber++;

            return ret;
        }

        #endregion
    }
}
