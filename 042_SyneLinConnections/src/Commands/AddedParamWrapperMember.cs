/*
 * Supplies the geometry an added-member parameter needs when it is attached to a beam: a roll
 * angle, a unit direction vector and a rigid-link point. These come from the connected beam, the
 * plate it attaches to, the part type and the position code. The direction and the rigid link are
 * each computed on first read and cached, so later changes to the wrapped parameter are not picked
 * up. Validation adds two checks to the base ones: a connected beam is required, and a node
 * attachment must not reuse a plate edge already present among the beam's nodes.
 */
using SyneLin.Connections.Model;
using SyneLin.Connections.Wrapper;
using SyneLin.Connections.Data;
using CI.Geometry3D;
using System;
using System.Linq;

namespace SyneLin.Connections.Commands
{
    public sealed class AddedParamWrapperMember : AddedParamWrapper
    {
        #region construction
        internal AddedParamWrapperMember(IAddedMemberParam wrp)
            : base(wrp)
        {
        }
        #endregion

        #region public members

        /// <summary>
        /// Reads the roll angle from the beam's cross-section properties when they are
        /// IBeamProperties; any other kind yields 0, and the value cannot be set.
        /// </summary>
        public override double RotationRx
        {
            get
            {
                SyneLin.OpenModel.Model.IBeamProperties beamProp = src.ConnectedBeam.CrossSectionProperties as OpenModel.Model.IBeamProperties;
                if (beamProp == null)
                    return 0;

                return beamProp.RollAngle;
            }
            set
            {
                throw new NotSupportedException();
            }
        }



        #endregion

        #region protected and private members

        Vector3D? dirVect;

        protected override Vector3D DirVect
        {
            get
            {
                // Built once per instance: the field is null only until the first read, after
                // which the cached unit vector is returned.
                if (dirVect == null)
                {
                    IConnectedBeam beam = src.ConnectedBeam;
                    IPlate plate = src.ConnectedPart as IPlate;
                    // Starting direction: the beam plane's normal for an added member, otherwise
                    // the beam centre line's direction reversed. Part types the switch does not
                    // handle keep this value.
                    if (beam.IsMemberAdded())
                    {
                        dirVect = beam.Plane.Normal;
                    }
                    else
                    {
                        StraightLine cl = beam.GetCenterLine();
                        System.Windows.Media.Media3D.Vector3D cl_reverse = cl.Direction * -1;
                        dirVect = cl_reverse.Convert();
                    }

                    ISegment3D seg_center;

                    switch (src.PartType)
                    {
                        case ConnectionPartType.Node:
                            // A node attachment replaces the starting value with the vector
                            // between the end and start points of the plate baseline segment
                            // picked by EdgeIndex.
                            seg_center = plate.BaseLine.Convert().Segment(src.EdgeIndex);
                            dirVect = new Vector3D(seg_center.EndPoint, seg_center.StartPoint);
                            // For a centred position the edge goes into the plate's local 2D
                            // frame, is turned with Perpendicular and negated, then is mapped back
                            // to global coordinates, so the result lies in the plate plane across
                            // the edge.
                            if (src.PositionCode == PositionCode.Center)
                            {
                                IPoint3D startLcs = plate.Plane.GetPointInLcs(seg_center.StartPoint);
                                System.Windows.Point start = new System.Windows.Point(startLcs.X, startLcs.Y);
                                System.Windows.Vector edgeDir = seg_center.ToLcs(plate.Plane).EndPoint.ToPoint() - start;
                                edgeDir = edgeDir.Perpendicular() * -1;
                                dirVect = plate.Plane.GetVectorInGcs(new Vector3D(edgeDir.X, edgeDir.Y, 0));
                            }
                            break;


                        case ConnectionPartType.InnerSurface:
                        case ConnectionPartType.OuterSurface:
                            // Only a roll angle outside the 1e-9 tolerance changes the result: the
                            // beam plane's matrix is rotated by it about the plate's X axis, and
                            // its Z column becomes the direction.
                            if (!Concrete.MathUtils.TMath.IsZero(src.RollAngle, 1e-09))
                            {
                                //take into account roll angle of member - only surface and plate
                                Matrix44 mat = beam.Plane.Matrix;
                                mat.Rotate(src.RollAngle, plate.Plane.ClX);
                                dirVect = mat.ClZ;
                            }

                            break;
                    }

                    dirVect = dirVect.Value.Normalized();
                }

                return dirVect.Value;
            }
        }

        IPoint3D rigidLink;

        protected override IPoint3D RigidLink
        {
            get
            {
                if (rigidLink == null)
                {
                    IPoint3D rl = new Point3D();

                    // The link starts at the beam plane's origin for MemberAddedMemberWrp,
                    // otherwise at a new Point3D, then moves along the unit beam normal by
                    // RelativeDistance; normal (0,0,5) with distance 0.2 gives offset (0,0,0.2).
                    if (src is MemberAddedMemberWrp)
                    {
                        IPoint3D o = src.ConnectedBeam.Plane.Origin;
                        Vector3D v = src.ConnectedBeam.Plane.Normal;
                        rl = o.Addition((v.Normalized() * src.RelativeDistance));
                    }
                    else
                    {
                        IPoint3D o = rl;
                        Vector3D v = src.ConnectedBeam.Plane.Normal;
                        rl = o.Addition((v.Normalized() * src.RelativeDistance));
                    }

                    rigidLink = rl;
                }

                return rigidLink;
            }
        }

        /// <summary>
        /// Checks the general correctness of the param
        /// </summary>
        /// <exception cref="IRSException">Thrown when something is not ok</exception>
        internal override void ValidateRigidLinkOnPlate()
        {
            base.ValidateRigidLinkOnPlate();

            if (src.ConnectedBeam == null)
                throw new IRSException(ErrsStorage.ConnectBeamParamMissingForParticipatorType());

            // The plate edge from EdgeIndex is compared with each beam node's EigenLine, and a
            // match raises an error; a null Nodes collection skips the check.
            if (src.PartType == ConnectionPartType.Node)
            {
                //check that there is not node support for nodes
                if (src.ConnectedBeam.Nodes != null)
                {
                    IPlate plate = src.ConnectedPart as IPlate;
                    ISegment3D seg = plate.BaseLine.Convert().Segment(src.EdgeIndex);

                    if (src.ConnectedBeam.Nodes.FirstOrDefault(e => IsSameSegment(e.EigenLine, seg)) != null)
                        throw new IRSException(ErrsStorage.MemberNodeIsAlreadyDefinedInProvider());
                }
            }
        }

        private static bool IsSamePoint(IPoint3D a, IPoint3D b)
        {
            return Concrete.MathUtils.TMath.IsZero(a.X - b.X, 1e-09)
                && Concrete.MathUtils.TMath.IsZero(a.Y - b.Y, 1e-09)
                && Concrete.MathUtils.TMath.IsZero(a.Z - b.Z, 1e-09);
        }

        /// <summary>
        /// A null segment never matches; otherwise endpoints may match directly or swapped, so a
        /// reversed edge counts as the same segment, and each coordinate must agree within 1e-9.
        /// </summary>
        private static bool IsSameSegment(ISegment3D a, ISegment3D b)
        {
            if (a == null || b == null)
                return false;

            return (IsSamePoint(a.StartPoint, b.StartPoint) && IsSamePoint(a.EndPoint, b.EndPoint))
                || (IsSamePoint(a.StartPoint, b.EndPoint) && IsSamePoint(a.EndPoint, b.StartPoint));
        }

        #endregion
    }
}
