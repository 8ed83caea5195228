/*
 * Answers the editor's parameter queries for items in the design data and supplies a few related
 * lookups and defaults. For a query, GetCommandParam picks a branch from the command GUID and
 * finds the first stored record (geometry, load or reinforcement) whose data has the matching type
 * and operation id. It then converts that record's raw data into typed command data through
 * myOwner.LibDataFactory and returns one property, chosen by the string in param.Value, as a
 * StringParam. The other public methods scan the same myWsData collections to list cross-sections
 * allowed for a haunch, decide whether inclined bars can be placed, and collect prestressing load
 * cases. The private helpers give a new wall or diaphragm the project's first concrete material
 * and a fallback outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Model2D;
using CI.CrossSection;
using CI.Material;
using SyneLin.WsLibCssService;
using SyneLin.WsLib;
using CI.Geometry2D;
using SyneLin.DRDesign.Data;
using SyneLin.GeometricItems;
using Unity;
using Unity.Lifetime;
using SyneLin.DRDesign.Calculator;
using CI.GraphicModel;
using CI.Presentation2D;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Data;
using SyneLin.DRDesignBuilder;
using CI.ServicesTypes;
using System.Windows.Media;
using SyneLin.DRDesignPresenter.Report;
using CI.Geometry3D;
using DRDModeler.Data;
using PrideZa.ReportTools;
using CI.SceneDrw2D;
using PrideZa.Translation;
using ParameterPageBase = GALVENO.Presenter.GraphicsWindow.ParameterPageBase;
using GALVENO.Presenter.GraphicsWindow;
using GALVENO.Presenter.GraphicsWindow.ParameterPage;
using GALVENO.Presenter.GraphicsWindow.ParameterPage.ViewModel;
using SyneLin.Controls.Controls2D;
using GALVENO.Presenter.GraphicsWindow.ParameterPageEditors.RepeatingControl;
using SyneLin.DRDesign.VirtualGeometry;
using SyneLin.WsBasicTypes;
using CI.EyeshotAdapter.Model3D;
using Visibility = SyneLin.GeometricItems.Visibility;
using DRDModeler.DRDPlugIn;
using DRDModeler.Properties;
using SyneLin.DRDesignPresenter.CheckCombinations.ViewModel;
using CI.EyeshotStarter.Graphics;
using Point = CI.Geometry3D.Point3D; 

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// One item of DR design
    /// </summary>
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
    {
        #region IDRDEditorItem Members
        
        /// <summary>
        /// Dispatches on commandGuid, finds the stored item with the given operation id, and
        /// returns the property named by param.Value as text. It returns null when no stored item
        /// matches or, in most branches, when the found item was made by a different command. A
        /// property name the branch does not handle throws NotImplementedException. A GUID outside
        /// the handled set, or a conversion that yields null, reaches the throw at the end.
        /// </summary>
        public StringParam GetCommandParam(Guid commandGuid, IntParam operationId, StringParam param)
        {
            // Every branch that follows has the same shape: look up by data type and operation id,
            // check CommandId, convert with ToDRD, then switch on param.Value.
            if (commandGuid.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
            {
                // Both conditions must hold: the stored Data has to be Member1DData and its
                // Control.OperationId has to equal operationId.Value. If several records match,
                // only the first in the dictionary's enumeration order is used.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is Member1DData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                // A record can hold Member1DData yet carry another CommandId; such a record is not
                // read and the caller receives null, as in the else branch below.
                if (guid.CompareTo(commandGuid) == 0)
                {
                    // The factory made for this GUID turns the stored raw data into typed command
                    // data. The "as" cast gives null on any other type, and the null check below
                    // then lets control fall to the final throw.
                    Member1DData member1DData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as Member1DData;
                    if (!(member1DData is null))
                    {
                        string value = param.Value;
                        // Two keys are handled here: "TrimMember" returns the trim value as text,
                        // "MasterMemberPatch" returns the master member path, and any other key
                        // throws.
                        if (!(value == "TrimMember"))
                        {
                            if (value == "MasterMemberPatch")
                            {
                                // A null or empty path returns null instead of an empty
                                // StringParam, so callers can treat "no master" as a missing
                                // value.
                                if (!string.IsNullOrEmpty(member1DData.MasterMemberPath))
                                {
                                    return new StringParam()
                                    {
                                        Value = member1DData.MasterMemberPath
                                    };
                                }

                                return null;
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else
                        {
                            // The ToString of the TrimMember value is returned; for a bool or enum
                            // this is its name, such as "True" or a member name.
                            return new StringParam()
                            {
                                Value = (member1DData.TrimMember).ToString()
                            };
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
            {
                // Line supports are looked up in the geometry collection in the same way as
                // members, matching LineSupportData and the operation id.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is LineSupportData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    LineSupportData lineSupportData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as LineSupportData;
                    if (!(lineSupportData is null))
                    {
                        string value = param.Value;
                        // Three enum- or bool-valued properties are exposed; each comes back as
                        // its ToString text, and any other key throws.
                        switch (value)
                        {
                            case "Direction":
                                return new StringParam()
                                {
                                    Value = (lineSupportData.Direction).ToString()
                                };
                            case "OnWallEdge":
                                return new StringParam()
                                {
                                    Value = (lineSupportData.OnWallEdge).ToString()
                                };
                            case "EdgePositionType":
                                return new StringParam()
                                {
                                    Value = (lineSupportData.EdgePositionType).ToString()
                                };
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
            {
                // Hangings are also stored in the geometry collection and found by HangingData
                // plus operation id.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is HangingData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    HangingData hangingData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as HangingData;
                    if (!(hangingData is null))
                    {
                        string value = param.Value;
                        switch (value)
                        {
                            case "IsSupport":
                                return new StringParam()
                                {
                                    Value = (hangingData.IsSupport).ToString()
                                };
                            // The parameter key "LiftingAnchorType" is served from the AnchorType
                            // property, so the key and the property name differ.
                            case "LiftingAnchorType":
                                return new StringParam()
                                {
                                    Value = (hangingData.AnchorType).ToString()
                                };
                            case "EdgePositionType":
                                return new StringParam()
                                {
                                    Value = (hangingData.EdgePositionType).ToString()
                                };
                            default:
                                throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0)
            {
                // Rectangular bearing plates expose only "EdgePositionType"; every other key
                // throws.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is RectBearingPlateData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    RectBearingPlateData rectBearingPlateData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as RectBearingPlateData;
                    if (!(rectBearingPlateData is null))
                    {
                        if (param.Value == "EdgePositionType")
                        {
                            return new StringParam()
                            {
                                Value = (rectBearingPlateData.EdgePositionType).ToString()
                            };
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
            {
                // Walls are found by WallData and operation id in the geometry collection.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is WallData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    WallData wallData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as WallData;
                    if (!(wallData is null))
                    {
                        // The same key as in the member branch, "MasterMemberPatch", is used here
                        // but is served from MasterComponentPath; a null or empty path returns
                        // null.
                        if (param.Value == "MasterMemberPatch")
                        {
                            if (!string.IsNullOrEmpty(wallData.MasterComponentPath))
                            {
                                return new StringParam()
                                {
                                    Value = wallData.MasterComponentPath
                                };
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
            {
                // Diaphragms support two keys, "MasterMemberPatch" and "ShapeCode"; anything else
                // throws.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is DiaphragmData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    DiaphragmData diaphragmData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as DiaphragmData;
                    if (!(diaphragmData is null))
                    {
                        string value = param.Value;
                        if (!(value == "MasterMemberPatch"))
                        {
                            if (value == "ShapeCode")
                            {
                                // ShapeCode is kept as a number and is cast to DiaphragmShapeCode
                                // so the name of the enum member is returned. A value with no
                                // named member would print as its number.
                                return new StringParam()
                                {
                                    Value = ((DiaphragmShapeCode) diaphragmData.ShapeCode).ToString()
                                };
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }
                        }
                        else
                        {
                            // As in the wall branch, the master path is read from
                            // MasterComponentPath and an empty path returns null.
                            if (!string.IsNullOrEmpty(diaphragmData.MasterComponentPath))
                            {
                                return new StringParam()
                                {
                                    Value = diaphragmData.MasterComponentPath
                                };
                            }

                            return null;
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0)
            {
                // Point supports are found in the geometry collection by PointSupportData and
                // operation id.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is PointSupportData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    PointSupportData pointSupportData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as PointSupportData;
                    if (!(pointSupportData is null))
                    {
                        if (param.Value == "EdgePositionType")
                        {
                            // The edge position is not held on the point support itself; it is
                            // read from its nested BearingPlateData.
                            return new StringParam()
                            {
                                Value = (pointSupportData.BearingPlateData.EdgePositionType).ToString()
                            };
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0)
            {
                // Fixing devices expose only "IsSupport", returned as the bool's text ("True" or
                // "False").
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is FixingDeviceData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    FixingDeviceData fixingDeviceData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as FixingDeviceData;
                    if (!(fixingDeviceData is null))
                    {
                        if (param.Value == "IsSupport")
                        {
                            return new StringParam()
                            {
                                Value = (fixingDeviceData.IsSupport).ToString()
                            };
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreatePointSupportDistributedCommandGuid) == 0)
            {
                // Distributed point supports handle "EdgePositionType" and
                // "IsPartiallyLoadedArea".
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is PointSupportDistributedData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    PointSupportDistributedData pointSupportDistributedData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as PointSupportDistributedData;
                    if (!(pointSupportDistributedData is null))
                    {
                        string value = param.Value;
                        // An unknown key passes both tests without returning, leaves the if/else
                        // and reaches the throw just below.
                        if (!(value == "EdgePositionType"))
                        {
                            if (value == "IsPartiallyLoadedArea")
                            {
                                return new StringParam()
                                {
                                    Value = (pointSupportDistributedData.IsPartiallyLoadedArea).ToString()
                                };
                            }
                        }
                        else
                        {
                            return new StringParam()
                            {
                                Value = (pointSupportDistributedData.EdgePositionType).ToString()
                            };
                        }
                        throw new NotImplementedException();
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateCombinationCommandGuid) == 0)
            {
                // Combinations are stored among the loads, not the geometry, and are matched by
                // CombinationData plus operation id.
                CalcCaseData calcCaseData = myWsData.Loads.Values.FirstOrDefault(w => w.Data is CombinationData && w.Control.OperationId == operationId.Value);
                if (calcCaseData == null)
                {
                    return null;
                }

                // Unlike the geometry and reinforcement branches, this branch does not compare the
                // record's CommandId with commandGuid before converting.
                DRDesignCmdData drd = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((CalcCaseData) calcCaseData).Data, null);
                CombinationData cmdData = drd as CombinationData;
                if (!(cmdData is null))
                {
                    // The checker is built for the project's design code and is used below to list
                    // the combinations allowed for each SLS check type.
                    CheckData checkData = new CheckData(myWsData.HeaderData.DesignCode);
                    string value = param.Value;
                    switch (value)
                    {
                        // Builds a comma-separated list of the load case ids in the combination
                        // rule. For items with CalcCaseId 1, 3 and 4 the text grows "1", then "1,
                        // 3", then "1, 3, 4". A missing rule or item list returns an empty string,
                        // not null.
                        case "LoadCases":
                        {
                            string text = string.Empty;
                            if (!((cmdData.CombinationRule is null) || (cmdData.CombinationRule.Items is null)))
                            {
                                foreach (CombinationItem combinationItem in cmdData.CombinationRule.Items)
                                {
                                    // The first id is written bare and each later id is appended
                                    // after ", ", so no leading separator appears.
                                    if (!string.IsNullOrEmpty(text))
                                    {
                                        text = $"{text}, {combinationItem.CalcCaseId}";
                                    }
                                    else
                                    {
                                        text = combinationItem.CalcCaseId.ToString();
                                    }
                                }
                            }

                            return new StringParam()
                            {
                                Value = text
                            };
                        }
                        // Returns the limit state label, taken from the ULS resource when
                        // UlsCapacity is set and from the SLS resource otherwise. If the stored
                        // predefined combination has a non-empty name in the manual-check
                        // catalogue, that name is appended after " - ".
                        case "CombiType":
                        {
                            string addText = cmdData.UlsCapacity ? DRDModeler.Properties.Resources.ULS : DRDModeler.Properties.Resources.SLS;
                            string result = string.Format("{0}", addText);
                            CheckCombinationData checkCombinationData = new CheckCombinationData(CodeType.ManualCheck);
                            // The stored PredefinedCheckCombination is an int, so each catalogue
                            // entry's enum is cast to int before comparing; no match leaves only
                            // the limit state label.
                            var manualCheckCombi = checkCombinationData.Combinations.Find(w => (int) w.PredefinedCheckCombination == cmdData.PredefinedCheckCombination);
                            if (!(manualCheckCombi is null))
                            {
                                if (!string.IsNullOrEmpty(manualCheckCombi.CombinationName))
                                {
                                    result += string.Format(" - {0}", manualCheckCombi.CombinationName);
                                }
                            }

                            return new StringParam()
                            {
                                Value = result
                            };
                        }
                        // All three keys give the same answer: "true" when the stored predefined
                        // combination is 128 or less, and "false" otherwise. For example, 128
                        // gives "true" and 129 gives "false".
                        case "AuxiliaryCombi":
                        case "BondModelCombi":
                        case "UlsStrengthCombi":
                            // These keys return lowercase "true"/"false" literals, while the bool
                            // ToString results in other branches are capitalised.
                            return new StringParam()
                            {
                                Value = cmdData.PredefinedCheckCombination <= 128 ? "true" : "false"
                            };
                        // This key always answers "true", whatever the combination holds.
                        case "AuxiliaryCombiTensionStiffeningModel":
                            return new StringParam()
                            {
                                Value = "true"
                            };
                        // The three SLS keys share one test: is the stored combination among those
                        // the design code allows for the matching check type?
                        case "StressLimitationCombi":
                        case "CrackWidthCombi":
                        case "CheckDeflectionCombi":
                        {
                            // "StressLimitationCombi" keeps the CheckStress default; the two other
                            // keys replace it with CrackWidth or Deflection.
                            CheckSLSType checkType = CheckSLSType.CheckStress;
                            if (value == "CrackWidthCombi")
                            {
                                checkType = CheckSLSType.CrackWidth;
                            }
                            else if (value == "CheckDeflectionCombi")
                            {
                                checkType = CheckSLSType.Deflection;
                            }

                            // A null list from the checker, or a list without the stored value,
                            // gives "false"; the stored int is compared with each enum value cast
                            // to int.
                            IEnumerable<PredefinedCheckCombination> combinations = checkData.GetCombinationAccCheckType(checkType);
                            return new StringParam()
                            {
                                Value = combinations != null && combinations.Any(c => (int) c == cmdData.PredefinedCheckCombination) ? "true" : "false"
                            };
                        }
                    }

                    // Reached by any combination key not handled in the switch; every handled case
                    // returns before this point.
                    throw new NotImplementedException();
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateReinfAroundOpeningCommandGuid) == 0)
            {
                // Openings with reinforcement around them are stored in the reinforcement
                // collection and found by ReinfAroundOpeningData plus operation id.
                ReinforData reinforData = myWsData.Reinforcements.Values.FirstOrDefault(w => w.Data is ReinfAroundOpeningData && w.Control.OperationId == operationId.Value);
                if (reinforData == null)
                {
                    return null;
                }
                Guid guid = reinforData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    ReinfAroundOpeningData drd = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((ReinforData) reinforData).Data, null) as ReinfAroundOpeningData;
                    if (!(drd is null))
                    {
                        // param.Value is not read in this branch: the only answer is whether a
                        // master device path is set, given as "True" when it is set and "False"
                        // when it is empty or null.
                        if (string.IsNullOrEmpty(drd.MasterDevicePath))
                        {
                            return new StringParam()
                            {
                                Value = "False"
                            };
                        }
                        else
                        {
                            return new StringParam()
                            {
                                Value = "True"
                            };
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateInclinedReinfBarCommandGuid) == 0)
            {
                // Inclined bars are also looked up among the reinforcements; only the
                // "InclinedReinfBarType" key is handled, and it returns the BarType text.
                ReinforData reinforData = myWsData.Reinforcements.Values.FirstOrDefault(w => w.Data is InclinedReinfBarData && w.Control.OperationId == operationId.Value);
                if (reinforData == null)
                {
                    return null;
                }
                Guid guid = reinforData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    InclinedReinfBarData inclinedReinfBarData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((ReinforData) reinforData).Data, null) as InclinedReinfBarData;
                    if (!(inclinedReinfBarData is null))
                    {
                        if (param.Value == "InclinedReinfBarType")
                        {
                            return new StringParam()
                            {
                                Value = (inclinedReinfBarData.BarType).ToString()
                            };
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
            {
                // Frame joints are stored in the geometry collection and are found by
                // FrameJointData plus operation id.
                GeomData geomData = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is FrameJointData && w.Control.OperationId == operationId.Value);
                if (geomData == null)
                {
                    return null;
                }
                Guid guid = geomData.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    FrameJointData frameJointData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) geomData).Data, null) as FrameJointData;
                    if (!(frameJointData is null))
                    {
                        // The joint's member list drives the "Ids" and "Names" answers. A null or
                        // empty list leaves the branch without returning, and control reaches the
                        // throw at the end of the method, even for the "Type" key.
                        IList<DRDesignCmdData> membersData = frameJointData.GetMembersData();
                        if (membersData != null && membersData.Count > 0)
                        {
                            string result = string.Empty;
                            string value = param.Value;
                            switch (value)
                            {
                                case "Ids":
                                    // Joins the members' operation ids with ", ", for example ids
                                    // 2 and 5 give "2, 5". Each element is cast to Member1DData
                                    // here, whereas "Names" reads the base DRDesignCmdData.
                                    foreach (Member1DData member1DData in membersData)
                                    {
                                        if (!string.IsNullOrEmpty(result))
                                        {
                                            result = string.Format("{0}, {1}", result, member1DData.OperationId.ToString());
                                        }
                                        else
                                        {
                                            result = member1DData.OperationId.ToString();
                                        }
                                    }

                                    // "Ids" leaves the switch and returns its joined text below;
                                    // "Names" and "Type" return from inside the switch.
                                    break;
                                case "Names":
                                    foreach (DRDesignCmdData drdData in membersData)
                                    {
                                        // The names are joined the same way: when the running text
                                        // is still empty the name replaces it, and otherwise it is
                                        // appended after ", ".
                                        result = !string.IsNullOrEmpty(result) ? string.Format("{0}, {1}", result, drdData.Name) : drdData.Name;
                                    }

                                    return new StringParam()
                                    {
                                        Value = result
                                    };
                                case "Type":

                                    return new StringParam()
                                    {
                                        Value = (frameJointData.FrameJointType).ToString()
                                    };
                                default:
                                    throw new NotImplementedException();
                            }

                            return new StringParam()
                            {
                                Value = result
                            };
                        }
                    }
                }
                else
                {
                    return null;
                }
            }
            else if (commandGuid.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0)
            {
                // Partially loaded areas are found in the geometry collection and expose only
                // "EdgePositionType".
                GeomData partiallyLoadedAreaParam = myWsData.Geometry.Values.FirstOrDefault(w => w.Data is PartiallyLoadedAreaData && w.Control.OperationId == operationId.Value);
                if (partiallyLoadedAreaParam == null)
                {
                    return null;
                }
                Guid guid = partiallyLoadedAreaParam.CommandId;
                if (guid.CompareTo(commandGuid) == 0)
                {
                    PartiallyLoadedAreaData partiallyLoadedAreaData = myOwner.LibDataFactory.CreateType(commandGuid).ToDRD(((GeomData) partiallyLoadedAreaParam).Data, null) as PartiallyLoadedAreaData;
                    if (!(partiallyLoadedAreaData is null))
                    {
                        if (param.Value == "EdgePositionType")
                        {
                            return new StringParam()
                            {
                                Value = (partiallyLoadedAreaData.EdgePositionType).ToString()
                            };
                        }
                        else
                        {
                            throw new NotImplementedException();
                        }
                    }
                }
                else
                {
                    return null;
                }
            }

            // Reached for any command GUID not listed above, and also when a branch found and
            // converted its item but did not return a value.
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Lists the ids of the cross-sections a haunch may use with actualCss: the current
        /// cross-section itself plus each one that CheckHaunchCrossSections accepts for the pair.
        /// The result follows the enumeration order of the cross-section dictionary and is empty
        /// when there are no cross-sections.
        /// </summary>
        public List<IntParam> AvailableCssForHaunch(int actualCss)
        {
            List<IntParam> result = new List<IntParam>();
            foreach (CrossSectionData crossSection in myWsData.CrossSections.Values)
            {

                // The id test comes first, so the current cross-section is added without calling
                // CheckHaunchCrossSections for it.
                if ((crossSection.Id == actualCss) || CheckHaunchCrossSections(actualCss, crossSection.Id))
                {
                    result.Add(new IntParam()
                    {
                        Value = crossSection.Id
                    });
                }

            }
            return result;
        }

        /// <summary>
        /// Reports whether the model has at least one place for an inclined bar: an opening whose
        /// shape is not a plain hole, any dapped end, or concave vertices in the 2D model. An empty
        /// geometry collection gives false.
        /// </summary>
        public bool GetInclinedBarAvailableMember()
        {
            var anyOpening = false;
            // Only geometry records created by the opening command are converted to OpeningData;
            // the loop stops at the first opening that qualifies.
            foreach (var drdDesignObject in myWsData.Geometry.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0))
            {
                var op = myOwner.LibDataFactory.CreateType(drdDesignObject.Value.CommandId).ToDRD(drdDesignObject.Value.Data, null) as OpeningData;
                // Openings with the Hole shape code are skipped; any other shape code sets the
                // flag.
                if (op is OpeningData openingData1) {if (openingData1.ShapeCode != (int) OpeningShapeCode.Hole) {
                    anyOpening = true;
                    break;
                } }
            }

            // A dapped end counts as soon as one exists; its data is not converted or checked.
            var any = myWsData.Geometry.Any(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateDappedEndCommandGuid) == 0);

            var anyConcave = false;
            // The concave vertices are computed from DRDesignModel2D only when at least one 1D
            // member exists; otherwise anyConcave stays false.
            if (myWsData.Geometry.Any(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0))
            {
                var concaverVertexes = InclinedReinfBarLibCmd.GetConcaverVertexes(DRDesignModel2D);
                // A null result or an empty vertex list both count as "no concave vertex".
                anyConcave = concaverVertexes != null && concaverVertexes.Count > 0;
            }

            return anyOpening || any || anyConcave;
        }

        /// <summary>
        /// Collects the ids of the load cases whose calculation case type is prestressing. It scans
        /// only records created by the load case command and returns an empty list when there are
        /// none.
        /// </summary>
        public IList<int> GetPrestressingLoadCases()
        {
            var result = new List<int>();
            var loadCases = myWsData.Loads.Where(w => w.Value.CommandId.CompareTo(DRDesignCmdTypes.CreateLoadCaseCommandGuid) == 0);
            foreach (var loadCase in loadCases)
            {
                // Each load record is converted through the factory for its own CommandId; a
                // result that is not LoadCaseData is skipped by the pattern test below.
                var drdData = myOwner.LibDataFactory.CreateType(loadCase.Value.CommandId).ToDRD(((CalcCaseData) loadCase.Value).Data, null) as LoadCaseData;
                if (drdData is LoadCaseData loadCaseData2) {if (loadCaseData2.CalcCaseType == CalcCaseType.LCC_Prestressing) {
                    // The id returned is that of the stored load record, not a value read from the
                    // converted data.
                    result.Add(loadCase.Value.Id);
                } }
            }

            return result;
        }



        #endregion

        // Pokusi se najit prvni beton, ktery je v tomto projektu a ten setne jako vychozi material
        private void SetDefaultWallData(WallData drdData)
        {
            // Does nothing when the data or the project data is null, so calling it on an
            // uninitialised editor is harmless.
            if ((drdData != null) && (myWsData != null))
            {
                // The first concrete material in the dictionary's enumeration order is used; with
                // no concrete material, MaterialName keeps its current value.
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.Concrete);

                if (materialData != null)
                {
                    // The material is referenced by "#" followed by its id, for example id 7 gives
                    // "#7".
                    drdData.MaterialName = "#" + materialData.Id;
                }

                // An outline with fewer than three segments is treated as unusable and is
                // replaced. A shape that already has three or more segments, as the one built here
                // does, is left unchanged on later calls.
                if ((drdData.GeneralShape == null) || (drdData.GeneralShape.Segments.Count < 3))
                {
                    // The fallback outline starts a polyline and adds line segments to (5, 0), (5,
                    // 3) and (0, 3), giving three segments in all.
                    drdData.GeneralShape = Polyline.StartPolyline(4);
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(5, 0));
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(5, 3));
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(0, 3));
                }
            }
        }

        /// <summary>
        /// Applies the same defaults to a diaphragm as SetDefaultWallData applies to a wall: the
        /// first concrete material, and the same fallback outline when the shape is missing or has
        /// fewer than three segments.
        /// </summary>
        private void SetDefaultDiaphragmData(DiaphragmData drdData)
        {
            if ((drdData != null) && (myWsData != null))
            {
                // If the project has no concrete material, the diaphragm's MaterialName is left
                // unchanged.
                MaterialData materialData = myWsData.Materials.Values.FirstOrDefault(m => m.IdMprl.Type == MaterialType.Concrete);

                if (materialData != null)
                {
                    drdData.MaterialName = "#" + materialData.Id;
                }

                // The same three-segment rule as for walls applies, so a default outline is built
                // only once and a second call keeps it.
                if ((drdData.GeneralShape == null) || (drdData.GeneralShape.Segments.Count < 3))
                {
                    drdData.GeneralShape = Polyline.StartPolyline(4);
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(5, 0));
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(5, 3));
                    drdData.GeneralShape.Segments.Add(Segment.LineSegment(0, 3));
                }
            }
        }
    }
}
