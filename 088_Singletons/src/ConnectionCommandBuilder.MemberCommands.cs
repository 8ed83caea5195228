/*
 * Turns each item of a connection model into a sequence of plug-in operation commands stored in
 * the connection data. For each item, CreateMemberResult produces a member result, and only a
 * non-null result leads to further work. The loop then builds an added-member command and
 * registers the item's handle and any related handles under a location id. It also emits a
 * work-plane command followed by a cut-beam command for every shortening recorded against that
 * item's handle. Commands are stored under a running index read through InstanceHolder015 and set
 * to one more through Holder141 after each command, while a second counter read through
 * InstanceHolder0642 moves on once per created member.
 */
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Windows.Media.Media3D;

namespace Singletons
{
    internal partial class ConnectionCommandBuilder : IDisposable
    {
        /// <summary>
        /// contextProvider may be null; it is passed as given to the factories that create the
        /// added-member, work-plane and cut-beam commands. The method returns nothing and works by
        /// filling connData, model.HandleLocations and model.ItemsByLocation.
        /// </summary>
        private void CreateConnectionCommands(
            ConnectionModel model,
            ConModeler.Data.ConDataContract dataContract,
            ConModeler.Data.ConnData connData,
            ConModeler.ConnectionPlugIn.IConnectionEditorContextProvider contextProvider = null)
        {
            // The model origin is fetched once and serves as the reference point for every
            // work-plane position built below.
            Point3D point3D = model.GetOrigin();
            List<ConnectionItem>.Enumerator enumerator = ValueHolderEight.Call(model.Items);
            // Passed by ref into SelfHolder109 while naming each member command, so its value
            // carries over from one item to the next instead of starting again per item.
            int sectionIndex = 0;
            try
            {
                while (Holder36.Invoke(ref enumerator))
                {
                    ConnectionItem item = SingletonHolder52.Invoke(ref enumerator);
                    // The location id is the current command index offset by 1073741824 (2^30), so
                    // an index of 5 gives 1073741829. It is taken before this iteration calls
                    // Holder141, so it lines up with the index the added-member command is stored
                    // under.
                    int locationId = InstanceHolder015.Invoke(this) + 1073741824;
                    PartKind partKind = Holder140.Invoke(this).GetPartKind(InstanceHolder1382.Call(SelfHolder096.Call(item)), MaterialType.Steel);
                    GALVENO.StructModel.Libraries.CrossSection.ICrossSection crossSection = null;
                    List<long> relatedIds = null;
                    // crossSection and relatedIds start as null and may be filled by
                    // CreateMemberResult through ref. A null result means the item adds no
                    // commands, no location entries and no counter changes.
                    ConnectionResult result = CreateMemberResult(model, InstanceHolder047.Invoke(this), dataContract, Holder58.Invoke(this), SelfHolder096.Call(item), partKind, ref crossSection, ref relatedIds);
                    if (result != null)
                    {
                        ConModeler.ConnectionPlugIn.OpCommandData opCommandData = Holder50.Invoke();
                        // The description combines resource string 609, the section text from
                        // SelfHolder109 and the member counter.
                        Holder007.Call(opCommandData, Holder1402.Invoke(ResourceStringLookup.Get(609), SelfHolder109.Call(SelfHolder096.Call(item), ref sectionIndex), (object)InstanceHolder0642.Invoke(this)));
                        SingletonHolder11.Call(opCommandData, InstanceHolder0642.Invoke(this));
                        SelfHolder002.Call(opCommandData, ConnectionCmdTypes.AddedMemberCommandGuid);
                        ConModeler.ConnectionPlugIn.AddedMemberCmd addedMemberCmd = InstanceHolder014.Invoke(contextProvider);
                        AddedMemberData addedMemberData = AddedMemberDataFactory.Invoke();
                        int memberNumber = ResultNumberGetter.Call(result);
                        // The member name combines resource string 530 with the formatted number
                        // taken from the result.
                        StaticHolder133.Call(addedMemberData, InstanceHolder011.Invoke(ResourceStringLookup.Get(530), NumberFormatter.Invoke(ref memberNumber)));
                        Holder122.Call(addedMemberData, Holder27.Call(item));
                        InstanceHolder110.Call(addedMemberData, 0.0);
                        InstanceHolder1432.Call(addedMemberData, Holder27.Call(item));
                        StaticHolder77.Call(addedMemberData, Holder1212.Call(item));
                        StaticHolder143.Call(addedMemberData, ItemValueReader.Call(item));
                        InstanceHolder0342.Call(addedMemberData, InstanceHolder0792.Call(item));
                        SingletonHolder36.Call(addedMemberData, false);
                        // The flag starts as the inverse of BeamFlagReader for the item's member.
                        // When ItemFlagReader is true for the item, it is set again to the inverse
                        // of what MemberFlagReader then reports.
                        SelfHolder029.Call(addedMemberData, !BeamFlagReader.Call(SelfHolder096.Call(item)));
                        if (ItemFlagReader.Call(item))
                        {
                            SelfHolder029.Call(addedMemberData, !MemberFlagReader.Call(addedMemberData));
                        }
                        double x = 0.0;
                        // x2 and x4 are sign factors of +1 or -1, taken from MemberFlagReader and
                        // Holder72. With MemberFlagReader false and an offset X of 20, x3 is -20,
                        // and the first component is always 0.
                        double x2 = MemberFlagReader.Call(addedMemberData) ? 1.0 : -1.0;
                        System.Windows.Vector offset = ResultOffsetReader.Call(result);
                        double x3 = x2 * VectorXReader.Invoke(ref offset);
                        double x4 = Holder72.Call(addedMemberData) ? 1.0 : -1.0;
                        // The offset is read again from the result because the previous reader
                        // took the local by ref and could have changed it.
                        offset = ResultOffsetReader.Call(result);
                        Vector3D vector3D = default(Vector3D);
                        Vector3DFactory.Invoke(ref vector3D, x, x3, x4 * InstanceHolder1242.Invoke(ref offset));
                        Holder99.Call(addedMemberData, InstanceHolder060.Call(item));
                        InstanceHolder0702.Call(addedMemberData, SelfHolder136.Call(item));
                        // The vector built above is combined with the value from InstanceHolder130
                        // and written back onto the item through Holder073. This happens before
                        // InstanceHolder0902 reads the item's point below.
                        Holder073.Call(item, SingletonHolder104.Call(InstanceHolder130.Call(item), vector3D));
                        AddedMemberData addedMemberData2 = addedMemberData;
                        // Each of the three readers gets a fresh copy of the item's point because
                        // each one takes it by ref.
                        Point3D point3D2 = InstanceHolder0902.Call(item);
                        SingletonHolder97.Call(addedMemberData2, Holder017.Invoke(ref point3D2));
                        AddedMemberData addedMemberData3 = addedMemberData;
                        point3D2 = InstanceHolder0902.Call(item);
                        StaticHolder33.Call(addedMemberData3, StaticHolder78.Invoke(ref point3D2));
                        AddedMemberData addedMemberData4 = addedMemberData;
                        point3D2 = InstanceHolder0902.Call(item);
                        Holder063.Call(addedMemberData4, StaticHolder81.Invoke(ref point3D2));
                        LibItemData libItemData = Holder071.Call(addedMemberCmd);
                        // The command fills libItemData from addedMemberData, and that same
                        // libItemData is then attached to the operation command.
                        Holder43.Call(addedMemberCmd, libItemData, addedMemberData, null);
                        Holder097.Call(opCommandData, libItemData);
                        SingletonHolder11.Call(opCommandData, InstanceHolder015.Invoke(this));
                        Holder007.Call(opCommandData, Holder1402.Invoke(ResourceStringLookup.Get(594), NameProvider.Invoke(), (object)InstanceHolder0642.Invoke(this)));
                        // The operation command is stored in the connection data under the current
                        // command index, which the SingletonHolder11 call just above also assigns
                        // to the command.
                        InstanceHolder080.Call(ConnDataAccessor.Call(connData), InstanceHolder015.Invoke(this), opCommandData);
                        // Maps the member's handle, and below each related handle, to the location
                        // id. ItemsByLocation gives the reverse link from that location id to the
                        // item.
                        SelfHolder076.Call(model.HandleLocations, Holder035.Call(SelfHolder096.Call(item)), locationId);
                        InstanceHolder0092.Call(model.ItemsByLocation, locationId, item);
                        if (relatedIds != null)
                        {
                            foreach (long relatedId in relatedIds)
                            {
                                SelfHolder076.Call(model.HandleLocations, relatedId, locationId);
                            }
                        }
                        // After the member command, both counters are set to one more than the
                        // value just read: the member counter through SingletonHolder57 and the
                        // command index through Holder141.
                        int num = InstanceHolder0642.Invoke(this);
                        SingletonHolder57.Invoke(this, num + 1);
                        num = InstanceHolder015.Invoke(this);
                        Holder141.Invoke(this, num + 1);
                        // Shortenings are looked up with the same handle key used for
                        // HandleLocations, and each shortening of this member adds two commands.
                        List<BeamShortening>.Enumerator enumerator2 = SingletonHolder127.Call(ShorteningLookup.Call(model.Shortenings, Holder035.Call(SelfHolder096.Call(item))));
                        try
                        {
                            while (SingletonHolder86.Invoke(ref enumerator2))
                            {
                                BeamShortening beamShortening = InstanceHolder0942.Invoke(ref enumerator2);
                                ConModeler.ConnectionPlugIn.WorkPlaneCmd workPlaneCmd = Holder029.Invoke(contextProvider);
                                WorkPlaneData workPlaneData = SingletonHolder31.Invoke();
                                InstanceHolder0542.Call(workPlaneData, WorkPlaneInputMethod.Position);
                                Point3d origin = default(Point3d);
                                Vector3d vector3d2 = default(Vector3d);
                                Vector3d vector3d3 = default(Vector3d);
                                Vector3d vector3d4 = default(Vector3d);
                                // InstanceHolder0322 fills the origin and the three vectors
                                // through ref parameters.
                                InstanceHolder0322.Call(InstanceHolder081.Call(beamShortening), ref origin, ref vector3d2, ref vector3d3, ref vector3d4);
                                Vector3d v2 = Holder088.Call(vector3d2, vector3d3);
                                // The position is relative to the model origin. A shortening
                                // origin of (1500, 200, 0) with a model origin of (1000, 0, 0)
                                // gives (500, 200, 0), which Holder89 then processes with the
                                // factor 0.001.
                                Vector3D position = new Vector3D(PointXReader.Call(origin) - point3D.X, Holder52.Call(origin) - point3D.Y, SingletonHolder50.Call(origin) - point3D.Z);
                                position = Holder89.Invoke(position, 0.001);
                                WorkPlaneData workPlaneData2 = workPlaneData;
                                CI.Geometry3D.Plane3D plane3D = SelfHolder012.Invoke();
                                PlaneOriginSetter.Call(plane3D, StaticHolder129.Invoke(position));
                                // The components of v2 are set on the plane here and also, below,
                                // one by one on the work-plane data.
                                SingletonHolder110.Call(plane3D, new Vector3D(Holder016.Call(v2), StaticHolder12.Call(v2), ValueHolderSix.Call(v2)));
                                InstanceHolder032.Call(workPlaneData2, plane3D);
                                StaticHolder124.Call(workPlaneData, Holder016.Call(v2));
                                Holder42.Call(workPlaneData, StaticHolder12.Call(v2));
                                Holder025.Call(workPlaneData, ValueHolderSix.Call(v2));
                                SingletonHolder55.Call(workPlaneData, InstanceHolder015.Invoke(this));
                                InstanceHolder0542.Call(workPlaneData, WorkPlaneInputMethod.Position);
                                LibItemData libItemData2 = SelfHolder073.Call(workPlaneCmd);
                                WorkPlaneCmdApplier.Call(workPlaneCmd, libItemData2, workPlaneData, null);
                                ConModeler.ConnectionPlugIn.OpCommandData opCommandData2 = Holder50.Invoke();
                                Holder097.Call(opCommandData2, libItemData2);
                                SelfHolder002.Call(opCommandData2, ConnectionCmdTypes.WorkPlaneCommandGuid);
                                // The work-plane command takes the current index, and the index
                                // moves on right after storing, so the cut-beam command gets the
                                // next one.
                                SingletonHolder11.Call(opCommandData2, InstanceHolder015.Invoke(this));
                                Holder007.Call(opCommandData2, InstanceHolder102.Invoke(ResourceStringLookup.Get(624), (object)InstanceHolder015.Invoke(this)));
                                InstanceHolder080.Call(ConnDataAccessor.Call(connData), InstanceHolder015.Invoke(this), opCommandData2);
                                num = InstanceHolder015.Invoke(this);
                                Holder141.Invoke(this, num + 1);
                                ConModeler.ConnectionPlugIn.CutBeamLibCmd cutBeamLibCmd = Holder1182.Invoke(contextProvider);
                                CutBeamData cutBeamData = CutBeamDataFactory.Invoke();
                                Holder116.Call(cutBeamData, false);
                                SingletonHolder19.Call(cutBeamData, false);
                                // The cut-beam data refers to the work-plane command through
                                // Holder28 on opCommandData2, and to the member through the
                                // location id.
                                InstanceHolder091.Call(cutBeamData, InstanceHolder102.Invoke(ResourceStringLookup.Get(653), (object)Holder28.Call(opCommandData2)));
                                Holder65.Call(cutBeamData, InstanceHolder102.Invoke(ResourceStringLookup.Get(708), (object)locationId));
                                // CutPart is 0 when Holder1052 reports the end value 1, and 1 for
                                // any other end.
                                CutPartSetter.Call(cutBeamData, (CutPart)(Holder1052.Call(beamShortening) == (Beam.eEnd)1 ? 0 : 1));
                                CutBeamData cutBeamData2 = cutBeamData;
                                LibItemData libItemData3 = CutBeamItemFactory.Call(cutBeamLibCmd);
                                InstanceHolder0952.Call(cutBeamLibCmd, libItemData3, cutBeamData2, null);
                                ConModeler.ConnectionPlugIn.OpCommandData opCommandData3 = Holder50.Invoke();
                                Holder097.Call(opCommandData3, libItemData3);
                                SelfHolder002.Call(opCommandData3, ConnectionCmdTypes.CutBeamCommandGuid);
                                SingletonHolder11.Call(opCommandData3, InstanceHolder015.Invoke(this));
                                Holder007.Call(opCommandData3, InstanceHolder102.Invoke(ResourceStringLookup.Get(753), (object)InstanceHolder015.Invoke(this)));
                                InstanceHolder080.Call(ConnDataAccessor.Call(connData), InstanceHolder015.Invoke(this), opCommandData3);
                                num = InstanceHolder015.Invoke(this);
                                // Each shortening moves the command index on twice, once per
                                // command. With index 6 before a shortening, the work plane is
                                // stored at 6 and the cut at 7.
                                Holder141.Invoke(this, num + 1);
                            }
                        }
                        finally
                        {
                            // Disposing in finally releases the shortening enumerator even if a
                            // command call throws.
                            enumerator2.Dispose();
                        }
                    }
                }
            }
            finally
            {
                // The item enumerator is disposed the same way, including when the loop is left
                // through an exception.
                enumerator.Dispose();
            }
        }
    }
}
