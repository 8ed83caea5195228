/*
 * Supplies the geometry an added-member parameter needs when it is attached to a plate: a fixed
 * zero roll angle, a unit direction vector and a rigid-link point. The direction and the point are
 * taken from the plate's plane and, for node attachments, from one of its baseline edges. Both are
 * computed on first read and then cached, and validation adds nothing to the base checks.
 */
using SyneLin.Connections.Model;
using System;
using SyneLin.Connections.Data;
using CI.Geometry3D;


namespace SyneLin.Connections.Commands
{
    public sealed class AddedParamWrapperPlate : AddedParamWrapper
    {
        #region construction
        internal AddedParamWrapperPlate(IAddedMemberParam wrp)
            : base(wrp)
        {
        }
        #endregion

        #region public members

        /// <summary>
        /// The getter always returns 0 and the setter throws.
        /// </summary>
        public override double RotationRx
        {
            get
            {
                return 0;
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
                if (dirVect == null)
                {
                    IPlate plate = src.ConnectedPart as IPlate;
                    dirVect = plate.Plane.Normal;

                    // Starts from the plate normal. A node attachment swaps this for the vector
                    // between the end and start points of the baseline edge at EdgeIndex. A
                    // surface attachment with a roll angle outside 1e-9 rotates the plate plane's
                    // matrix about its own X axis and takes the Z column. Any other part type
                    // throws ArgumentException.
                    switch (src.PartType)
                    {
                        case ConnectionPartType.Node:
                            ISegment3D baselineplate = plate.BaseLine.Convert().Segment(src.EdgeIndex);
                            dirVect = new Vector3D(baselineplate.EndPoint, baselineplate.StartPoint);
                            break;
                        case ConnectionPartType.InnerSurface:
                        case ConnectionPartType.OuterSurface:
                            if (!Concrete.MathUtils.TMath.IsZero(src.RollAngle, 1e-09))
                            {
                                Matrix44 mat = plate.Plane.Matrix;
                                mat.Rotate(src.RollAngle, mat.ClX);
                                dirVect = mat.ClZ;
                            }
                            break;
                        default:
                            throw new ArgumentException();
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
                    IPlate plate = src.ConnectedPart as IPlate;

                    // A RelativeDistance within 1e-9 of zero returns the plane origin itself.
                    // Otherwise the origin is offset by the plate normal scaled by that distance,
                    // so normal (0,0,1) and distance 0.05 give a point 0.05 along it.
                    if (Concrete.MathUtils.TMath.IsZero(src.RelativeDistance, 1e-09))
                        rigidLink = plate.Plane.Origin;
                    else
                    {
                        Vector3D v = plate.Plane.Normal * src.RelativeDistance;
                        rigidLink = plate.Plane.Origin.Addition(v);
                    }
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
        }


        #endregion
    }
}
