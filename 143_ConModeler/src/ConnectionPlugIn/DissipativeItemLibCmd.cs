/*
 * Holds the property layout, range checks and part-path conversion shared by the dissipative-item
 * commands. Subclasses call the protected CreateMyDefine to insert their own fields and call the
 * checks from MyValidate. FromCM turns the comma-separated DissipativePartPaths into a
 * SelectPlatesProp list, and ToCM rebuilds that string from the list.
 */
using System;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;

namespace ConModeler.ConnectionPlugIn
{
    public class DissipativeItemLibCmd : LibCommandItem<DissipativeItemCommandData>
    {
        public DissipativeItemLibCmd(IConnectionEditorContextProvider contextProvider) : base(contextProvider, null)
        {
        }

        public override void CreateMyDefine(LibItemDefine def)
        {
        }

        /// <summary>
        /// Adds the properties group first, then the fields the callback supplies, then the plate
        /// selection, which starts as an empty list.
        /// </summary>
        protected void CreateMyDefine(LibItemDefine def, Action addCodeDef)
        {
            def.AddGroupe((int)myID.MainGroup, Resources.PropertiesCaption, string.Empty);
            addCodeDef();
            def.AddObject<SelectPlatesProp>((int)myID.SelectedPlates, Resources.Items, Resources.ItemsTT, new SelectPlatesProp(), true, default(TypeUnit), null);
        }

        public override void CleanUpDefaultValues(LibItemData libData, IConnectionEditorContext context, IPDSettings pDSettings, bool cleanup = true)
        {
        }

        public override void InitializeOperation(LibItemData libData, ConnectionCmdData cmdData, IConnectionEditorContext context, IPDSettings pDSettings)
        {
        }

        public override bool MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret)
        {
            return true;
        }

        public override void FromCM(LibItemData libData, DissipativeItemCommandData cmdData, IConnectionEditorContext context)
        {
            SelectPlatesProp selectedPlates = new SelectPlatesProp();
            // A null or empty path string leaves the list empty, and the empty list is still
            // written below, replacing any earlier selection in the property data.
            if (!string.IsNullOrEmpty(cmdData.DissipativePartPaths))
            {
                foreach (string path in cmdData.DissipativePartPaths.Split(','))
                {
                    int beamOperationId, plateId;
                    uint operationId, partId;
                    // Each path is tried as a plate of a beam first, then as a part operation id.
                    // A path matching neither is skipped without error.
                    if (ConnectionTemplatesTools.ParsePlateOfBeam(path, out beamOperationId, out plateId))
                    {
                        IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamOperationId);
                        IPlate plate = beam.GetPlate(plateId);
                        // Stores the plate's position in the beam's Plates.Values order, not its
                        // id, so ToCM must index the same order to get the same plate back.
                        int plateIndex = beam.Plates.Values.ToList<IPlate>().IndexOf(plate);
                        SelectOpCmdWithFilterSwitchProp plateOfBeamProp = new SelectOpCmdWithFilterSwitchProp() { ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamOperationId, plateIndex), PartType = RequiredPartType.PlateOfBeam };
                        selectedPlates.Add(plateOfBeamProp);
                    }
                    else if (ConnectionTemplatesTools.ParsePartOperationId(path, out operationId, out partId))
                    {
                        int identifier = (int)ConnectionModelTools.GetIdentifier(operationId, partId);
                        SelectOpCmdWithFilterSwitchProp plateProp = new SelectOpCmdWithFilterSwitchProp() { ActualId = identifier, PartType = RequiredPartType.Plate };
                        selectedPlates.Add(plateProp);
                    }
                }
            }

            libData.WriteObject<SelectPlatesProp>((int)myID.SelectedPlates, selectedPlates);
        }

        public override void ToCM(DissipativeItemCommandData cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            SelectPlatesProp selectedPlates = libData.ReadObject<SelectPlatesProp>((int)myID.SelectedPlates);
            // Entries are converted back to paths and joined with commas, so an empty selection
            // yields an empty string.
            cmdData.DissipativePartPaths = string.Join(",", selectedPlates.Select(selPltProp =>
            {
                if (selPltProp.PartType == RequiredPartType.PlateOfBeam)
                {
                    int beamId = -1;
                    int plateIndex = -1;
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(selPltProp.ActualId, out beamId, out plateIndex);
                    IConnectedBeam beam = context.ConnectionModel.BeamByOperationId(beamId);
                    // Indexes Plates.Values by the stored position, the reverse of the IndexOf
                    // step in FromCM, then builds the path from the plate's id.
                    IPlate plate = beam.Plates.Values.ToList<IPlate>()[plateIndex];
                    return LibCmdTools.GetPlateOfBeamPath(beam.OperationId, plate.Id, context);
                }

                if (selPltProp.PartType == RequiredPartType.Plate)
                {
                    return LibCmdTools.GetPlatePath(selPltProp.ActualId, context);
                }

                if (selPltProp.PartType == RequiredPartType.Beam)
                {
                    return LibCmdTools.GetBeamPath(selPltProp.ActualId, context);
                }

                // Any other part type gives null, which the Where filter drops, so no empty item
                // appears between commas.
                return null;
            }).Where(path => path != null));
        }

        protected bool ValidateStrainHardening(LibItemData data, ValidateResult ret, string valueName)
        {
            // Only values strictly below 1 fail, so 1.0 is accepted. On failure, Message and
            // Result are set and false is returned for MyValidate to pass on.
            if (data.ReadDouble((int)myID.StrainHardeningFactor) < 1d)
            {
                ret.Message = string.Format(Resources.GreaterOrEqual, valueName ?? Resources.Value, 1);
                ret.Result = false;
                return false;
            }

            return true;
        }

        protected bool ValidateConnectionCoeff(LibItemData data, ValidateResult ret, string valueName)
        {
            double strainHardeningFactor = data.ReadDouble((int)myID.StrainHardeningFactor);
            // Reads the strain-hardening factor too, so both fields must be defined. ηj 1.45 with
            // γsh 1.1 passes, and 1.0 with 1.1 fails.
            if (data.ReadDouble((int)myID.ConnectionCoeff) < strainHardeningFactor)
            {
                ret.Message = string.Format(Resources.GreaterOrEqual, valueName ?? Resources.Value, "γsh");
                ret.Result = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Integer keys for defining, reading and writing properties. ApplyStrainHardening is used
        /// only by DissipativeItemAmericanLibCmd, and ConnectionCoeff only by
        /// DissipativeItemChnLibCmd.
        /// </summary>
        public enum myID : int
        {
            MainGroup = 0,
            SelectedPlates = 1,
            ApplyStrainHardening = 2,
            StrainHardeningFactor = 3,
            ConnectionCoeff = 4,
        }
    }
}
