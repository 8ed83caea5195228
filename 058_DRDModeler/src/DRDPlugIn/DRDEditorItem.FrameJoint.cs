/*
 * Keeps workspace geometry in step with a frame joint by turning each member of the joint into its
 * own Member1D geometry record. Creating a joint makes two members for a knee and four for a cross
 * or haunch, with ids numbered above the highest existing geometry id, and queues a Create record
 * for each in addData. Updating a joint pushes its member data into existing member geometry found
 * by name. If the joint type has changed, the update instead queues deletion of member geometry
 * and builds the members again. Member data flows both ways: each new member is copied back into
 * the joint's member entry, and the joint is then written back into its library data.
 */
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter.DRModel2D;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DRDModeler.DRDPlugIn {
    public partial class DRDEditorItem : IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        /// <summary>
        /// Does nothing if the joint's library data does not convert to FrameJointData. Otherwise
        /// it creates one member per joint part and rewrites the joint data so it holds the new
        /// members' settings.
        /// </summary>
        private void CreateFrameJointData(GeomData frameJointData, List<WsDataRecord> addData, bool setMemberDataFromFrameJoint)
        {
            ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(frameJointData.CommandId);
            FrameJointData frameJointDrdDat = (libDataItem.ToDRD(frameJointData.Data, null) as FrameJointData);

            if (frameJointDrdDat != null)
            {
                // Members get consecutive ids after the larger of the joint id and the highest
                // geometry id. For example, joint id 7 with geometry ids up to 12 gives 13 and 14
                // for a knee's column and beam. An empty geometry set counts as 0, so numbering
                // then follows the joint id.
                int lastId = Math.Max(frameJointData.Id, myWsData.Geometry.Count > 0 ? (from f in myWsData.Geometry.Values select f.Id).Max() : 0);

                switch (frameJointDrdDat.FrameJointType)
                {
                    case FrameJointType.Knee:
                        CreateFrameJointMember1D(frameJointDrdDat.KneeJointData.MasterData, addData, Properties.Resources.Column, "lowerColumn", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.KneeJointData.SlaveData, addData, Properties.Resources.Beam, "rightBeam", ref lastId, setMemberDataFromFrameJoint);
                        break;
                    case FrameJointType.Cross:
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.LeftBeamData, addData, Properties.Resources.LeftBeam, "leftBeam", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.RightBeamData, addData, Properties.Resources.RightBeam, "rightBeam", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.LowerColumnData, addData, Properties.Resources.LowerColumn, "lowerColumn", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.UpperColumnData, addData, Properties.Resources.UpperColumn, "upperColumn", ref lastId, setMemberDataFromFrameJoint);
                        break;
                    // Haunch reads the same CrossJointData as Cross but creates the columns first,
                    // so for the same input its ids are assigned in a different order than for
                    // Cross.
                    case FrameJointType.Haunch:
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.LowerColumnData, addData, Properties.Resources.LowerColumn, "lowerColumn", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.UpperColumnData, addData, Properties.Resources.UpperColumn, "upperColumn", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.LeftBeamData, addData, Properties.Resources.LeftBeam, "leftBeam", ref lastId, setMemberDataFromFrameJoint);
                        CreateFrameJointMember1D(frameJointDrdDat.CrossJointData.RightBeamData, addData, Properties.Resources.RightBeam, "rightBeam", ref lastId, setMemberDataFromFrameJoint);
                        break;
                    default:
                        throw new NotImplementedException();
                }
                // The member entries were filled by SetCmdData inside CreateFrameJointMember1D, so
                // this write-back stores each member's OperationId and Name in the joint.
                libDataItem.UpdateLibItemData(frameJointData.Data, frameJointDrdDat, null);
            }
        }

        /// <summary>
        /// lastId is passed by ref and pre-incremented, so successive calls share one counter and
        /// never reuse an id. The new member starts from the default library data for the member
        /// command, parameterised by commandName.
        /// </summary>
        private void CreateFrameJointMember1D(Member1DData frameJointMember, List<WsDataRecord> addData, string name, string commandName, ref int lastId, bool setMemberDataFromFrameJoint)
        {
            GeomData data = new GeomData()
            {
                Id = ++lastId,
                Name = name,
                CommandId = DRDesignCmdTypes.CreateMember1DCommandGuid,
            };
            data.Data = GetDefaultCommandLibData(DRDesignCmdTypes.CreateMember1DCommandGuid, new StringParam() { Value = commandName });
            Member1DData member1DDrdData = (myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateMember1DCommandGuid).ToDRD(data.Data, null) as Member1DData);
            // When true, the joint's stored settings for this member are copied over the defaults.
            // When false, the member keeps its defaults.
            if (setMemberDataFromFrameJoint)
            {
                member1DDrdData.SetCmdData(frameJointMember);
            }
            // These are set after the optional copy, so the record id and display name hold
            // whatever the copied data contained.
            member1DDrdData.OperationId = data.Id;
            member1DDrdData.Name = name;
            // Copies the finished member back into the joint's entry, giving the joint the Name
            // that SetMember1DData later matches against.
            frameJointMember.SetCmdData(member1DDrdData);
            addData.Add(new WsDataRecord()
            {
                Action = WsDataRecordAction.Create,
                Id = data.Id,
                Type = "drdGeom",
                Value = data
            });
        }

        /// <summary>
        /// The joint being edited is compared against the first geometry record created by the
        /// frame joint command, not one looked up by id. A type change triggers a full rebuild;
        /// otherwise the current member data is pushed into the existing members.
        /// </summary>
        private void UpdateFrameJointData(GeomData frameJointData, List<WsDataRecord> addData)
        {
            ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(frameJointData.CommandId);
            FrameJointData newFrameJointDrdDat = (libDataItem.ToDRD(frameJointData.Data, null) as FrameJointData);

            if (newFrameJointDrdDat != null)
            {
                GeomData frameJointWsData = myWsData.Geometry.Values.FirstOrDefault(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0);

                if (frameJointWsData != null)
                {
                    FrameJointData oldFrameJointDrdDat = (myOwner.LibDataFactory.CreateType(frameJointWsData.CommandId).ToDRD(frameJointWsData.Data, null) as FrameJointData);

                    if (oldFrameJointDrdDat != null)
                    {
                        if (oldFrameJointDrdDat.FrameJointType != newFrameJointDrdDat.FrameJointType)
                        {
                            DeleteFrameJointData(addData, frameJointWsData.Id);
                            // false makes the rebuilt members start from default member data
                            // instead of copying the joint's entries for the new type.
                            CreateFrameJointData(frameJointData, addData, false);
                            return;
                        }
                    }
                }

                switch (newFrameJointDrdDat.FrameJointType)
                {
                    case FrameJointType.Knee:
                        // Records whether either haunch section had to be reset, so the joint's
                        // library data is only rewritten when something actually changed.
                        bool upodeOpptDat = false;
                        //Check defined Haunch Cross Sections
                        if (string.IsNullOrEmpty(newFrameJointDrdDat.KneeJointData.MasterData.HaunchCrossSectionName) || !CheckHaunchCrossSections(ParseID(newFrameJointDrdDat.KneeJointData.MasterData.CrossSectionName), ParseID(newFrameJointDrdDat.KneeJointData.MasterData.HaunchCrossSectionName)))
                        {
                            // An empty haunch section name, or a pair that
                            // CheckHaunchCrossSections rejects for the parsed ids, falls back to
                            // the member's own cross-section.
                            newFrameJointDrdDat.KneeJointData.MasterData.HaunchCrossSectionName = newFrameJointDrdDat.KneeJointData.MasterData.CrossSectionName;
                            upodeOpptDat |= true;
                        }
                        //Check defined Haunch Cross Sections
                        if (string.IsNullOrEmpty(newFrameJointDrdDat.KneeJointData.SlaveData.HaunchCrossSectionName) || !CheckHaunchCrossSections(ParseID(newFrameJointDrdDat.KneeJointData.SlaveData.CrossSectionName), ParseID(newFrameJointDrdDat.KneeJointData.SlaveData.HaunchCrossSectionName)))
                        {
                            newFrameJointDrdDat.KneeJointData.SlaveData.HaunchCrossSectionName = newFrameJointDrdDat.KneeJointData.SlaveData.CrossSectionName;
                            upodeOpptDat |= true;
                        }

                        if (upodeOpptDat)
                        {
                            libDataItem.UpdateLibItemData(frameJointData.Data, newFrameJointDrdDat, null);
                        }

                        // These calls pass the possibly corrected member entries, so any reset
                        // haunch section reaches the member geometry as well.
                        SetMember1DData(frameJointData, newFrameJointDrdDat.KneeJointData.MasterData, addData);
                        SetMember1DData(frameJointData, newFrameJointDrdDat.KneeJointData.SlaveData, addData);
                        break;
                    case FrameJointType.Cross:
                    // Cross and haunch joints keep their members in the same CrossJointData, so
                    // all four parts are updated the same way.
                    case FrameJointType.Haunch:
                        SetMember1DData(frameJointData, newFrameJointDrdDat.CrossJointData.LeftBeamData, addData);
                        SetMember1DData(frameJointData, newFrameJointDrdDat.CrossJointData.RightBeamData, addData);
                        SetMember1DData(frameJointData, newFrameJointDrdDat.CrossJointData.LowerColumnData, addData);
                        SetMember1DData(frameJointData, newFrameJointDrdDat.CrossJointData.UpperColumnData, addData);
                        break;
                    default:
                        throw new NotImplementedException();
                }
            }
        }

        /// <summary>
        /// Queues a Delete for every geometry record made by the Member1D command, not just those
        /// linked to this joint. It also gathers their ids for DeleteGeomDependObject, together
        /// with the joint id.
        /// </summary>
        private void DeleteFrameJointData(List<WsDataRecord> addData, int deleteId)
        {
            List<IntParam> childObjects = new List<IntParam>();
            foreach (GeomData frameJointMemberWsData in myWsData.Geometry.Values.Where(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
            {
                childObjects.Add(new IntParam() { Value = frameJointMemberWsData.Id });
                addData.Add(new WsDataRecord()
                {
                    Action = WsDataRecordAction.Delete,
                    Id = frameJointMemberWsData.Id,
                    Type = "drdGeom",
                });
            }
            DeleteGeomDependObject(childObjects, addData, deleteId, false);
        }

        /// <summary>
        /// Finds the member geometry whose Name equals the joint entry's Name, using CompareTo. If
        /// nothing matches, or the found data is not Member1DData, no record is queued.
        /// </summary>
        private void SetMember1DData(GeomData geomData, Member1DData frameJointMember, List<WsDataRecord> addData)
        {
            GeomData member1DGeomData = DataWs.Geometry.Values.FirstOrDefault(c => c.Name.CompareTo(frameJointMember.Name) == 0);

            if (member1DGeomData != null)
            {
                ILibDataItem libDataItem = myOwner.LibDataFactory.CreateType(member1DGeomData.CommandId);
                Member1DData member1DDrdData = (libDataItem.ToDRD(member1DGeomData.Data, null) as Member1DData);

                if (member1DDrdData != null)
                {
                    // Overlays the joint's entry onto the stored member, writes it back into the
                    // member's library data, and queues an Update that carries the same GeomData
                    // object.
                    member1DDrdData.SetCmdData(frameJointMember);
                    libDataItem.UpdateLibItemData(member1DGeomData.Data, member1DDrdData, null);
                    addData.Add(new WsDataRecord()
                    {
                        Action = WsDataRecordAction.Update,
                        Id = member1DGeomData.Id,
                        Type = "drdGeom",
                        Value = member1DGeomData,
                    });
                }
            }
        }
    }
}
