/*
 * Maps a surface load to and from command properties: force value, direction, angle and the
 * component the load is applied to. The target component is stored as a selection holding an
 * operation id. FromDRD builds that selection from the model's component path, and ToDRD turns it
 * back into a path. When there is at most one candidate component, FromDRD resets the selection
 * and MyValidate hides it. VersionUpdate clears single-component selections in data older than
 * global version 17.
 */
using DRDModeler.Data;
using DRDModeler._2D;
using DRDModeler.DataWs;
using DRDModeler.DataWs.CollectionsData;
using DRDModeler.Presenter._2D;
using DRDModeler.Properties;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Defines SurfaceLoadLibCmd.
    /// </summary>
    [Guid("8ba54791-3d01-49b2-aeb6-914e3590a03b")]
    public class SurfaceLoadLibCmd : LibDataItem<SurfaceLoadData>
    {
        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public SurfaceLoadLibCmd(IDRDEditorContextProvider contextProvider) : base(contextProvider, null)
        { }

        /// <summary>
        /// Defines the Command properties.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            def.AddGroupe((int)myID.grSurfaceLoad, Resources.SurfaceLoad, Resources.SurfaceLoadTT);
            // The label is the short symbol from GetPropertyShortName, so this value is labelled
            // f.
            def.AddDouble((int)myID.value, string.Format("{0}", GetPropertyShortName((int)myID.value)), Resources.SurfaceImpulseTT, 0, TypeUnit.SurfaceLoad);
            // Reuses the point-load direction list and defaults to vertical.
            def.AddEnum((int)myID.directionType, Resources.Direction, Resources.DirectionTT, DirectionType.Vertical,
                                                        LibCmdDefines.PointLoadDirectionTypeDefine);
            def.AddDouble((int)myID.angle, Resources.Angle, Resources.AngleTT, 0, TypeUnit.UnitPlaneAngle);
            def.AddGroupe((int)myID.grPosition, Resources.Position, Resources.NetReinfPositionTT);
            {
                def.AddEnum((int)myID.addComponentType, Resources.SelectCompType, Resources.SurfaceLoadSelectCompTypeTT, TypeInputComponent.SelectSingleComponent, LibCmdDefines.DefTypeInputComponentList);
                def.AddObject((int)myID.masterComponent, Resources.MasterComponentNetReinf, Resources.SurfaceLoadAppliedToTT, new SelectOpCmdProp(), true);
            }
        }

        /// <summary>
        /// Validates and adjusts properties visibility, list items,...
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret)
        {
            // The candidates from GetMasterGeometryData feed both CheckAndSetMasterObject and the
            // rules below, which hide the position group and the selection when there are zero or
            // one candidates.
            var geomData = GetMasterGeometryData(context);

            CheckAndSetMasterObject(data, ret, geomData, (int)myID.masterComponent, true, Resources.SelectCompTypeAll);
            // The input-mode enum is hidden in every case, set through the indexer rather than
            // Add.
            ret.UnVisibility[(int)myID.addComponentType] = true;

            ret.UnVisibility.Add((int)myID.grPosition, geomData.Count() <= 1);
            ret.UnVisibility.Add((int)myID.masterComponent, geomData.Count() <= 1);
            return true;
        }

        /// <summary>
        /// Reads/translates model data to CmdData
        /// </summary>
        public override void FromDRD(LibItemData libData, SurfaceLoadData data, IDRDEditorContext context)
        {
            libData.WriteDouble((int)myID.value, data.ResultantForce);
            libData.WriteEnum((int)myID.directionType, data.DirectionType);
            libData.WriteDouble((int)myID.angle, data.Angle);

            // Only wall and diaphragm geometry commands count as targets here; the query is lazy,
            // so each Count and Any below enumerates it again.
            var wallsAndDiaph = context.DataWs.Geometry.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0 ||
                                                                   w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0);            

            // The selection is first written from the model's path, then read back so it can be
            // checked against the targets.
            LibCmdTools.WriteGeomOperationId(libData, context, data.MasterComponentPath, (int)myID.masterComponent);
            var masterComponent = libData.ReadObject<SelectOpCmdProp>((int)myID.masterComponent);
            
            // Resets the selection when there is at most one target or its id is not a target;
            // e.g. walls 7 and 9 with selected id 12 give 7, and no targets give 0.
            if (wallsAndDiaph.Count() <= 1 || !wallsAndDiaph.Any(w => w.Value.Id == masterComponent.ActualId))
            {
                libData.WriteEnum((int)myID.addComponentType, TypeInputComponent.SelectSingleComponent);
                masterComponent.ActualId = wallsAndDiaph.Any() ? wallsAndDiaph.FirstOrDefault().Value.Id : 0;
                libData.WriteObject((int)myID.masterComponent, masterComponent);
            }
        }

        /// <summary>
        /// Reads/translates CmdData to model data
        /// </summary>
        public override void ToDRD(SurfaceLoadData data, LibItemData libData, IDRDEditorContext context)
        {
            data.ResultantForce = libData.ReadDouble((int)myID.value);
            data.DirectionType = libData.ReadEnum<DirectionType>((int)myID.directionType);
            data.Angle = libData.ReadDouble((int)myID.angle);
            libData.ReadEnum<TypeInputComponent>((int)myID.addComponentType);
            var masterComponentId = libData.ReadObject<SelectOpCmdProp>((int)myID.masterComponent).ActualId;
            // An id of 0 or less means no component and is stored as a null path.
            data.MasterComponentPath = masterComponentId > 0 ? LibCmdTools.GetGeomObjectPath(context, masterComponentId) : null;
        }

        /// <summary>
        /// Evaluates all external references from CmdData in used UI light helper class.
        /// </summary>
        public override IList<ExternalRefData> GetExternalRefs(LibItemData libData, IDRDEditorContext context)
        {
            return new List<ExternalRefData>();
        }

        /// <summary>
        /// Applies only to data saved before global version 17, when updating to 17 or to a
        /// negative target; in single-component mode the selection is cleared to 0, which ToDRD
        /// then turns into a null path.
        /// </summary>
        public override void VersionUpdate(LibItemData libData, int globalVersion, int updateToVersion)
        {
            base.VersionUpdate(libData, globalVersion, updateToVersion);

            if (globalVersion < 17)
            {
                if (updateToVersion == 17 || updateToVersion < 0)
                {
                    var addCompType = libData.ReadEnum<TypeInputComponent>((int)myID.addComponentType);
                    if (addCompType == TypeInputComponent.SelectSingleComponent)
                    {
                        var masterComp = libData.ReadObject<SelectOpCmdProp>((int)myID.masterComponent);
                        masterComp.ActualId = 0;
                        libData.WriteObject((int)myID.masterComponent, masterComp);
                    }
                }
            }
        }

        /// <summary>
        /// These symbols also label the value property when the definition is built; every other id
        /// gives an empty string.
        /// </summary>
        public override string GetPropertyShortName(int propertyId)
        {
            switch (propertyId)
            {
                case (int)myID.angle: return "α";
                case (int)myID.value: return "f";
                default: return string.Empty;
            }
        }

        public enum myID
        {
            grSurfaceLoad,
            directionType,
            angle,
            grPosition,
            addComponentType,
            masterComponent,
            value,
        }
    }
}
