/*
 * Keeps this editor item's reinforcement and hanging-bar mandrel diameters in step with the code
 * setup, builds and caches the design setup, reports whether each kind of calculation result is
 * available, and prepares topology optimisation data for display. The mandrel update reads stored
 * workspace data, converts it to design objects, applies the setup's minimum diameter and writes
 * it back, adding a record for each changed item to the caller's list. The readiness checks all
 * ask the calculation controller for the model provider of the 2D design model. The topology
 * preparation fills four instance members (elements, element values, nodes and points) that are
 * replaced together only when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.DRDesign;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using GALVENO;
using GALVENO.Services.Setup.Concrete.Ec2;
using SyneLin.DRDesignCalculator;
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign.Data;
using GALVENO.Services.Setup.Concrete.ACI;
using SyneLin.DRDesignPresenter;
using AnalysisModel;
using CI.Geometry3D;
using Unity;


namespace DRDModeler.DRDPlugIn
{
    public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem
    {
        #region IDRDEditorItem Members

        #region Update Mandrel Diameter

        /// <summary>
        /// Walks every reinforcement and every geometry item created by the hanging command, and
        /// adds a record to addData for each one whose diameter changed. The return value is null
        /// on every path, so the caller gets its results through addData.
        /// </summary>
        private string UpdateMandrelDiameterAllReinforcement(List<WsDataRecord> addData)
        {
            // Reinforcement
            foreach (var reinfWs in DataWs.Reinforcements.Values)
            {
              // A non-null result means the diameter was changed and the converted data must be
              // written back; null means no change or an unsupported command type.
              SyneLin.DRDesign.Data.ReinforcementData reinfData = this.UpdateMandrelDiameter(reinfWs);
              if (reinfData != null)
              {
                  // The library item for the command converts the design object back to stored
                  // data, replacing reinfWs.Data.
                  ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(reinfWs.CommandId);
                  reinfWs.Data = itemLib.FromDRD(reinfData, null);
                  // An operation id is set only when the new data has no AddData.
                  if (reinfWs.Data.AddData == null)
                      itemLib.SetOperationID(reinfWs.Id, reinfWs.Data);
                  addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Remove, Id = reinfWs.Id, Type = "drdReinforcement", Value = reinfWs });
              }
            }

            // Hanging bars in holes
            foreach (var geomWs in DataWs.Geometry.Values.Where(c => c.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0))
            {
              // Hanging bars are handled here rather than in UpdateMandrelDiameter because they
              // live in Geometry, not in Reinforcements.
              ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(geomWs.CommandId);
              HangingData hanging = itemLib.ToDRD(geomWs.Data, null) as HangingData;
              // A diameter entered by the user is never overwritten.
              if (hanging != null && !hanging.UserDiameterOfMandrel)
              {
                double minDiameter = this.GetMinDiametermandrelBySetup(hanging);
                // The 1e-10 tolerance keeps values that differ only by rounding from being
                // rewritten and recorded.
                if (!minDiameter.IsEqual(hanging.DiameterOfMandrel, 1e-10))
                {
                  hanging.DiameterOfMandrel = minDiameter;
                  geomWs.Data = itemLib.FromDRD(hanging, null);
                  if (geomWs.Data.AddData == null)
                    itemLib.SetOperationID(geomWs.Id, geomWs.Data);
                  addData.Add(new WsDataRecord() { Action = WsDataRecordAction.Remove, Id = geomWs.Id, Type = "drdGeom", Value = geomWs });
                }
              }
            }
            return null;
        }

        /// <summary>
        /// Handles only group reinforcement bars and reinforcement around devices; any other
        /// command id returns null. For a supported type, it returns the converted object with the
        /// setup's minimum diameter applied, but only when the diameter was not set by the user and
        /// differs from that minimum by more than 1e-10.
        /// </summary>
        private SyneLin.DRDesign.Data.ReinforcementData UpdateMandrelDiameter(ReinforData reinfData)
        {
            if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateGroupReinfBarsCommandGuid) == 0)
            {
                ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(reinfData.CommandId);
                GroupReinfBarsData group = itemLib.ToDRD(reinfData.Data, null) as GroupReinfBarsData;
                // A group without a ReinforcementBar is skipped, because the diameter lives on
                // that bar.
                if (group != null && group.ReinforcementBar != null && !group.ReinforcementBar.UserDiameterOfMandrel)
                {
                    double minDiameter = this.GetMinDiametermandrelBySetup(group.ReinforcementBar);
                    if (!minDiameter.IsEqual(group.ReinforcementBar.DiameterOfMandrel, 1e-10))
                    {
                        group.ReinforcementBar.DiameterOfMandrel = minDiameter;
                        return group;
                    }
                }
            }
            else if (reinfData.CommandId.CompareTo(DRDesignCmdTypes.CreateReinfAroundDeviceCommandGuid) == 0)
            {
                ILibDataItem itemLib = myOwner.LibDataFactory.CreateType(reinfData.CommandId);
                ReinfAroundDeviceData reinfDevice = itemLib.ToDRD(reinfData.Data, null) as ReinfAroundDeviceData;
                if (reinfDevice != null && !reinfDevice.UserDiameterOfMandrel)
                {
                    double minDiameter = this.GetMinDiametermandrelBySetup(reinfDevice);
                    if (!minDiameter.IsEqual(reinfDevice.DiameterOfMandrel, 1e-10))
                    {
                        reinfDevice.DiameterOfMandrel = minDiameter;
                        return reinfDevice;
                    }
                }
            }
            return null;
        }

        #endregion //Update Mandrel Diameter

        /// <summary>
        /// The setup object is created once and cached in drdesignSetup, but every get re-applies
        /// the first code setup record to it through ToSM. Later edits to the stored setup
        /// therefore show up on the next read, on the same object.
        /// </summary>
        public IDRDSetup DRDesignSetup
        {
            get
            {
                // First() throws if CodeSetup is empty.
                WsLibData SMData = myWsData.CodeSetup.First().Value;
                CodeSetupItem item = myOwner.Container.Resolve<CodeSetupFactory>().CreateType(SMData.TypeId);

                if (drdesignSetup == null)
                {
                    drdesignSetup = new DRDSetup();
                    // The concrete setup type depends on the header's design code, chosen only
                    // when the cache is first built; changing the design code later does not
                    // replace it.
                    switch (myWsData.HeaderData.DesignCode)
                    {
                        case CodeType.EC2:
                            drdesignSetup.ConcreteSetup = new ConcSetupEc2();
                            break;
                        case CodeType.ACI:
                            drdesignSetup.ConcreteSetup = new ConcSetupACI();
                            break;
                        default:
                            // Design codes other than EC2 and ACI cannot produce a setup.
                            throw new NotImplementedException("DRDesignSetup");
                    }
                }

                // With no factory item for the type id, the cached setup is returned without
                // stored values applied.
                if (item != null)
                    item.ToSM(drdesignSetup, SMData.LibData);

                return drdesignSetup;
            }
        }

        /// <summary>
        /// A new factory item is resolved for the first code setup record on each read; nothing is
        /// cached.
        /// </summary>
        public CodeSetupItem CodeSetupItem
        {
            get
            {
                WsLibData loadData = myWsData.CodeSetup.First().Value;
                CodeSetupItem item = myOwner.Container.Resolve<CodeSetupFactory>().CreateType(loadData.TypeId);
                return item;
            }
        }

        /// <summary>
        /// The reverse of the DRDesignSetup getter: FromSM writes the given setup's values into the
        /// stored library data of the first code setup record.
        /// </summary>
        public void CorrectDRDesignSetup(IDRDSetup drdesignSetup)
        {
            WsLibData SMData = myWsData.CodeSetup.First().Value;
            CodeSetupItem item = myOwner.Container.Resolve<CodeSetupFactory>().CreateType(SMData.TypeId);
            if (item != null)
                item.FromSM(SMData.LibData, drdesignSetup);
        }

        /// <summary>
        /// Finds the first record of type "drdHeader" and copies its value into the workspace
        /// header, so header edits made through the recorder reach myWsData.
        /// </summary>
        private void WriteData_Check(string p, SyneLin.Common.WsDataRecorder_WriteType type, List<SyneLin.Common.WsDataRecord> data)
        {           
            WsDataRecord rec = data.Find(ob => ob.Type == "drdHeader");
            if (rec != null)
            {
               DRDHeaderData.Copy(rec.Value as DRDHeaderData, myWsData.HeaderData);
            }
        }

        /// <summary>
        /// Runs the check for a single calculation case and reports whether that case has a
        /// non-linear result. Returns false when the case id is unknown, when SetCheckResults
        /// fails, or when no result is produced.
        /// </summary>
        public BoolParam DRDesignResultsReady(IntParam calcCaseId)
        {
            DRCalcCase calcCase = this.GetCalcCase(calcCaseId.Value);
            if (calcCase != null)
            {
                Dictionary<int, DRCalcCase> checkCalcCases = new Dictionary<int, DRCalcCase>();
                checkCalcCases.Add(calcCase.Id, calcCase);

                // The model provider is passed as a delegate, so the dispatcher fetches it from
                // the calculation controller only when it needs it.
                CheckDispatcher check = new CheckDispatcher(
                    new CheckDispatcher.GetModelProvider(() =>
                    {
                        return this.CalcController.GetModelProvider(this.DRDesignModel2D, true);
                    }), this.DataWs, this.DRDesignSetup);
                if (check.SetCheckResults(checkCalcCases))
                {
                    // IDRResult
                    IDRDResultNonLinear drdResult = check.GetDRDResultForCalcCase(calcCase);
                    return new BoolParam() { Value = (drdResult != null) ? drdResult.HasResult : false };
                }
            }
            return new BoolParam() { Value = false };
        }

        /// <summary>
        /// True only when a linear result exists, it has data, and the 2D model has at least one
        /// active case; results with no active case count as not ready.
        /// </summary>
        public BoolParam DRDReinforcementDesignReady()
        {
            IResultProvider resultProvider = this.CalcController.GetModelProvider(this.DRDesignModel2D, true).ResultProvider;
            DRDResultLinear resultL = resultProvider.GetResultLinear();
            bool result = resultL != null && resultL.HasResult && this.DRDesignModel2D.Cases.Any((c) => { return c.IsActive; });
            return new BoolParam() { Value = result };
        }
        
        /// <summary>
        /// Uses the same rule as the linear check, applied to the topology optimisation result.
        /// </summary>
        public BoolParam DRDReinforcementDesignTopologyReady()
        {
            IResultProvider resultProvider = this.CalcController.GetModelProvider(this.DRDesignModel2D, true).ResultProvider;
            DRDResultTopologyOptimization resultL = resultProvider.GetResultTopologyOptimization();
            bool result = resultL != null && resultL.HasResult && this.DRDesignModel2D.Cases.Any((c) => { return c.IsActive; });
            return new BoolParam() { Value = result };
        }

        /// <summary>
        /// Uses the same rule as the linear check, applied to the non-linear topology optimisation
        /// result.
        /// </summary>
        public BoolParam DRDReinforcementDesignNonlinearTopologyReady()
        {
          IResultProvider resultProvider = this.CalcController.GetModelProvider(this.DRDesignModel2D, true).ResultProvider;
          DRDResultTopoNonlinearOptimization resultL = resultProvider.GetResultTopoNonlinearOptimization();
          bool result = resultL != null && resultL.HasResult && this.DRDesignModel2D.Cases.Any((c) => { return c.IsActive; });
          return new BoolParam() { Value = result };
        }

        /// <summary>
        /// Uses the same rule as the linear check, applied to the area optimisation result.
        /// </summary>
        public BoolParam DRDReinforcementDesignAreaReady()
        {
            IResultProvider resultProvider = this.CalcController.GetModelProvider(this.DRDesignModel2D, true).ResultProvider;
            DRDResultAreaOptimization resultL = resultProvider.GetResultAreaOptimization();
            bool result = resultL != null && resultL.HasResult && this.DRDesignModel2D.Cases.Any((c) => { return c.IsActive; });
            return new BoolParam() { Value = result };
        }

        /// <summary>
        /// Clears the area optimisation results through the controller with ClearAction.AREA; the
        /// other result kinds are cleared by their own actions.
        /// </summary>
        public void ClearAreaOptimizationResults()
        {
            this.CalcController.ChangeModelProvider(this.DRDesignModel2D, ClearAction.AREA, false);
        }

        public void ClearNonlinearTopologyOptimizationResults()
        {
            this.CalcController.ChangeModelProvider(this.DRDesignModel2D, ClearAction.TOPONL, false);
        }

        /// <summary>
        /// Builds per-element display values for the given parts. Each node's density is multiplied
        /// by the sign of the stress envelope at that node. Returns false, leaving the previous
        /// Topo members untouched, when parts, result or densityIndexes is null or there are no
        /// density indexes.
        /// </summary>
        private bool PrepareDataForTopologyPresenter(SyneLin.DRDesignCalculator.Result.DRDResultTopologyOptimization result, IList<MemberPart2D> parts, System.Windows.Media.Matrix matrix,
          IList<int> densityIndexes, bool onlyCheckedParts, TypeOfTopoResult resultType)
        {
          if (parts == null || result == null || densityIndexes == null || densityIndexes.Count == 0)
          {
            return false;
          }

          Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase> TopoFemValues = new Dictionary<int, CI.GraphicModel.Mesh.ElementValuesBase>();
          List<IAnalysisElemBase> TopoFemElements = new List<IAnalysisElemBase>();
          int index = 0;

                  // minimum density limit
                  double limitDensity = 0.020;
                  // Stresses are gathered from every density index, but densities are read only
                  // from the first one.
                  for (int i = 0; i < parts.Count; i++)
                  {
                      List<ResultElement2D> stresses = new List<ResultElement2D>();
                      for (int j = 0; j < densityIndexes.Count; j++)
                      {
                          IEnumerable<ResultElement2D> stressesPart = result.GetStresses2D(parts[i], densityIndexes[j]);
                          if (stressesPart != null)
                              stresses.AddRange(stressesPart);
                      }

                      Dictionary<int, ResultNode> densities = result.GetDensityNodes(parts[i], densityIndexes[0]).ToDictionary(it => it.NodeId, it => it);
                      if (densities == null)
                          continue;

                      IList<IFemElement2D> femPart;
                      result.AnalysisModel.MapStructuralElem2D.TryGetValue(parts[i].Id, out femPart);

                      // All FEM elements of a part go into TopoFemElements, even those later left
                      // out of TopoFemValues.
                      TopoFemElements.AddRange(femPart);

                      for (int j = 0; j < femPart.Count; j++)
                      {
                          IFemElement2D fem = femPart[j];

                          double val1 = densities[fem.IdNode0].GetValue(index);
                          double val2 = densities[fem.IdNode1].GetValue(index);
                          double val3 = densities[fem.IdNode2].GetValue(index);
                          // For a triangle, val4 repeats val1, so the four-value density test
                          // below still works with three nodes.
                          double val4 = val1;
                          if (fem.IsQuad4)
                              val4 = densities[fem.IdNode3].GetValue(index);

                          // An element is dropped only if every node density is below 0.020. For
                          // example, densities 0.01, 0.015, 0.005 and 0.01 drop the element, while
                          // changing one of them to 0.03 keeps it.
                          if ( !(val1.IsLesser(limitDensity, 1e-10) && 
                                 val2.IsLesser(limitDensity, 1e-10) && 
                                 val3.IsLesser(limitDensity, 1e-10) && 
                                 val4.IsLesser(limitDensity, 1e-10)) )
                          {
                              List<ResultElement2D> femStresses = stresses.Where(cea => cea.FeID == fem.ID).ToList();

                              // transform value for stress result
                              int val1sign = Math.Sign(GetStressEnvelopeForNode(resultType, fem.IdNode0, femStresses));
                              // Each node's sign is taken from the stress envelope at that node.
                              int val2sign = Math.Sign(GetStressEnvelopeForNode(resultType, fem.IdNode1, femStresses));
                              int val3sign = Math.Sign(GetStressEnvelopeForNode(resultType, fem.IdNode2, femStresses));
                              // A triangle reuses the first node's sign, so the all-zero test
                              // below still works with three nodes.
                              int val4sign = val1sign;
                              if (fem.IsQuad4)
                                  val4sign = Math.Sign(GetStressEnvelopeForNode(resultType, fem.IdNode3, femStresses));
                              // For Max or Min, an element whose nodes all have zero sign is left
                              // out. For Absolute it is kept with zero values.
                              if (!((resultType == TypeOfTopoResult.Max || resultType == TypeOfTopoResult.Min) && (val1sign == 0 && val2sign == 0 && val3sign == 0 && val4sign == 0)))
                              {
                                  var v = new CI.GraphicModel.Mesh.ElementValues();
                                  // The signed value keeps the density's size and takes the stress
                                  // direction. For example, density 0.5 with a negative envelope
                                  // gives -0.5, and with a zero envelope gives 0.
                                  v[0] = new CI.GraphicModel.Mesh.NodeValue(fem.IdNode0, val1sign * val1);
                                  v[1] = new CI.GraphicModel.Mesh.NodeValue(fem.IdNode1, val2sign * val2);
                                  v[2] = new CI.GraphicModel.Mesh.NodeValue(fem.IdNode2, val3sign * val3);
                                  if (fem.IsQuad4)
                                  {
                                      v[3] = new CI.GraphicModel.Mesh.NodeValue(fem.IdNode3, val4sign * val4);
                                  }

                                  // Add throws if an element id is already present, for example
                                  // when two parts map to the same element.
                                  TopoFemValues.Add(fem.ID, v);
                              }
                          }
                      }
                  }

                  Dictionary<int, IPoint3D> TopoNodes = null;
                  Dictionary<int, IPoint3D> TopoPoints = null;
                  if (matrix.IsIdentity)
          {
            // Nodes are keyed by their model item Id and vertices by their vertex ID; ToDictionary
            // throws on duplicate ids.
            TopoNodes = result.AnalysisModel.Nodes.ToDictionary((IPoint3D n) => (n as CI.DataModel.IModelItem).Id, (n)=> { return n; });
            TopoPoints = result.AnalysisModel.Vertices.ToDictionary<IVertex, int, IPoint3D>((IVertex n) => n.ID, (n) => { return n; });
          }
          else
          {
            Func<IPoint3D, IPoint3D> MatrixToD = (IPoint3D n) => n;
            TopoNodes = result.AnalysisModel.Nodes.ToDictionary((IPoint3D n) => (n as CI.DataModel.IModelItem).Id, MatrixToD);
            TopoPoints = result.AnalysisModel.Vertices.ToDictionary((IPoint3D n) => (n as IVertex).ID, MatrixToD);
          }

          // All four members are replaced only after the whole build succeeds.
          this.TopoFemElements = TopoFemElements;
          this.TopoFemValues = TopoFemValues;
          this.TopoNodes = TopoNodes;
          this.TopoPoints = TopoPoints;

          return true;

        }

        /// <summary>
        /// Takes the sum of the two main stress values at the node for each element result and
        /// keeps the envelope chosen by resultType. The search starts at 0, so Max never goes below
        /// 0 and Min never goes above 0. For example, sums 3 and -5 give Max 3, Min -5 and Absolute
        /// -5, with the sign kept. An empty list gives 0.
        /// </summary>
        private double GetStressEnvelopeForNode(TypeOfTopoResult resultType, int femIdNode, List<ResultElement2D> femStresses)
        {
          double value = 0;

          for (int i = 0; i < femStresses.Count; i++)
          {
            // Looks up the result node matching the FEM node id inside each element result.
            ResultElement2DNode node = femStresses[i].ResultNodes.FirstOrDefault(crn => crn.IdNode == femIdNode);
            MainValues tensors = ResultElement2DTools.TransformStressToMainValues(node.GetValue(0), node.GetValue(1), node.GetValue(2));
            double val = tensors.Val1 + tensors.Val2;

            switch (resultType)
            {
              case TypeOfTopoResult.Max:
                if (val.IsGreater(value, 1e-10))
                {
                  value = val;
                }
                break;

              case TypeOfTopoResult.Min:
                if (val.IsLesser(value, 1e-10))
                {
                  value = val;
                }
                break;

              case TypeOfTopoResult.Absolute:
                // The comparison is by size, but the signed value is stored, so the caller's
                // Math.Sign still reflects the stress direction.
                if (Math.Abs(val).IsGreater(Math.Abs(value), 1e-10))
                {
                  value = val;
                }
                break;
            }
          }
          return value;
        }
        #endregion //IDRDEditorItem Members

    }
}
