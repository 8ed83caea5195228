/*
 * Maps a combination model object to and from editable command properties. CreateMyDefine declares
 * a checks group and a combination group. FromDRD fills in the combination rule and a selection of
 * predefined check combinations taken from the project's country code, and ToDRD copies the rule,
 * the selected combination and the ULS flag back. GetCombiDict turns the code's combination list
 * into an id-to-(name, flag) dictionary, which both FromDRD and UpdateCombiSelectType write into
 * the selection property.
 */
using DRDModeler.Data;
using DRDModeler.Properties;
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
    /// Defines CombinationLibCmd.
    /// </summary>
    [Guid("e1902a57-aa8c-4e11-bf3f-b3d881659652")]
    public class CombinationLibCmd : LibDataItem<CombinationData>
    {
        /// <summary>
        /// Constructs an instance.
        /// </summary>
        public CombinationLibCmd(IDRDEditorContextProvider contextProvider) : base(contextProvider, null)
        { }

        /// <summary>
        /// Defines the Command properties.
        /// </summary>
        internal override void CreateMyDefine(LibItemDefine def)
        {
            // The braces under each AddGroupe call only group the calls visually; they add no
            // scope or nesting to the definition.
            def.AddGroupe((int)myID.grChecks, Resources.Checks);
            {
                def.AddBool((int)myID.ulsCapacity, Resources.ULS, Resources.ULSTT, true);
                // The selection property starts as an empty CombiSelectTypeCmdProp; its list of
                // combinations is filled later by FromDRD or UpdateCombiSelectType.
                def.AddObject<CombiSelectTypeCmdProp>((int)myID.selectionTypeOfLoadCaseOrCombination, 
                                                        Resources.SelectionOfLimitState, 
                                                        Resources.SelectionOfLimitStateTT, 
                                                        new CombiSelectTypeCmdProp(), true);
                def.AddBool((int)myID.slsStress, Resources.SLSStress, null, true);
                def.AddBool((int)myID.slsCrack, Resources.SLSCrack, null, true);
                def.AddBool((int)myID.slsDeflection, Resources.SLSDeflection, null, true);
            }
            def.AddGroupe((int)myID.grCombination, Resources.Combination);
            {
                def.AddObject((int)myID.combinationRule, Resources.CombinationRule, Resources.CombinationRuleTT,
                                                new CombinationDataCmdProp
                                                    {
                                                        CombinationRule = new CombinationRule(),
                                                    },
                                                true);
            }            
        }

        /// <summary>
        /// Validates and adjusts properties visibility, list items,...
        /// </summary>
        internal override bool MyValidate(bool initialize, LibItemData data, IDRDEditorContext context, ValidateResult ret)
        {
            // Only the four boolean checks are passed to SetUnVisibility; the ULS choice travels
            // in the selection property's IsUls instead, and ToDRD copies that into UlsCapacity.
            ret.SetUnVisibility((int)myID.ulsCapacity);
            ret.SetUnVisibility((int)myID.slsStress);
            ret.SetUnVisibility((int)myID.slsCrack);
            ret.SetUnVisibility((int)myID.slsDeflection);            
            return true;
        }

        /// <summary>
        /// Reads/translates model data to CmdData
        /// </summary>
        public override void FromDRD(LibItemData libData, CombinationData data, IDRDEditorContext context)
        {
            // A null rule leaves the property's current content in place; otherwise the operation
            // id and the create-combination command guid are stored together with the rule.
            if (data.CombinationRule != null)
            {
                libData.WriteObject((int)myID.combinationRule, new CombinationDataCmdProp
                                                                    {
                                                                        CombinationRule = data.CombinationRule,
                                                                        OperationId = GetOperationID(libData),
                                                                        CommandId = DRDesignCmdTypes.CreateCombinationCommandGuid
                                                                    });
            }

            // FirstOrDefault yields a default pair when there is no project entry, so Value is
            // null and EC2 is used as the code type.
            var projectData = context.DataWs.ProjectData.FirstOrDefault();
            var drdCodeType = new CheckCombinationData(projectData.Value == null ? CodeType.EC2 : projectData.Value.CountryCode);
            if (drdCodeType.Combinations != null)
            {
                var combinations = GetCombiDict(drdCodeType.Combinations);
                // Keeps the stored choice if it is among the available keys, otherwise takes the
                // first enumerated key, and uses 0 for an empty list; e.g. keys {1, 2, 130} with
                // stored 5 give 1, and with stored 2 give 2.
                int actualType = combinations.Count > 0
                                ? combinations.Any(c => c.Key == data.PredefinedCheckCombination)
                                ? (combinations.FirstOrDefault(c => c.Key == data.PredefinedCheckCombination)).Key : combinations.FirstOrDefault().Key
                                : 0;
                libData.WriteObject((int)myID.selectionTypeOfLoadCaseOrCombination,
                                                                            new CombiSelectTypeCmdProp { CombiTypes = combinations, ActualCombiType = actualType, IsUls = data.UlsCapacity});
            }
        }

        /// <summary>
        /// Reads/translates CmdData to model data
        /// </summary>
        public override void ToDRD(CombinationData data, LibItemData libData, IDRDEditorContext context)
        {
            // Both object properties are read and dereferenced without null checks, so they must
            // hold objects when ToDRD runs.
            CombinationDataCmdProp combinationProp = libData.ReadObject<CombinationDataCmdProp>((int)myID.combinationRule);
            data.CombinationRule = combinationProp.CombinationRule;
            var combiSelect = libData.ReadObject<CombiSelectTypeCmdProp>((int)myID.selectionTypeOfLoadCaseOrCombination);
            data.PredefinedCheckCombination = combiSelect.ActualCombiType;
            data.UlsCapacity = combiSelect.IsUls;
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
        /// Replaces the whole selection, including any earlier ActualCombiType; the defaults select
        /// combination 1 with ULS on.
        /// </summary>
        public void UpdateCombiSelectType(LibItemData libData, List<OneDefinedTypeCheckCombination> combinations, int actualCombiType = 1, bool isUls = true)
        {
            var combiDict = GetCombiDict(combinations);
            libData.WriteObject((int)myID.selectionTypeOfLoadCaseOrCombination,
                                                                            new CombiSelectTypeCmdProp { CombiTypes = combiDict, ActualCombiType = actualCombiType, IsUls = isUls });
        }

        /// <summary>
        /// The key is the combination's integer value, and the flag is true for values below 128,
        /// so 3 maps to true and 130 to false; Dictionary.Add throws ArgumentException if two
        /// entries share a combination value.
        /// </summary>
        private Dictionary<int, Tuple<string, bool>> GetCombiDict(List<OneDefinedTypeCheckCombination> combinations)
        {
            var combiDict = new Dictionary<int, Tuple<string, bool>>();
            foreach (var combi in combinations)
            {
                combiDict.Add((int)combi.Combination, new Tuple<string, bool>(combi.CombinationName, (int)combi.Combination < 128));
            }
            return combiDict;
        }

        /// <summary>
        /// The integer values of these members are the property ids used in every Write and Read
        /// call, so reordering the members changes which id each property uses.
        /// </summary>
        public enum myID
        {
            grChecks,
            ulsCapacity,
            slsStress,
            slsCrack,
            slsDeflection,
            grCombination,
            combinationRule,
            selectionTypeOfLoadCaseOrCombination,
        }
    }
}
