/*
 * Maps a load case to and from three command properties: calculation case type, long-term
 * coefficient and a second load-case type enum. When the definition is built, the list of
 * calculation case types includes prestressing only if IsPrestressingCalcCaseAvailable returns
 * true. That check needs a license entry, no 1D member with a nonzero TrimMember, no combination
 * found by its scan, and an EC2 project. MyValidate hides the check booleans, the coefficient and
 * the second enum, and makes an extra call for the type property when a prestressing tendon
 * command points at this operation.
 */
using DRDModeler.Data;
using DRDModeler.Properties;
using DRDModeler.PropertyEditor;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Defines LoadCaseLibCmd.
    /// </summary>
    [Guid("c5b71404-3308-4bb2-b198-40a355cab103")]
    public class LoadCaseLibCmd : LibDataItem<LoadCaseData>
    {
        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public LoadCaseLibCmd(IDRDEditorContextProvider contextProvider) : base(contextProvider, null)
        {
        }

        /// <summary>
        /// Defines the Command properties.
        /// </summary>
        /// <param name="def"></param>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // MyValidate always hides these four check booleans, and neither FromDRD nor ToDRD
            // reads or writes them.
            def.AddGroupe((int)myID.grChecks, Resources.Checks);
            {
                def.AddBool((int)myID.ulsCapacity, Resources.ULS, Resources.ULSTT, true);
                def.AddBool((int)myID.slsStress, Resources.SLSStress, null, true);
                def.AddBool((int)myID.slsCrack, Resources.SLSCrack, null, true);
                def.AddBool((int)myID.slsDeflection, Resources.SLSDeflection, null, true);
            }
            // The list is fixed when the definition is built; if ActualContext is null, the
            // context checks are skipped and only the license decides.
            var calcCaseTypeDefine = IsPrestressingCalcCaseAvailable(myContextProvider.ActualContext) ? LibCmdDefines.CalcCaseWithPrestressingTypeDefine : LibCmdDefines.CalcCaseTypeDefine;


            def.AddGroupe((int)myID.grLoadCase, Resources.LoadCase);
            {
                def.AddEnum<CalcCaseType>((int)myID.loadCaseType, Resources.LoadCaseType, Resources.LoadCaseTypeTT, 
                                                CalcCaseType.LT, calcCaseTypeDefine);
                def.AddDouble((int)myID.longTermCoefficient, Resources.LongTermCoefficient, Resources.LongTermCoefficientTT,
                                0, TypeUnit.UnitLess);
                // This enum has no label or tooltip and MyValidate hides it, but its value still
                // round-trips through FromDRD and ToDRD.
                def.AddEnum((int)myID.loadCaseType2, string.Empty, string.Empty, 
                                                LoadCaseType.Concentrated, LibCmdDefines.LoadCaseTypeDefine);
            }       
        }

        /// <summary>
        /// Validates and adjusts properties visibility, list items,...
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret)
        {
            ret.SetUnVisibility((int)myID.grChecks);
            ret.SetUnVisibility((int)myID.ulsCapacity);
            ret.SetUnVisibility((int)myID.slsStress);
            ret.SetUnVisibility((int)myID.slsCrack);
            ret.SetUnVisibility((int)myID.slsDeflection);

            var loadCaseType = data.ReadEnum<CalcCaseType>((int)myID.loadCaseType);

            // Looks at each prestressing tendon command in the reinforcement collection and stops
            // at the first whose property 4, read as a selection, names this item's operation id.
            var prestressTendonCmds = context.DataWs.Reinforcements.Where(it => it.Value.CommandId.CompareTo(DRDesignCmdTypes.CreatePrestressingTendonCommandGuid) == 0);
            bool hasPrestrTendon = false;
            if (prestressTendonCmds != null && prestressTendonCmds.Any())
            {
                foreach (var tendon in prestressTendonCmds)
                {
                    if (tendon.Value.Data.ReadObject<SelectOpCmdProp>(4).ActualId == GetOperationID(data))
                    {
                        hasPrestrTendon = true;
                        break;
                    }
                }
            }

            if (hasPrestrTendon)
            {
                // This overload with a null second argument is called only when a tendon refers to
                // this load case; otherwise the type property gets no call here.
                ret.SetUnVisibility((int)myID.loadCaseType, null);
            }
            ret.SetUnVisibility((int)myID.longTermCoefficient);
            ret.SetUnVisibility((int)myID.loadCaseType2);
            
            return true;
        }

        /// <summary>
        /// Reads/translates model data to CmdData
        /// </summary>
        public override void FromDRD(LibItemData libData, LoadCaseData data, IDRDEditorContext context)
        {   
            libData.WriteEnum((int)myID.loadCaseType, data.CalcCaseType);      
            libData.WriteDouble((int)myID.longTermCoefficient, data.LongTermCoefficient);
            libData.WriteEnum((int)myID.loadCaseType2, data.LoadCaseType);
        }

        /// <summary>
        /// Reads/translates CmdData to model data
        /// </summary>
        public override void ToDRD(LoadCaseData data, LibItemData libData, IDRDEditorContext context)
        {
            data.CalcCaseType = libData.ReadEnum<CalcCaseType>((int)myID.loadCaseType);
            data.LongTermCoefficient = libData.ReadDouble((int)myID.longTermCoefficient);
            data.LoadCaseType = libData.ReadEnum<LoadCaseType>((int)myID.loadCaseType2);
        }

        /// <summary>
        /// Evaluates all external references from CmdData in used UI light helper class.
        /// </summary>
        public override IList<ExternalRefData> GetExternalRefs(LibItemData libData, IDRDEditorContext context)
        {
            return new List<ExternalRefData>();
        }

        public override string GetPropertyShortName(int propertyId)
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns false at once without the license; with a license but no context it returns
        /// true.
        /// </summary>
        private bool IsPrestressingCalcCaseAvailable(IDRDEditorContext context)
        {
            if (!HasPrestressingLicense())
            {
                return false;
            }
            bool hasUlsCombination = false;
            bool meetsMembersRequirements = true;



            if (context == null)
            {
                return meetsMembersRequirements;
            }

            // Check members.
            var geometryCmds = context.DataWs.Geometry.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0);
            foreach (var geometryItem in geometryCmds)
            {
                var cmdData = Factory.CreateType(geometryItem.Value.CommandId).ToDRD(geometryItem.Value.Data);
                if (cmdData is Member1DData member && member.TrimMember != 0)
                {
                    meetsMembersRequirements = false;
                    break;
                }
            }

            // Check combinations for ULS checked.
            var combinationCmds = context.DataWs.Loads.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0);
            foreach (var combinationItem in combinationCmds)
            {
                var cmdData = Factory.CreateType(combinationItem.Value.CommandId).ToDRD(combinationItem.Value.Data);
                if (cmdData is CombinationData combination && !combination.UlsCapacity)
                {
                    hasUlsCombination = true;
                    break;
                }
            }

            // Get actual Code Type from settings in data
            var projectData = context.DataWs?.ProjectData?.Values?.FirstOrDefault();
            return (projectData?.CountryCode == CodeType.EC2) && meetsMembersRequirements && !hasUlsCombination;
        }

        private bool HasPrestressingLicense()
        {
            // Entry 1031 of the shared data dictionary must exist, be non-null and exceed 0 when
            // unboxed as uint; a stored value of any other type makes the unboxing throw
            // InvalidCastException.
            var isLicensed = CI.Common.DE.Instance.Data
                .TryGetValue(1031, out object licenseCode)
                && licenseCode != null && (uint)licenseCode > 0;
            if (isLicensed) return true;
            return false;
        }

        /// <summary>
        /// loadCaseType holds the CalcCaseType, while loadCaseType2 holds the separate LoadCaseType
        /// enum.
        /// </summary>
        public enum myID
        {
            grChecks,
            ulsCapacity,
            slsStress,
            slsCrack,
            slsDeflection,
            grLoadCase,
            loadCaseType,
            longTermCoefficient,
            loadCaseType2,
        }
    }
}
