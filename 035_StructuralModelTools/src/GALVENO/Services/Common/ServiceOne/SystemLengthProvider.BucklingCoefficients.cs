/*
 * Computes buckling coefficients for a member at a given position, one direction at a time,
 * together with helpers that turn connected beams, rigid links and point supports into direction
 * coefficients or vectors. GetBuckling resolves the member's system length once. For each
 * direction it then runs GetSL1D to find the governing lengths, members and mode, passes those to
 * GetNodeSupport, and copies the resulting node coefficients into the matching group of a
 * BucklingCoefficients object. GetCoeffBeams and GetCoeffRigitLinkBeams both express a connected
 * element's direction in the local coordinate system of the element being checked, taken from its
 * start point to its end point. PointSupportOnNodeToVector reduces a node support's free
 * translations and rotations to two unit vectors in a given local system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.Services.Common.ServiceOne
{
    /// <summary>
    /// API for finding system length pf <see cref="IMember1D"/> and connected node
    /// </summary>
    public partial class SystemLengthProvider : ISystemLengthProvider
    {
        /// <summary>
        /// Get system length and coressponding coefficient k for input beam
        /// </summary>
        /// <param name="Beam">Beam</param>
        /// <param name="Position">Position of finding systemLength for buckling</param>
        /// <param name="sl1D">SystemLength1D of input beam</param>
        /// <returns>Bunckling coenfficient</returns>
        public IBucklingCoefficients GetBuckling(IMember1D Beam, double Position, ISystemLength1D sl1D)
        {
            // Each pass below reuses the same locals. GetSL1D fills the lengths, members, mode and
            // console definition, and GetNodeSupport then reads bucklingMode, the members and the
            // lengths. GetNodeSupport writes InputBuckling, Nodekx, Nodeky, Nodekz and coeffx
            // again as out parameters, so every stored coefficient comes from GetNodeSupport, not
            // from GetSL1D's values of the same name.
            BucklingCoefficients buckling = new BucklingCoefficients();

            double LengthX = 0.0;
            IMember1D MemberInX = null;
            double LengthY = 0.0;
            IMember1D MemberInY = null;
            List<CTurnedMember1D> TurnedMemebers3DInX = null;
            double Nodekx = 1.0;
            double Nodeky = 1.0;
            double Nodekz = 1.0;
            double Beamkx = 0.0;
            double Beamky = 0.0;
            double coeffx = 0;
            TypeOfInputBuckling InputBuckling = TypeOfInputBuckling.B2015;
            bool ShouldNodeSupportChange = false;
            TypeOfInputBuckling AdjustBuckling = TypeOfInputBuckling.B2014;

            int bucklingMode;
            ConsoleDefinition consoleDefinition;

            // Resolved once from Beam and sl1D and shared by all eight direction passes below.
            SystemLength1D sl1DIn = GetSystemLength1D(Beam, sl1D);

            #region CoordinantZ
            // The CoordinateZ pass fills the Y-suffixed fields of the CoordinantZ group.
            GetSL1D(sl1DIn, BucklingDirection.CoordinateZ, Position, Beam,out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.CoordinateZ, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            // Nodekx, not Nodeky, is stored as kyY. The CoordinateY pass below fills the
            // Z-suffixed fields with the same pairing.
            buckling.CoordinantZ.kzY = Nodekz;
            buckling.CoordinantZ.kyY = Nodekx;

            // Locals are cleared before each pass. GetSL1D assigns them again as out parameters
            // either way.
            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            // The CoordinateY direction also writes into the CoordinantZ group, filling kzZ and
            // kyZ.
            GetSL1D(sl1DIn, BucklingDirection.CoordinateY, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.CoordinateY, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            buckling.CoordinantZ.kzZ = Nodekz;
            buckling.CoordinantZ.kyZ = Nodekx;

            #endregion
            #region CoordinantY

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            // The in-plane direction fills only the Y-suffixed fields of the CoordinantY group.
            GetSL1D(sl1DIn, BucklingDirection.Inplane, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.Inplane, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);
            
            buckling.CoordinantY.kzY = Nodekz;
            buckling.CoordinantY.kyY = Nodekx;
            #endregion
            #region Torsion

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            GetSL1D(sl1DIn, BucklingDirection.Torsion, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.Torsion, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            // Torsion is the first pass to keep Nodeky and the extra coefficient coeffx. coeffx is
            // stored as kWY.
            buckling.Torasion.kzYZ = Nodekz;
            buckling.Torasion.kyY = Nodeky;
            buckling.Torasion.kyZ = Nodekx;
            buckling.Torasion.kWY = coeffx;
            #endregion
            #region CoordinantLT

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            // The upper lateral-torsional pass provides kzYZ and kWY for the CoordinantLT group.
            GetSL1D(sl1DIn, BucklingDirection.LateralTorsionalUpper, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.LateralTorsionalUpper, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            buckling.CoordinantLT.kzYZ = Nodekz;
            buckling.CoordinantLT.kyY = Nodeky;
            buckling.CoordinantLT.kyZ = Nodekx;
            buckling.CoordinantLT.kWY = coeffx;

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            GetSL1D(sl1DIn, BucklingDirection.LateralTorsionalLower, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.LateralTorsionalLower, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            // kzZ and kWZ come only from the lower pass. kyY and kyZ are written by both
            // lateral-torsional passes, so the upper pass's values for those two are replaced
            // here.
            buckling.CoordinantLT.kzZ = Nodekz;
            buckling.CoordinantLT.kyY = Nodeky;
            buckling.CoordinantLT.kyZ = Nodekx;
            buckling.CoordinantLT.kWZ = coeffx;
            #endregion
            #region CoordinantYS

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            // The sway passes keep only Nodekz and the ShouldNodeSupportChange flag from
            // GetNodeSupport, and the flag is stored as Lambda_s.
            GetSL1D(sl1DIn, BucklingDirection.FlexuralInplaneSideSway, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.FlexuralInplaneSideSway, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            buckling.CoordinantYSway.kzY = Nodekz;
            buckling.CoordinantYSway.Lambda_s = ShouldNodeSupportChange;
            #endregion
            #region CoordinantLTS

            LengthX = 0.0;
            MemberInX = null;
            LengthY = 0.0;
            MemberInY = null;
            TurnedMemebers3DInX = null;
            GetSL1D(sl1DIn, BucklingDirection.LateralTorsionalSideSway, Position, Beam, out bucklingMode, out LengthX, out MemberInX, out LengthY, out MemberInY, out TurnedMemebers3DInX, out Beamkx, out Beamky, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out consoleDefinition);
            GetNodeSupport(sl1DIn, bucklingMode, Beam, Position, BucklingDirection.LateralTorsionalSideSway, MemberInX, LengthX, MemberInY, LengthY, out InputBuckling, out Nodekx, out Nodeky, out Nodekz, out coeffx, out ShouldNodeSupportChange, out AdjustBuckling);

            // Like the in-plane sway pass, this one keeps Nodekz, here in kzYZ, plus the
            // node-support change flag.
            buckling.CoordinantLTSway.kzYZ = Nodekz;
            buckling.CoordinantLTSway.Lambda_s = ShouldNodeSupportChange;
            #endregion
            // Fields that no pass writes keep whatever values the BucklingCoefficients constructor
            // left in them.
            return buckling;
        }

        /// <summary>
        /// Delegates to GetCoordinntsSpecificnodesOwnBeams for the node at the chosen end of elem,
        /// with usestartPoint picking the start or end point. The element's local system is passed
        /// along so the connected members can be measured against it.
        /// </summary>
        private void GetCoeffBeams(IContainer<IMember1D> members, IContainer<IPolyLine3D> polyLineCont, IMember1D membA, IEnumerable<IMember1D> connectedMem, IElement1D elem, bool usestartPoint, ref double coeffx, ref double coeffy, ref double coeffz)
        {
            CI.Geometry3D.IMatrix44 m1ef;
            if (usestartPoint)
            {
                // Both branches build the same matrix, oriented from the element's start point to
                // its end point. Only the node handed on differs.
                m1ef = CI.Geometry3D.GeomOperation.GetLCSMatrix(elem.GetGeometryElement(),
                    elem.GetGeometryElement().GetStartPoint(), elem.GetGeometryElement().GetEndPoint());
                // The ref parameters are passed on as out arguments, so any values the caller put
                // in them are replaced rather than added to.
                GetCoordinntsSpecificnodesOwnBeams(members, polyLineCont, membA, connectedMem, m1ef, elem.GetGeometryElement().GetStartPoint(), out coeffx, out coeffy, out coeffz);
                return;
            }
            m1ef = CI.Geometry3D.GeomOperation.GetLCSMatrix(elem.GetGeometryElement(),
                elem.GetGeometryElement().GetStartPoint(), elem.GetGeometryElement().GetEndPoint());
            GetCoordinntsSpecificnodesOwnBeams(members, polyLineCont, membA, connectedMem, m1ef, elem.GetGeometryElement().GetEndPoint(), out coeffx, out coeffy, out coeffz);
        }

        /// <summary>
        /// Adds, for each rigid link touching the chosen end of elem, the direction of one element
        /// of another member attached at the link's far side. The direction is measured in elem's
        /// local system. Unlike GetCoeffBeams, this accumulates into the caller's coeffx, coeffy
        /// and coeffz instead of overwriting them.
        /// </summary>
        private void GetCoeffRigitLinkBeams(IContainer<IMember1D> members, IMember1D structMemb, IElement1D elem, IContainer<IRigidLink> rigidLinks, bool usestartPoint, ref double coeffx, ref double coeffy, ref double coeffz)
        {
            IPoint3D pointRigidLink = null;
            if (usestartPoint)
            {
                pointRigidLink = elem.GetGeometryElement().GetStartPoint();
            }
            else
            {
                pointRigidLink = elem.GetGeometryElement().GetEndPoint();
            }

            // Every rigid link that contains the chosen end point is processed, and their
            // contributions add up.
            foreach (IRigidLink rigidLink in rigidLinks.Where(r => r.Contains(pointRigidLink)))
            {
                IPoint3D nodeRigidLink = null;
                // If the chosen point is the link's own node, the far side is its first contained
                // node. Otherwise the far side is the link's node. A link without a far node is
                // skipped.
                if (rigidLink.GetNode() == pointRigidLink)
                {
                    nodeRigidLink = rigidLink.GetContainedNodes().FirstOrDefault();
                    if (nodeRigidLink is null)
                        continue;
                }
                else
                {
                    nodeRigidLink = rigidLink.GetNode();
                    if (nodeRigidLink is null)
                        continue;
                }

                bool isDone = false;
                // All members of the model are scanned, not just those known to meet at the node.
                IContainer<IMember1D> beamsConnectedNode = members;
                foreach (IMember1D memberConnected in beamsConnectedNode)
                {
                    // The member being checked is skipped by Id, so its own elements at the linked
                    // node never contribute.
                    if (memberConnected.Id != structMemb.Id)
                    {
                        IContainer<IElement1D> elements = memberConnected.GetElements1D();

                        foreach (IElement1D elemConnected in elements)
                        {
                            // When the far node is the connected element's start, that element's
                            // matrix is built start-to-end, which orients it away from the shared
                            // node.
                            if (nodeRigidLink == elemConnected.GetGeometryElement().GetStartPoint())
                            {
                                CI.Geometry3D.IMatrix44 m1 = CI.Geometry3D.GeomOperation.GetLCSMatrix(
                                    elem.GetGeometryElement(),
                                    elem.GetGeometryElement().GetStartPoint(),
                                    elem.GetGeometryElement().GetEndPoint());
                                CI.Geometry3D.IMatrix44 m2 = CI.Geometry3D.GeomOperation.GetLCSMatrix(
                                    elemConnected.GetGeometryElement(),
                                    elemConnected.GetGeometryElement().GetStartPoint(),
                                    elemConnected.GetGeometryElement().GetEndPoint());

                                // The point (1,0,0) goes through the connected element's matrix
                                // and then through this element's. Absolute values are added, so
                                // sign is lost. For example, a result of (0.6, -0.8, 0) adds 0.6
                                // to coeffx and 0.8 to coeffy.
                                CI.Geometry3D.Point3D point = new CI.Geometry3D.Point3D(1, 0, 0);
                                CI.Geometry3D.IPoint3D pointRotated = m2.Transform(point);
                                CI.Geometry3D.IPoint3D pointTransformed = m1.Transform(pointRotated);
                                coeffx += MyMath.Abs(pointTransformed.X);
                                coeffy += MyMath.Abs(pointTransformed.Y);
                                coeffz += MyMath.Abs(pointTransformed.Z);
                                isDone = true;
                            }

                            // When the far node is the connected element's end, the matrix below
                            // is built end-to-start, which again orients the element away from the
                            // shared node.
                            if (nodeRigidLink == elemConnected.GetGeometryElement().GetEndPoint())
                            {
                                CI.Geometry3D.IMatrix44 m1 = CI.Geometry3D.GeomOperation.GetLCSMatrix(
                                    elem.GetGeometryElement(),
                                    elem.GetGeometryElement().GetStartPoint(),
                                    elem.GetGeometryElement().GetEndPoint());
                                CI.Geometry3D.IMatrix44 m2 = CI.Geometry3D.GeomOperation.GetLCSMatrix(
                                    elemConnected.GetGeometryElement(),
                                    elemConnected.GetGeometryElement().GetEndPoint(),
                                    elemConnected.GetGeometryElement().GetStartPoint());

                                CI.Geometry3D.Point3D point = new CI.Geometry3D.Point3D(1, 0, 0);
                                CI.Geometry3D.IPoint3D pointRotated = m2.Transform(point);
                                CI.Geometry3D.IPoint3D pointTransformed = m1.Transform(pointRotated);
                                coeffx += MyMath.Abs(pointTransformed.X);
                                coeffy += MyMath.Abs(pointTransformed.Y);
                                coeffz += MyMath.Abs(pointTransformed.Z);
                                isDone = true;
                            }

                            // For each link, only the first matching element of the first matching
                            // member contributes. Both checks above can still fire for one element
                            // if its start and end are both that node, adding two contributions.
                            if (isDone)
                            {
                                break;
                            }
                        }

                        if (isDone)
                        {
                            break;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Converts <see cref="CI.StructModel.Structure.IPointSupportNode"/> to <see cref="Geometry3D.Vector3D"/>
        /// </summary>
        /// <param name="psn">Input</param>
        /// <param name="localLCS">Input. Local LCS</param>
        /// <param name="movement">Output. translation</param>
        /// <param name="rotation">Output. Rotation</param>
        private static void PointSupportOnNodeToVector(IPointSupportNode psn, CI.Geometry3D.IMatrix44 localLCS, out CI.Geometry3D.Vector3D movement , out CI.Geometry3D.Vector3D rotation)
        {
            // The support's own matrix rotates each axis first, and localLCS then brings the
            // result into the caller's local system.
            ISupportGeneral supp = psn as ISupportGeneral;
            CI.Geometry3D.IMatrix44 lcs = psn.GetMatrix();
            // An axis contributes a unit direction only when its support type is anything other
            // than Rigid. A rigid axis yields the zero vector, which NormalizeOrZero leaves as
            // zero. For example, with Ux rigid, Uy and Uz free and both matrices identity, the
            // three directions are (0,0,0), (0,1,0) and (0,0,1).
            CI.Geometry3D.Vector3D Direction1 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D((supp.Ux != SupportTypeInDirrection.Rigid ? 1 : 0), 0, 0))).NormalizeOrZero();
            CI.Geometry3D.Vector3D Direction2 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D(0, (supp.Uy != SupportTypeInDirrection.Rigid ? 1 : 0), 0))).NormalizeOrZero();
            CI.Geometry3D.Vector3D Direction3 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D(0, 0, (supp.Uz != SupportTypeInDirrection.Rigid ? 1 : 0)))).NormalizeOrZero();
            // Continuing that example, the sum is (0,1,1), which normalizes to about (0, 0.707,
            // 0.707): one vector covering all free translations.
            CI.Geometry3D.Vector3D llTransCURed = Direction1.Add(Direction2).Add(Direction3);
            // movement is the normalized sum of the free translation directions. The rotation
            // vector begun on this same line is built the same way from Rx, Ry and Rz.
            movement = CI.Geometry3D.Vector3D.Normalize(ref llTransCURed);            CI.Geometry3D.Vector3D DirectionRot1 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D((supp.Rx != SupportTypeInDirrection.Rigid ? 1 : 0), 0, 0))).NormalizeOrZero();
            CI.Geometry3D.Vector3D DirectionRot2 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D(0, (supp.Ry != SupportTypeInDirrection.Rigid ? 1 : 0), 0))).NormalizeOrZero();
            CI.Geometry3D.Vector3D DirectionRot3 = localLCS.Transform(lcs.Transform(new CI.Geometry3D.Vector3D(0, 0, (supp.Rz != SupportTypeInDirrection.Rigid ? 1 : 0)))).NormalizeOrZero();
            CI.Geometry3D.Vector3D llRotCURed = DirectionRot1.Add(DirectionRot2).Add(DirectionRot3);
            // rotation is the normalized sum of the free rotation directions.
            rotation = CI.Geometry3D.Vector3D.Normalize(ref llRotCURed);
        }

        private static CI.Geometry3D.Vector3D Abs(CI.Geometry3D.Vector3D vect)
        {
            // Returns a new vector holding the absolute value of each component.
            return new CI.Geometry3D.Vector3D(MyMath.Abs(vect.X), MyMath.Abs(vect.Y), MyMath.Abs(vect.Z));
        }
    }
}
