/*
 * Helpers for the connection editor: load connection data into the editor, map beams between two
 * connection models, and reduce beam forces into one total set. SetActualConnItem builds a
 * ConnectionDataContract from shared project data plus the matching connection and hands it to the
 * editor. CalcLoadBalance turns each beam's local forces into global components. It then adds the
 * moments those forces produce at their point on the reference line and sums them over all beams.
 * TestConnectionTopology compares two models by topology code and pairs their ordered members. It
 * marks the sign flips for each axis with the direction helpers. CopyLoadsToConnection copies
 * loads and forces into fresh objects.
 */
using GALVENO;
using CI.Geometry3D;
using ConModeler.Data;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.OpenModel.Connection;
using SyneLin.WsBasicTypes;
using SyneLin.WsLibCssService;
using PrideZa.ReportTools;
using PrideZa.SettingsStore;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Every IWsServiceCallback member has an empty body, so exception and progress reports passed
    /// to this object are dropped.
    /// </summary>
    internal class WsServiceCallbackImpl : IWsServiceCallback
    {
        public WsServiceCallbackImpl()
        {
        }

        void IWsServiceCallback.ExceptionMessage(string function, string message)
        {
            
        }

        void IWsServiceCallback.ProgressMessage(double percent, string message)
        {
            
        }

        void IWsServiceCallback.ProgressHeader(string header)
        {
            
        }

        void IWsServiceCallback.ProgressMessage(double percent, string message, string iteration)
        {
            
        }
    }

    /// <summary>
    /// Set Active calc connection
    /// </summary>
    public static class ConnectionEditorTools
    {
        /// <summary>
        /// Sets active calc item
        /// </summary>
        /// <param name="editor"></param>
        /// <param name="id">Id of item in CalculationServicesManager</param>
        /// <param name="data">Connection data</param>
        /// <returns>Calc item</returns>
        public static IConnEditorItem SetActualConnItem(ConnectionEditor editor, Guid id, ConDataContract data)
        {
            // A contract is built only when the editor has no item for id or the item reports
            // CanRefresh. Otherwise connectionDataContract stays null, and null is what
            // DirectSetConnItem receives.
            IConnEditorItem connData = editor.GetConnection(id);
            ConnectionDataContract connectionDataContract = null;

            if (connData == null || (connData != null && connData.CanRefresh))
            {
                // The first connection whose header ConnectionID equals id supplies the beams,
                // loads, forces, operations, parameters and cost results. Materials,
                // cross-sections and bolt assemblies come from the project-wide collections.
                var actualConnData = data.Connections.Values.FirstOrDefault(obj => obj.Header.ConnectionID == id);

                connectionDataContract = ConnectionDataContract.Default;
                connectionDataContract.HeaderData = actualConnData.Header;

                // Code setup and report setup each go in under key 1, so the contract carries
                // exactly the single setup of the project data.
                connectionDataContract.CodeSetup.Add(1, data.CodeSetup);

                foreach (var mat in data.Material)
                {
                    connectionDataContract.Materials.Add(mat.Key, mat.Value);
                }

                foreach (var item in data.CrossSection)
                {
                    connectionDataContract.CrossSections.Add(item.Key, item.Value);
                }

                foreach (var item in data.BoltAssembly)
                {
                    connectionDataContract.BoltAssembly.Add(item.Key, item.Value);
                }

                connectionDataContract.Beams = actualConnData.Beams;
                connectionDataContract.Loads = actualConnData.Loads;
                connectionDataContract.Forces = actualConnData.Forces;
                connectionDataContract.ForcesPercentage = actualConnData.ForcesPercentage;

                connectionDataContract.OpCommands = actualConnData.OpCommands;
                connectionDataContract.DissipativeZones = actualConnData.DissipativeZones;
                connectionDataContract.Parameters = actualConnData.Parameters;
                connectionDataContract.ParamModelLinks = actualConnData.ParamModelLinks;
                connectionDataContract.CostEstimationResults = actualConnData.CostEstimationResults;

                connectionDataContract.ReportSetup.Add(1, data.ReportSetup);
            }

            // A false result from the editor turns into a null return; on success the caller gets
            // the editor's ActualConnection.
            bool res = editor.DirectSetConnItem(id, connectionDataContract);
            if (!res)
            {
                return null;
            }

            return editor.ActualConnection;
        }

        /// <summary>
        /// Find unique beam id base on operation id from model json file
        /// </summary>
        /// <param name="beamOperationId"></param>
        /// <param name="connModel"></param>
        /// <returns>0 - not found</returns>
        public static int BeamByOperationId(int beamOperationId, IConnectionModel connModel)
        {
            // The operation ID from the model file is translated to the beam's UniqueId; 0 signals
            // that no beam has that operation ID.
            IConnectedBeam connectedBeam = connModel.BeamByOperationId(beamOperationId);
            if (connectedBeam != null)
            {
                return connectedBeam.UniqueId;
            }
            return 0;
        }

        /// <summary>
        /// Convert values from forces on beam position to forces in connection behavior point (PCO)
        /// </summary>
        /// <param name="input"></param>
        /// <param name="connModel"></param>
        /// <returns></returns>
        public static InternalForcesData CalcLoadBalance(List<InternalForcesData> input, IConnectionModel connModel)
        {
            // result forces
            InternalForcesData ret = new InternalForcesData();

            // Beams are found by the BeamId of each input entry, and entries with no matching beam
            // are skipped. An empty input therefore returns a fresh InternalForcesData with
            // nothing added.
            foreach (var item in input)
            {
                IConnectedBeam beam = connModel.BeamByOperationId(item.BeamId);
                if (beam == null)
                {
                    continue;
                }

                // reverse position on beam
                double direction = beam.PositionOnRefLine.IsEqual(0, 1.0E-10) ? -1 : 1;
                // absolute position on beam
                double relativePos = beam.ForcesAbsPosition;

                // The lever arm depends on ForcesIn: Center uses 0, HingePosition uses
                // CalculatedPinPosition, and any other value keeps ForcesAbsPosition. The
                // direction above is -1 when PositionOnRefLine is 0 and +1 otherwise, which flips
                // the sign of the lever arm.
                switch (beam.ForcesIn)
                {
                    case ForcesIn.Center:
                        relativePos = 0;
                        break;
                    case ForcesIn.HingePosition:
                        relativePos = CalcForcesPosition(beam);
                        break;
                    default:
                        /*do nothing*/
                        break;
                }

                // This is the point on the reference line at PositionOnRefLine, except that a
                // position of 1 is read at 0. That point is the arm for the global moments added
                // at the end of the loop.
                IPoint3D otLineLenght = GeomOperation.GetPointOnPolyLine(beam.ReferenceLine, beam.PositionOnRefLine.IsEqual(1.0, 1.0E-10) ? (double)0 : beam.PositionOnRefLine);

                var lcs = beam.LCS;

                // Components that the two blocks below skip keep whatever new InternalForcesData
                // gives them before they are added to the total.
                InternalForcesData tmpRet = new InternalForcesData();
                // calculate normal and shear forces
                if (!item.N.IsEqual(0, 1.0E-10) || !item.Vy.IsEqual(0, 1.0E-10) || !item.Vz.IsEqual(0, 1.0E-10))
                {
                    // get resultant from normal and shear forces
                    double x = item.N;
                    double y = item.Vy;
                    double z = item.Vz;

                    // unreleased forces set to zero
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.N) > 0)
                    {
                        x = 0;
                    }
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vy) > 0)
                    {
                        y = 0;
                    }
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vz) > 0)
                    {
                        z = 0;
                    }

                    // A set StaticBehavior flag for N, Vy or Vz zeroes that local component. The
                    // remaining vector is rotated from the beam's LCS into global axes.
                    var tmp = new CI.Geometry3D.Vector3D(x, y, z);
                    var forcesInGCS = (lcs as CI.Geometry3D.Matrix44).TransformToGCS(tmp);

                    // write results in GCS
                    tmpRet.N = forcesInGCS.DirectionX;
                    tmpRet.Vy = forcesInGCS.DirectionY;
                    tmpRet.Vz = forcesInGCS.DirectionZ;
                }

                // The test uses the moments already shifted by the lever arm, so a load whose
                // moments cancel exactly at relativePos adds no moment. For example, Vz = 10,
                // relativePos = 0.5, direction = -1 and My = 5 gives My + Vz*pos*direction = 0, so this block is skipped.
                if (!item.Mx.IsEqual(0, 1.0E-10) || !(item.My + item.Vz * relativePos * direction).IsEqual(0, 1.0E-10) || !(item.Mz - item.Vy * relativePos * direction).IsEqual(0, 1.0E-10))
                {
                    // The shears used for the lever-arm moments get the same release flags as in
                    // the force block, so a released shear adds no moment.
                    double Vy = item.Vy;
                    double Vz = item.Vz;
                    // unreleased forces set to zero
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vy) > 0)
                    {
                        Vy = 0;
                    }
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vz) > 0)
                    {
                        Vz = 0;
                    }
                    // resulting local moments
                    double mx = item.Mx;
                    double mz = item.My;
                    double my = item.Mz;

                    // Torsion is dropped as soon as any StaticBehavior flag is set, not only a
                    // particular one.
                    if (beam.StaticBehavior != BeamSegmentEndFlags.None)
                    {
                        mx = 0;
                    }
                    // The local my holds item.Mz and is cleared with the Vy release. The local mz
                    // holds item.My and is cleared with the Vz release, matching how each shear
                    // pairs with a moment in ForceVecLoc.
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vy) > 0)
                    {
                        my = 0;
                    }
                    if ((beam.StaticBehavior & BeamSegmentEndFlags.Vz) > 0)
                    {
                        mz = 0;
                    }

                    // Because mz and my are passed in that order, ForceVecLoc's my slot receives
                    // item.My and its mz slot receives item.Mz. The vector is therefore (Mx, My +
                    // Vz*pos*dir, Mz - Vy*pos*dir), the same sums tested in the condition above.
                    CI.Geometry3D.Vector3D forcesLocVec = ForceVecLoc(Vy, Vz, mx, mz, my, relativePos, direction);

                    CI.Geometry3D.Vector3D forcesVecGCS = (lcs as CI.Geometry3D.Matrix44).TransformToGCS(forcesLocVec);

                    tmpRet.Mx = forcesVecGCS.DirectionX;
                    tmpRet.My = forcesVecGCS.DirectionY;
                    tmpRet.Mz = forcesVecGCS.DirectionZ;
                }

                // sum of results
                ret.N += tmpRet.N;
                // The beam's global forces and moments are added to the total before the arm
                // moment is applied.
                ret.Vy += tmpRet.Vy;
                ret.Vz += tmpRet.Vz;

                ret.Mx += tmpRet.Mx;
                ret.My += tmpRet.My;
                ret.Mz += tmpRet.Mz;

                // This adds the cross product of the reference point and the global force to the
                // total moment. For example, a point (3, 0, 0) with only Vz = 2 adds -6 to My and
                // nothing to Mx or Mz.
                if (otLineLenght != null)
                {
                    ret.Mx += -tmpRet.Vy * otLineLenght.Z + tmpRet.Vz * otLineLenght.Y;
                    ret.My += tmpRet.N * otLineLenght.Z - tmpRet.Vz * otLineLenght.X;
                    ret.Mz += -tmpRet.N * otLineLenght.Y + tmpRet.Vy * otLineLenght.X;
                }
            }

            // return total forces
            return ret;
        }

        /// <summary>
        /// Shifts the moments about y and z by the shear times the signed lever arm. For example,
        /// vy = 0, vz = 4, my = 1, absPosition = 0.5 and direction = 1 give (mx, 3, mz).
        /// </summary>
        public static CI.Geometry3D.Vector3D ForceVecLoc(double vy, double vz, double mx, double my, double mz, double absPosition, double direction)
        {
            return new CI.Geometry3D.Vector3D(mx, my + vz * absPosition * direction, mz + vy * absPosition * direction * -1);
        }

        /// <summary>
        /// Return position on beam where values from QSADM is corrected
        /// </summary>
        /// <param name="beam"></param>
        /// <returns></returns>
        static double CalcForcesPosition(IConnectedBeam beam)
        {
            // The hinge-position lever arm is the beam's CalculatedPinPosition, with no further
            // adjustment.
            return beam.CalculatedPinPosition;
        }

        /// <summary>
        /// Calc forces position
        /// </summary>
        /// <param name="beamId"></param>
        /// <param name="connectionModel"></param>
        /// <returns></returns>
        internal static SyneLin.WsLib.DoubleParam CalcForcesPosition(int beamId, IConnectionModel connectionModel)
        {
            // A beam that cannot be found gives a DoubleParam with Value left unset; otherwise
            // Value carries the pin position.
            IConnectedBeam connectedBeam = connectionModel.BeamByOperationId(beamId);
            if (connectedBeam == null)
            {
                return new SyneLin.WsLib.DoubleParam();
            }

            double pos = CalcForcesPosition(connectedBeam);

            return new SyneLin.WsLib.DoubleParam() { Value = pos };
        }

        /// <summary>
        /// Test topology of two connections
        /// </summary>
        /// <param name="connectionModelFromFile"></param>
        /// <param name="connectionModel"></param>
        /// <returns></returns>
        internal static Dictionary<SyneLin.WsLib.IntParam, BeamLoadsImportMappingData> TestConnectionTopology(IConnectionModel connectionModelFromFile, IConnectionModel connectionModel)
        {
            // ownTopology is generated from currently open connection
            // sourceTopology is generated from the model JSON file

            ConnectionTopologyFactory topologyFactory = new ConnectionTopologyFactory();
            // Both models go through the same topology factory, so their topology codes and member
            // orders can be compared directly.
            IConnectionTopology ownTopology = topologyFactory.GetTopology(new ConModelToTopologyData(connectionModel));
            IConnectionTopology sourceTopology = topologyFactory.GetTopology(new ConModelToTopologyData(connectionModelFromFile));

            // Different topology codes give null instead of an empty mapping, so callers can tell
            // a mismatch from a match with no members.
            if (ownTopology.TopologyCode != sourceTopology.TopologyCode) return null;

            Dictionary<SyneLin.WsLib.IntParam, BeamLoadsImportMappingData> mapping = new Dictionary<SyneLin.WsLib.IntParam, BeamLoadsImportMappingData>();

            var ownOrderedMembers = ownTopology.GetOrderedMembers().ToList();
            var sourceOrderedMembers = sourceTopology.GetOrderedMembers().ToList();

            // Members are paired by their index in the two ordered lists. The loop runs over the
            // count of the open connection's list and reads the file's list at the same index.
            for (var i = 0; i < ownOrderedMembers.Count; i++)
            {
                var ownMember = ownOrderedMembers[i];
                var sourceMember = sourceOrderedMembers[i];

                double coefY = 1;
                double coefZ = 1;
                double coefX = 1;

                // Each coefficient is -1 when the open beam's axis, reversed, matches the file
                // beam's axis within 0.01. For example, own AxisY (0, 1, 0) against source AxisY
                // (0, -1, 0) gives coefY -1.
                if (IsOpositeDirectionY(ownMember.RelatedBeam, sourceMember.RelatedBeam)) // because sign
                {
                    coefY = -1;
                }
                if (IsOpositeDirectionZ(ownMember.RelatedBeam, sourceMember.RelatedBeam)) // because sign
                {
                    coefZ = -1;
                }
                if(IsOpositeDirectionX(ownMember.RelatedBeam, sourceMember.RelatedBeam)) // because sign
                {
                    coefX = -1;
                }

                // The key is the file beam's operation ID. The value links it to the open beam's
                // operation ID and carries the three sign coefficients.
                mapping.Add(new SyneLin.WsLib.IntParam() { Value = sourceMember.RelatedBeam.OperationId },
                    new BeamLoadsImportMappingData()
                    {
                        CADBeamID = ownMember.RelatedBeam.OperationId,
                        BeamID = sourceMember.RelatedBeam.OperationId,
                        CoeffVM_X = coefX,
                        CoeffVM_Y = coefY,
                        CoeffVM_Z = coefZ
                    });
            }

            return mapping;
        }

        /// <summary>
        /// Copies the first beam's LCS, reverses its X axis and tests whether that matches the
        /// second beam's X axis. The Y and Z variants below do the same for their own axes.
        /// </summary>
        private static bool IsOpositeDirectionX(IConnectedBeamPosition relatedBeam1, IConnectedBeamPosition relatedBeam2)
        {
            CI.Geometry3D.Matrix44 tmp = new CI.Geometry3D.Matrix44(relatedBeam1.LCS);
            tmp.AxisX = tmp.AxisX * -1;

            if (IsVector3DEquals(tmp.AxisX, relatedBeam2.LCS.AxisX, 0.01)
                )
            {
                return true;
            }

            return false;
        }

        private static bool IsOpositeDirectionY(IConnectedBeamPosition relatedBeam1, IConnectedBeamPosition relatedBeam2)
        {
            CI.Geometry3D.Matrix44 tmp = new CI.Geometry3D.Matrix44(relatedBeam1.LCS);
            tmp.AxisY = tmp.AxisY * -1;

            if (IsVector3DEquals(tmp.AxisY, relatedBeam2.LCS.AxisY, 0.01)
                )
            {
                return true;
            }

            return false;
        }

        private static bool IsOpositeDirectionZ(IConnectedBeamPosition relatedBeam1, IConnectedBeamPosition relatedBeam2)
        {
            CI.Geometry3D.Matrix44 tmp = new CI.Geometry3D.Matrix44(relatedBeam1.LCS);
            tmp.AxisZ = tmp.AxisZ * -1;

            if (IsVector3DEquals(tmp.AxisZ, relatedBeam2.LCS.AxisZ, 0.01)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the three components one by one with IsEqual at tolerance v and returns false
        /// at the first component that differs.
        /// </summary>
        private static bool IsVector3DEquals(CI.Geometry3D.Vector3D axisY1, CI.Geometry3D.Vector3D axisY2, double v)
        {
            if (!axisY1.DirectionX.IsEqual(axisY2.DirectionX, v))
            {
                return false;
            }
            if (!axisY1.DirectionY.IsEqual(axisY2.DirectionY, v))
            {
                return false;
            }
            if (!axisY1.DirectionZ.IsEqual(axisY2.DirectionZ, v))
            {
                return false;
            }
            return true;
        }

        internal static CopyLoadsResponse CopyLoadsToConnection(ConnectionDataContract cdcFrom)
        {
            // Each load and force is copied into a newly created object under its original key. A
            // null Loads or Forces collection leaves the matching response property as the new
            // CopyLoadsResponse has it.
            CopyLoadsResponse ret = new CopyLoadsResponse();
            // Copy all loads and forces
            if (cdcFrom.Loads != null)
            {
                ret.Loads = new Dictionary<int, LoadEffectData>();

                foreach (var item in cdcFrom.Loads)
                {
                    LoadEffectData load = new LoadEffectData();
                    LoadEffectData.Copy(item.Value, load);
                    ret.Loads.Add(item.Key, load);
                }
            }

            if (cdcFrom.Forces != null)
            {
                ret.Forces = new Dictionary<int, InternalForcesData>();

                foreach (var item in cdcFrom.Forces)
                {
                    InternalForcesData frc = new InternalForcesData();
                    InternalForcesData.Copy(item.Value, frc);
                    ret.Forces.Add(item.Key, frc);
                }
            }

            return ret;
        }
    }
}
