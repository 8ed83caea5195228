/*
 * Assigns labelled half-axis directions to a classified beam, based on the cross-section class
 * that ClassifyBeam reports. Eight candidate directions come from the connected beam's local
 * coordinate system: two base directions, their variants scaled by -1, and copies of four of these
 * turned by QuarterPi about a common rotation axis. A switch on the class picks which candidates
 * become primary, secondary and tertiary half-axes, and hands each labelled list to its own
 * setter. The NX class instead projects every beam in the list onto a plane. Finally, all three
 * stored lists are read back through their getters and written again with each vector negated and
 * each label kept.
 */
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using PrideZa.ConDesignProposer.Common;
using Singletons;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Topology
{
    public partial class ConTypologyFactory
    {
        /// <summary>
        /// classifiedBeam receives the half-axes, and beams is read only by the NX case. A class
        /// with no matching case leaves the switch without setting anything, but the negation pass
        /// at the end still runs.
        /// </summary>
        private void BuildTypology(ClassifiedBeam classifiedBeam, List<ClassifiedBeam> beams)
        {
            // Each vector starts as default and is filled below through SingletonHolder963 by
            // reference. The four diagonal vectors are then overwritten with a rotated copy.
            Vector3D axis1 = default, axis1Neg = default, axis2 = default, axis2Neg = default, diag2 = default, diag1Neg = default, diag2Neg = default, diag1 = default;
            // Only the class and the third tuple element are used; the third element steers the
            // XGROUP branch.
            var (cssClass, _, alongFirstAxis, _, _, _) = ClassifyBeam(classifiedBeam);
            InstanceHolder0204.Invoke(classifiedBeam, cssClass);
            // The local coordinate system of the connected beam; InstanceHolder284 and
            // StaticHolder61 read the two base directions from it.
            IMatrix44 lcs = StaticHolder252.Invoke(ServiceHolder021.Invoke(classifiedBeam));
            SingletonHolder963.Apply(ref axis1, InstanceHolder284.Invoke(lcs));
            // Each Neg variant passes its base direction through InstanceHolder0136 with factor -1
            // before it is stored.
            SingletonHolder963.Apply(ref axis1Neg, InstanceHolder0136.Apply(InstanceHolder284.Invoke(lcs), -1d));
            SingletonHolder963.Apply(ref axis2, StaticHolder61.Invoke(lcs));
            SingletonHolder963.Apply(ref axis2Neg, InstanceHolder0136.Apply(StaticHolder61.Invoke(lcs), -1d));
            SingletonHolder963.Apply(ref diag2, StaticHolder61.Invoke(lcs));
            // The rotation reads the value SingletonHolder963 has just written, so it must follow
            // that call. The four diagonals derive from axis2, the scaled first direction, the
            // scaled axis2 and axis1, in that order.
            diag2 = InstanceHolder224.Apply(diag2, RotationAxisHolder.Invoke(lcs), QuarterPi);
            SingletonHolder963.Apply(ref diag1Neg, InstanceHolder0136.Apply(InstanceHolder284.Invoke(lcs), -1d));
            diag1Neg = InstanceHolder224.Apply(diag1Neg, RotationAxisHolder.Invoke(lcs), QuarterPi);
            SingletonHolder963.Apply(ref diag2Neg, InstanceHolder0136.Apply(StaticHolder61.Invoke(lcs), -1d));
            diag2Neg = InstanceHolder224.Apply(diag2Neg, RotationAxisHolder.Invoke(lcs), QuarterPi);
            SingletonHolder963.Apply(ref diag1, InstanceHolder284.Invoke(lcs));
            diag1 = InstanceHolder224.Apply(diag1, RotationAxisHolder.Invoke(lcs), QuarterPi);
            var connectedBeam = ServiceHolder021.Invoke(classifiedBeam);
            // Only the XGROUP line casts use this box.
            var box = KeyBinding.Invoke(connectedBeam);
            switch (cssClass)
            {
                case CssClass.BXCROS:
                    double firstExtent = SingletonHolder017.Invoke(SingletonHolder0103.Invoke(PolyLineExtractor.Invoke(ServiceHolder021.Invoke(classifiedBeam))));
                    double secondExtent = Holder069.Invoke(SingletonHolder0103.Invoke(PolyLineExtractor.Invoke(ServiceHolder021.Invoke(classifiedBeam))));
                    Vector3D prim1;
                    Vector3D prim2;
                    Vector3D sec1;
                    Vector3D sec2;
                    // Extents equal within 1E-10 keep the first axis pair as primary; otherwise
                    // the pairs swap. With extents 200 and 200, prim1 is axis1. With 200 and 120,
                    // prim1 is axis2 and the secondaries use axis1 and axis1Neg.
                    if (ToleranceComparer.Apply(firstExtent, secondExtent, 1E-10))
                    {
                        prim1 = axis1;
                        prim2 = axis1Neg;
                        sec1 = axis2;
                        sec2 = axis2Neg;
                    }
                    else
                    {
                        prim1 = axis2;
                        prim2 = axis2Neg;
                        sec1 = axis1;
                        sec2 = axis1Neg;
                    }
                    // Primaries and secondaries go to separate setters as labelled lists, and the
                    // pair order here fixes which direction carries label 1.
                    InstanceHolder0862.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Prim1, prim1),
                        (Halfaxis.Prim2, prim2)
                    });
                    SingletonHolder672.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Sec1, sec1),
                        (Halfaxis.Sec2, sec2)
                    });
                    break;
                // Only one primary and one secondary are chosen, both on the axis that the
                // classification flagged, while both directions of the other axis become
                // tertiaries.
                case CssClass.XGROUP:
                    Vector3D ter1;
                    Vector3D ter2;
                    if (alongFirstAxis)
                    {
                        // Each line starts from one half-axis direction and points toward the
                        // opposite one. The lines are cast through the connected beam within box,
                        // and the returned plate collections decide which side becomes primary.
                        var forwardLine = new StraightLine
                        {
                            Point = Sentinel064.Apply(axis1),
                            Direction = EmberHolder.Apply(axis1Neg)
                        };
                        var backwardLine = new StraightLine
                        {
                            Point = Sentinel064.Apply(axis1Neg),
                            Direction = EmberHolder.Apply(axis1)
                        };
                        Sentinel0292.Apply(connectedBeam, forwardLine, box, true, true, out var _, out var forwardPlates);
                        Sentinel0292.Apply(connectedBeam, backwardLine, box, true, true, out var _, out var backwardPlates);
                        // Along the first axis the choice rests on forwardPlates alone: a
                        // non-empty result makes axis1 primary, while null or empty makes axis1Neg
                        // primary.
                        if (forwardPlates != null)
                        {
                            if (forwardPlates.Any())
                            {
                                prim1 = axis1;
                                sec1 = axis1Neg;
                            }
                            else
                            {
                                prim1 = axis1Neg;
                                sec1 = axis1;
                            }
                        }
                        else
                        {
                            prim1 = axis1Neg;
                            sec1 = axis1;
                        }
                        ter1 = axis2;
                        ter2 = axis2Neg;
                    }
                    else
                    {
                        var forwardLine = new StraightLine
                        {
                            Point = Sentinel064.Apply(axis2),
                            Direction = EmberHolder.Apply(axis2Neg)
                        };
                        var backwardLine = new StraightLine
                        {
                            Point = Sentinel064.Apply(axis2Neg),
                            Direction = EmberHolder.Apply(axis2)
                        };
                        Sentinel0292.Apply(connectedBeam, forwardLine, box, true, true, out var _, out var forwardPlates);
                        Sentinel0292.Apply(connectedBeam, backwardLine, box, true, true, out var _, out var backwardPlates);
                        // Along the second axis the choice rests on backwardPlates instead: only a
                        // non-null, non-empty result makes axis2Neg primary, and otherwise axis2
                        // is primary.
                        if (backwardPlates != null && backwardPlates.Any())
                        {
                            prim1 = axis2Neg;
                            sec1 = axis2;
                        }
                        else
                        {
                            prim1 = axis2;
                            sec1 = axis2Neg;
                        }
                        ter1 = axis1;
                        ter2 = axis1Neg;
                    }

                    InstanceHolder0862.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Prim1, prim1)
                    });
                    SingletonHolder672.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Sec1, sec1)
                    });
                    TertiaryHalfaxesSetter.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Ter1, ter1),
                        (Halfaxis.Ter2, ter2)
                    });
                    break;
                // Four primaries run in the order axis1, axis2, axis1Neg, axis2Neg. One secondary
                // and one tertiary take the diagonals built from axis2 and its scaled variant.
                case CssClass.KGAP:
                    prim1 = axis1;
                    prim2 = axis2;
                    Vector3D prim3 = axis1Neg;
                    Vector3D prim4 = axis2Neg;
                    sec1 = diag2;
                    ter1 = diag2Neg;
                    InstanceHolder0862.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Prim1, prim1),
                        (Halfaxis.Prim2, prim2),
                        (Halfaxis.Prim3, prim3),
                        (Halfaxis.Prim4, prim4)
                    });
                    SingletonHolder672.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Sec1, sec1)
                    });
                    TertiaryHalfaxesSetter.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Ter1, ter1)
                    });
                    break;
                // Uses the same four primaries as KGAP, but all four diagonals become secondaries
                // and no tertiaries are set here.
                case CssClass.KOVER:
                    prim1 = axis1;
                    prim2 = axis2;
                    prim3 = axis1Neg;
                    prim4 = axis2Neg;
                    sec1 = diag2;
                    sec2 = diag1Neg;
                    Vector3D sec3 = diag2Neg;
                    Vector3D sec4 = diag1;
                    InstanceHolder0862.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Prim1, prim1),
                        (Halfaxis.Prim2, prim2),
                        (Halfaxis.Prim3, prim3),
                        (Halfaxis.Prim4, prim4)
                    });
                    SingletonHolder672.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Sec1, sec1),
                        (Halfaxis.Sec2, sec2),
                        (Halfaxis.Sec3, sec3),
                        (Halfaxis.Sec4, sec4)
                    });
                    break;
                case CssClass.NX:
                    int count = SelfHolder050.Invoke(beams);
                    // A beam count above 20 is logged and ends in a thrown exception, which keeps
                    // the loop within the twenty Prim labels the switch below can hand out.
                    if (count > 20)
                    {
                        ScopeHolder101.Invoke(logger, ResourceLookup.GetString(10218), null);
                        throw SingletonHolder67.Apply();
                    }

                    // This direction and the plane use the System.Windows.Media.Media3D types, not
                    // the CI.Geometry3D vectors used elsewhere. The plane is set through the
                    // origin and then given this direction by InstanceHolder0897.
                    System.Windows.Media.Media3D.Vector3D direction = Sentinel1172.Invoke(ServiceHolder021.Invoke(classifiedBeam)).Direction;
                    InstanceHolder0783.Apply(ref direction);
                    Plane3D plane = PlaneFactory.Apply();
                    SingletonHolder42.Invoke(plane, new System.Windows.Media.Media3D.Point3D(0.0, 0.0, 0.0));
                    InstanceHolder0897.Invoke(plane, direction);
                    List<Vector3D> projected = InstanceHolder802.Apply();
                    List<(Halfaxis, Vector3D)> halfaxes = new List<(Halfaxis, Vector3D)>();
                    for (int beamIndex = 0; beamIndex < count; beamIndex++)
                    {
                        ClassifiedBeam beam = SingletonHolder912.Invoke(beams, beamIndex);
                        Vector3D projection = ProjectOnPlane(plane, beam);
                        // A projection that fails the 1E-09 test is left out, so projected can
                        // hold fewer entries than there are beams.
                        if (!StaticHolder522.Apply(StaticHolder1062.Apply(ref projection), 1E-09))
                        {
                            SingletonHolder091.Invoke(projected, projection);
                        }
                    }

                    // Labels follow the position in projected, not the beam index, so skipped
                    // beams leave no gap. If beam 1 of three is dropped, beams 0 and 2 get Prim1
                    // and Prim2. Positions 19 and above all fall to Prim20.
                    for (int axisIndex = 0; axisIndex < InstanceHolder0977.Invoke(projected); axisIndex++)
                    {
                        halfaxes.Add((axisIndex switch
                        {
                            0 => Halfaxis.Prim1,
                            1 => Halfaxis.Prim2,
                            2 => Halfaxis.Prim3,
                            3 => Halfaxis.Prim4,
                            4 => Halfaxis.Prim5,
                            5 => Halfaxis.Prim6,
                            6 => Halfaxis.Prim7,
                            7 => Halfaxis.Prim8,
                            8 => Halfaxis.Prim9,
                            9 => Halfaxis.Prim10,
                            10 => Halfaxis.Prim11,
                            11 => Halfaxis.Prim12,
                            12 => Halfaxis.Prim13,
                            13 => Halfaxis.Prim14,
                            14 => Halfaxis.Prim15,
                            15 => Halfaxis.Prim16,
                            16 => Halfaxis.Prim17,
                            17 => Halfaxis.Prim18,
                            18 => Halfaxis.Prim19,
                            _ => Halfaxis.Prim20,
                        }, SingletonHolder0102.Invoke(projected, axisIndex)));
                    }

                    // NX sets only primaries; no secondary or tertiary list is passed here.
                    InstanceHolder0862.Invoke(classifiedBeam, halfaxes);
                    break;
                // Gives the same assignment as the equal-extent BXCROS branch, without the extent
                // test.
                case CssClass.KCROS:
                    prim1 = axis1;
                    prim2 = axis1Neg;
                    sec1 = axis2;
                    sec2 = axis2Neg;
                    InstanceHolder0862.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Prim1, prim1),
                        (Halfaxis.Prim2, prim2)
                    });
                    SingletonHolder672.Invoke(classifiedBeam, new List<(Halfaxis, Vector3D)>
                    {
                        (Halfaxis.Sec1, sec1),
                        (Halfaxis.Sec2, sec2)
                    });
                    break;
            }

            // Each stored list is read back, every vector is negated with its label kept, and the
            // list is written again; for example, (Prim1, axis1) becomes (Prim1, -axis1). A null
            // list stays null through the ?. operator and is passed on as null.
            List<(Halfaxis, Vector3D)> primaries = PrimaryHalfaxesGetter.Invoke(classifiedBeam)?.Select(((Halfaxis disc, Vector3D vec) a) => (a.disc, -a.vec)).ToList();
            InstanceHolder0862.Invoke(classifiedBeam, primaries);
            List<(Halfaxis, Vector3D)> secondaries = InstanceHolder10213.Invoke(classifiedBeam)?.Select(((Halfaxis disc, Vector3D vec) a) => (a.disc, -a.vec)).ToList();
            SingletonHolder672.Invoke(classifiedBeam, secondaries);
            // Tertiaries go through the same negation even for classes whose case set none in this
            // call, so whatever the getter returns is flipped.
            List<(Halfaxis, Vector3D)> tertiaries = SingletonHolder0962.Invoke(classifiedBeam)?.Select(((Halfaxis disc, Vector3D vec) a) => (a.disc, -a.vec)).ToList();
            TertiaryHalfaxesSetter.Invoke(classifiedBeam, tertiaries);
        }
    }
}
