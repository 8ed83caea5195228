/*
 * Dispatches frame joints to three joint sub-commands: knee, beam-cross and column-cross. The
 * property definition holds a joint-type selector plus the properties of all three sub-commands.
 * Every conversion and validation first reads the type and then forwards to the matching
 * sub-command. The sub-commands are static, so all FrameJointLibCmd instances share them, and
 * Initialize passes the factory on to each of them. Validation hides the two inactive
 * sub-commands, while external references are gathered from all three.
 */
using DRDModeler.Properties;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Defines FrameJointLibCmd.
    /// </summary>
    [Guid("fa92bc0a-0a9b-4cc9-96e8-a4730702845c")]
    public class FrameJointLibCmd : LibDataItem<FrameJointData>
    {
        /// <summary>
        /// Static and built with a null context provider, so these helpers have no editor context
        /// of their own and are shared by every instance; each one gets a distinct second
        /// constructor argument.
        /// </summary>
        private static KneeJointLibCmd kneeJointData = new KneeJointLibCmd(null, 1000);
        private static BeamCrossJointLibCmd beamCrossJointData = new BeamCrossJointLibCmd(null, 2000);
        private static ColumnCrossJointLibCmd columnCrossJointData = new ColumnCrossJointLibCmd(null, 3000);

        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public FrameJointLibCmd(IDRDEditorContextProvider contextProvider) : base(contextProvider, null)
        { }

        /// <summary>
        /// Defines the Command properties.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // The type selector starts as a knee joint.
            def.AddGroupe((int)myID.grMain, Resources.FrameJoint, Resources.FrameJointTT);
            def.AddObject((int)myID.frameJointType, Resources.Type, Resources.FrameJointTypeTT,
                            new FrameJointTypeDataCmdProp
                            {
                                Type = FrameJointType.Knee,
                            }
                           , true);
            // All three sub-commands add their properties to this same definition, so every set
            // exists whatever type is selected.
            kneeJointData.CreateMyDefine(def);
            beamCrossJointData.CreateMyDefine(def);
            columnCrossJointData.CreateMyDefine(def);
        }

        public override void Initialize(LibDataFactory factory)
        {
            // Because the sub-commands are static, each call initializes the shared instances
            // again with the given factory.
            base.Initialize(factory);
            kneeJointData.Initialize(factory);
            beamCrossJointData.Initialize(factory);
            columnCrossJointData.Initialize(factory);
        }

        /// <summary>
        /// Validates and adjusts properties visibility, list items,...
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret)
        {
            // The group and the type selector go to SetUnVisibility unconditionally, before the
            // per-type handling below.
            ret.SetUnVisibility((int)myID.grMain);
            ret.SetUnVisibility((int)myID.frameJointType);
            
            // Set the visisbility of properties except joint Type
            var jointType = data.ReadObject<FrameJointTypeDataCmdProp>((int)myID.frameJointType);
            // The two inactive sub-commands are hidden and the active one validates, and its
            // result becomes this method's result; an unlisted type throws NotSupportedException.
            switch(jointType.Type)
            {
                case FrameJointType.Knee:
                    beamCrossJointData.SetUnvisibilityAll(ret, true);
                    columnCrossJointData.SetUnvisibilityAll(ret, true);

                    return kneeJointData.MyValidate(initialize, data, context, ret);
                case FrameJointType.BeamCross:
                    kneeJointData.SetUnvisibilityAll(ret, true);
                    columnCrossJointData.SetUnvisibilityAll(ret, true);

                    return beamCrossJointData.MyValidate(initialize, data, context, ret);
                case FrameJointType.ColumnCross:
                    kneeJointData.SetUnvisibilityAll(ret, true);
                    beamCrossJointData.SetUnvisibilityAll(ret, true);

                    return columnCrossJointData.MyValidate(initialize, data, context, ret);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads/translates model data to CmdData
        /// </summary>
        public override void FromDRD(LibItemData libData, FrameJointData data, IDRDEditorContext context)
        {
            // The type is written before dispatching, and only the matching sub-command writes its
            // properties, so the other sub-commands' properties keep their current values.
            FrameJointTypeDataCmdProp jointType = new FrameJointTypeDataCmdProp { Type = data.FrameJointType };
            libData.WriteObject<FrameJointTypeDataCmdProp>((int)myID.frameJointType, jointType);

            switch (jointType.Type)
            {
                case FrameJointType.Knee:
                    kneeJointData.FromDRD(libData, data, context);
                    break;
                case FrameJointType.BeamCross:
                    beamCrossJointData.FromDRD(libData, data, context);
                    break;
                case FrameJointType.ColumnCross:
                    columnCrossJointData.FromDRD(libData, data, context);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads/translates CmdData to model data
        /// </summary>
        public override void ToDRD(FrameJointData data, LibItemData libData, IDRDEditorContext context)
        {
            // The type read from the selector decides which single sub-command fills the model
            // object; the properties of the other two are ignored.
            var jointType = libData.ReadObject<FrameJointTypeDataCmdProp>((int)myID.frameJointType);
            data.FrameJointType = jointType.Type;

            switch (jointType.Type)
            {
                case FrameJointType.Knee:
                    kneeJointData.ToDRD(data, libData, context);
                    break;
                case FrameJointType.BeamCross:
                    beamCrossJointData.ToDRD(data, libData, context);
                    break;
                case FrameJointType.ColumnCross:
                    columnCrossJointData.ToDRD(data, libData, context);
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Evaluates all external references from CmdData in used UI light helper class.
        /// </summary>
        public override IList<ExternalRefData> GetExternalRefs(LibItemData libData, IDRDEditorContext context)
        {
            // All three sub-commands are asked for references whatever the selected type, and
            // their lists are concatenated in knee, beam-cross, column-cross order.
            var externalRefs = new List<ExternalRefData>();

            externalRefs.AddRange(kneeJointData.GetExternalRefs(libData, context));
            externalRefs.AddRange(beamCrossJointData.GetExternalRefs(libData, context));
            externalRefs.AddRange(columnCrossJointData.GetExternalRefs(libData, context));

            return externalRefs;
        }

        public override string GetPropertyShortName(int propertyId)
        {
            return string.Empty;
        }

        public enum myID
        {
            grMain,
            frameJointType,
        }
    }
}
