/*
 * Builds drawing scenes and adjusts incoming workspace records for a 2D structural model made of
 * members, reinforcement bars, supports and loads. The bill-of-material path loads bar view models
 * and draws a scheme scene. It then stacks one labelled block per bar onto that scene and renames
 * block layers from the bar data. The write-correction path walks the incoming records in a fixed
 * order: deletions, then updates, then inserts. Deletions queue deletion records for dependent
 * geometry, reinforcement and loads into addData; updates and inserts rewrite the decoded item
 * data in place or queue further update records. Several steps read and change the shared myWsData
 * collections, and a non-empty string returned from a check stops the correction pass.
 */
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using DRDModeler.Properties;
using SyneLin.Common;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Data;
using SyneLin.DRDesignPresenter;
using SyneLin.WsLib;
using System;
using System.Collections.Generic;
using System.Linq;
using DRDesignPresenter = SyneLin.DRDesignPresenter;
using GiCL2D = CI.GiCL2D;

namespace DRDModeler.DRDPlugIn
{
	/// <summary>
	/// Implementation of IDRDEditorItem
	/// </summary>
	public partial class DRDEditorItem : SyneLin.DRDesignDRModel2DClearSript.IScriptExecutionContext, IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository
	{
        /// <summary>
        /// Returns one scene holding the bill-of-material scheme, with every bar scene from the BOM
        /// list stacked onto it and labelled. Layer names are set from the prepared bar view
        /// models.
        /// </summary>
        public Scene2D BillOfMaterialSceneDXF(IDRModel2D model2D, BOMSetupData bomSetupData, DRDDrawingSetup dRDDrawingSetup, DRDesignPresenter.PaletteSettingData paletteSetting)
        {
            // Presenter settings for the scheme: grid, loads, cut lines, reinforcement, supports,
            // solver data and local axes are all off, and no item is marked as current (id -1,
            // empty command id). The palette is passed as a new PaletteSettingData built from the
            // caller's one, and the export type is Dxf.
            DRDesignPresenter.DRModel2DPresenterSetup drmodel2DPresSetup = new DRDesignPresenter.DRModel2DPresenterSetup()
            {
                DrawGrid = false,
                DrawInputLoad = false,
                DrawCutLine = false,
                DrawReinforcement = false,
                DrawSupports = false,
                DrawSolverData = false,
                ActualItemId = -1,
                ActualItemCommandId = Guid.Empty,
                TypeIdentStr = "drdBOM",
                LabelModelItemName = false,
                PaletteSetting = new SyneLin.DRDesignPresenter.PaletteSettingData(paletteSetting),
                FillRegion = true,
                DrawLcs = false,
                BarEndsDrawingType = DRDesignPresenter.BarEndsDrawingType.AllBarEndDrawing,
                ExportType = DRDesignPresenter.ExportType.Dxf
            };
 
            var p2D = new CI.Common.UnitConverters.PLConverter();
            var pointPresentationUnit = p2D;
           // The same prepared list feeds both the BOM table and the layer renaming, so bars in
           // the scenes can be matched back to their view models.
           var allReinfVM = HelperBOM.LoadAndPrepareReinforcementData(model2D);

            // Gives one entry per bar group, each with its own Scene plus the Index, DiameterName,
            // LengthString and NumInGroup used for the label below.
            var reinfList = BOMTablesHTML.GetBOMReinforcement(allReinfVM, string.Empty, model2D, drmodel2DPresSetup);

            var presenter = new DRDesignPresenter.DRModel2DPresenter.DRModel2DPresenter_BOMScheme(model2D, drmodel2DPresSetup, 0, 700);
            // Base scene; each bar block is added beyond its current Top edge in the loop.
            Scene2D all = presenter.PresentBOMScheme();

            foreach (var elm in reinfList)
            {
                // Renamed before the label block is added. The label's text item carries no tag,
                // so the later recursive pass over `all` leaves it unnamed.
                RenameLayers(elm.Scene, allReinfVM);                              

                Scene2D labelScene = new Scene2D();

                // Label text is index, diameter with the Φ sign, the length text, the text that
                // the converter returns for the "signOnly" parameter, and the group count followed
                // by the resource word. Example: index 3, diameter "12", length "2.40" and count 4
                // give "3 - Φ12 - 2.40 <unit> - 4 <word>".
                var txt = elm.Index + " - Φ" + elm.DiameterName + " - " + elm.LengthString + " " + ((StraightConverter)pointPresentationUnit).Convert(0.0, typeof(double), "signOnly", null) + " - " + elm.NumInGroup + " " + Resources.RebarNumber;
                labelScene.AddText(txt, presenter.LabelTextHeightDXF, new System.Windows.Point(0, 0), 0, Scene2D.TextAlign.LeftBottom, null, null);

                // The label is placed 0.2 beyond the Bottom edge of the bar scene and carries the
                // name "label". Example: a bar scene with Bottom 5.0 gets its label at y = 5.2.
                elm.Scene.AddBlockInsert(labelScene, 1, 0, new System.Windows.Point(0, elm.Scene.Bounds.Bottom + 0.2), string.Empty, null, "label");

                // The insert point is offset by the block's own Bottom so that the 0.5 gap is
                // measured from the block's edge rather than its origin. Example: all.Bounds.Top =
                // 10 and elm.Scene.Bounds.Bottom = 3 give y = 10 - 3 - 0.5 = 6.5. The offset is
                // read afresh from all.Bounds on each pass.
                all.AddBlockInsert(elm.Scene, 1, 0, new System.Windows.Point(0, (all.Bounds.Top - elm.Scene.Bounds.Bottom) - 0.5), string.Empty, null);
            }

            // Second pass over the full scene: it names scheme blocks tagged with bars and
            // descends into untagged blocks, which include the bar blocks inserted above.
            RenameLayers(all, allReinfVM);

            return all;
        }

        /// <summary>
        /// Sets the layer name of each tagged block insert from the matching bar view model, giving
        /// "GeometryNumber - trimmed bar name". It recurses only into blocks whose Tag is null. A
        /// tagged block is renamed but its contents are not visited.
        /// </summary>
        private void RenameLayers(Scene2D scene, List<SeparateBarVM> allReinfVM)
        {
            foreach (var item in scene.SceneItems)
            {
                if (item.Tag != null)
                {
                    //1. model
                    SeparateBarVM m;
                    // First match is by object identity between the view model's bar and the
                    // item's tag. This only matches when the tag is the very instance the view
                    // models were built from.
                    if ((m = allReinfVM.Find(cll => { return object.ReferenceEquals(cll.Reinf2D, item.Tag as IBaseBar2D); })) != null && item is Scene2D.BlockInsert)
                    {
                        (item as Scene2D.BlockInsert).LayerName = m.GeometryNumber + " - " + GetTrimmedName(m.Reinf2D.Name);
                    }
                    //2. model
                    else if (item.Tag is IReinforcement2D)
                    {
                        // Fallback match by reinforcement id for tags that are reinforcement
                        // objects but not the same instance. If this match also fails, the bar's
                        // own full name becomes the layer name.
                        if ((m = allReinfVM.Find(clm => { return clm.ReinfMember.ReinforcementId == (item.Tag as IBaseBar2D).Id; })) != null && item is Scene2D.BlockInsert)
                        {
                            (item as Scene2D.BlockInsert).LayerName = m.GeometryNumber + " - " + GetTrimmedName(m.Reinf2D.Name);
                        }
                        else if (item is Scene2D.BlockInsert)
                        {
                            (item as Scene2D.BlockInsert).LayerName = (item.Tag as IBaseBar2D).Name;
                        }
                    }
                }
                else if (item is Scene2D.BlockInsert && (item as Scene2D.BlockInsert).Block != null)
                {
                    // Untagged blocks can hold tagged items further down, so the same rules apply
                    // recursively inside them.
                    RenameLayers((item as Scene2D.BlockInsert).Block, allReinfVM);
                }
            }
        }

        /// <summary>
        /// Cuts the name at its last hyphen and trims trailing spaces. Example: "Bar 7 - 12" gives
        /// "Bar 7". A name with no hyphen, or whose only hyphen is its first character (idx 0), is
        /// returned unchanged.
        /// </summary>
        private string GetTrimmedName(string name)
        {
            var idx = name.LastIndexOf("-");
            if (idx > 0)
            {
                return name.Substring(0, idx).TrimEnd();
            }
            else
            {
                return name;
            }
        }

        /// <summary>
        /// Runs after geometry records are written. It drops the cached style dictionary if any
        /// record in the batch has type "drdCss", then regenerates the whole design and allows a
        /// zoom-all.
        /// </summary>
        private void WriteData_Geometry(string p, WsDataRecorder_WriteType type, List<WsDataRecord> data)
        {
            //Read Css for 2D model again
            if (data.Find(v => v.Type == "drdCss") != null)
            {
                // Cleared before the full regeneration below, so the cached value from before this
                // write is not used by it.
                myCssDictionary = null;
            }

            FullRegenerateDRDesign();
            myCanZoomAll = true;
        }   

        /// <summary>
        /// Adjusts a batch of geometry records before they are applied and appends any follow-up
        /// records to addData. It returns null when the batch may go ahead. A non-empty string from
        /// any wall, diaphragm or opening check returns at once and skips the remaining records.
        /// The two special idCorrect values hand the whole batch to their own routines instead.
        /// </summary>
        private string WriteCorrectData_Geometry(string idCorrect, List<WsDataRecord> data, List<WsDataRecord> addData)
        {
            if (!string.IsNullOrEmpty(idCorrect) && idCorrect.Equals("UpdateInternalForces"))
            {
                return UpdateInternalForces(addData);
            }
            else if (!string.IsNullOrEmpty(idCorrect) && idCorrect.Equals("UpdateInclinatedBar"))
            {
                return UpdateInclinatedBar(addData);
            }

            //delete all depend item / reinforcement / loads
            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Delete))
            {
                // Looks up the stored geometry being deleted. Frame joints first need their own
                // member data removed before the general dependency deletion.
                var g = myWsData.Geometry.Values.FirstOrDefault((gg) => { return gg.Id == item.Id; });
                if (g != null)
                {
                    if (g.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
                    {
                        //delete physcal members in frame joint
                        DeleteFrameJointData(addData, item.Id);
                    }
                }

                bool checkSameType = false;
                // Internal forces are moved to another support instead of deleted only when the
                // caller asked for "DeleteBeam_ReconnectInternalForces".
                bool canReconnectIntForces = (!string.IsNullOrEmpty(idCorrect) && idCorrect.Equals("DeleteBeam_ReconnectInternalForces"));
                DeleteDependObject(addData, item.Id, checkSameType, canReconnectIntForces);
            }

            // Runs after all deletions are queued and before updates are handled, so updates see
            // the state left by the deletions.
            UpdateItemsAfterDeleting(data, addData);

            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Update))
            {
                var geomData = item.Value as GeomData;
                if (geomData != null)
                {
                    // Plane structure (wall, diaphragm)
                    if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateWallCommandGuid) == 0)
                    {
                        // A non-empty result from this check rejects the whole batch, so
                        // line-support stiffness is only updated for walls that pass.
                        string modifyResult = CheckReinfDependsOnModifyWall(item, geomData);
                        if (!string.IsNullOrEmpty(modifyResult))
                        {
                            return modifyResult;
                        }

                        UpdateLineSupportStiffness(geomData, addData);
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateDiaphragmCommandGuid) == 0)
                    {
                        string modifyResult = CheckReinfDependsOnModifyDiaphragm(item, geomData);
                        if (!string.IsNullOrEmpty(modifyResult))
                        {
                            return modifyResult;
                        }

                        UpdateLineSupportStiffness(geomData, addData);
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
                    {
                        //missing haunch section - default equal to section
                        ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        // The member is decoded to its typed form, adjusted, and written back into
                        // geomData.Data with UpdateLibItemData. The same decode-edit-write pattern
                        // is used by the branches below.
                        var member1D = drdItem.ToDRD(geomData.Data, null) as Member1DData;
                        if (member1D != null)
                        {
                            // The haunch section is reset to the main section when it is empty or
                            // when the two sections fail the compatibility check. Example: section
                            // "12", haunch "" becomes haunch "12".
                            if (String.IsNullOrEmpty(member1D.HaunchCrossSectionName) || !CheckHaunchCrossSections(ParseID(member1D.CrossSectionName), ParseID(member1D.HaunchCrossSectionName)))
                            {
                                member1D.HaunchCrossSectionName = member1D.CrossSectionName;
                                drdItem.UpdateLibItemData(geomData.Data, member1D, null);
                            }

                            UpdateLineSupportStiffness(geomData, addData);
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateOpeningCommandGuid) == 0)
                    {
                        string modifyResult = CheckReinfDependsOnModifyOpening(item, geomData);
                        if (!string.IsNullOrEmpty(modifyResult))
                        {
                            return modifyResult;
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0)
                    {
                        //update eccentricity of point support on bearing plate
                        ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        // Eccentricity on the bearing plate is limited to half the plate width.
                        // Supports with zero eccentricity (within 1e-06) are left alone.
                        var pt = drdItem.ToDRD(geomData.Data, null) as PointSupportData;

                        if (pt != null && !GiCL2D.Extension.IsZero(pt.EccOnBearingPlate, 1e-06))
                        {
                            //1. Get width of bearing plate for current "point support"
                            var bearingPlateWidth = double.NaN;
                            // The width comes either from the support's own new plate or from a
                            // separate bearing plate geometry item referenced through
                            // MasterComponentPath. If neither applies, the width stays NaN and no
                            // clamping is done.
                            if (pt.CreateNewBearingPlate)
                            {
                                bearingPlateWidth = pt.BearingPlateData != null ? pt.BearingPlateData.Width : double.NaN;
                            }
                            else if (DRDesignTemplatesTools.IsBearingPlateByOperationArg(pt.MasterComponentPath))
                            {
                                int bearingPlateId = DRDesignTemplatesTools.ParseBearingPlateOperationId(pt.MasterComponentPath);
                                GeomData bearingPlate = myWsData.Geometry.Values.FirstOrDefault((g) => { return g.Id == bearingPlateId; });
                                if (bearingPlate != null)
                                {
                                    var bpData = myOwner.LibDataFactory.CreateType(bearingPlate.CommandId).ToDRD(bearingPlate.Data, null) as RectBearingPlateData;
                                    if (bpData != null)
                                    {
                                        bearingPlateWidth = bpData.Width;
                                    }
                                }
                            }

                            // Example: width 300 and eccentricity -200 exceed 150, so the
                            // eccentricity becomes -1 * 300 / 2 = -150. An eccentricity of 140 is
                            // kept.
                            if (!double.IsNaN(bearingPlateWidth) && GiCL2D.Extension.IsGreater(Math.Abs(pt.EccOnBearingPlate), bearingPlateWidth / 2.0, 1e-06))
                            {
                                pt.EccOnBearingPlate = Math.Sign(pt.EccOnBearingPlate) * bearingPlateWidth / 2.0;
                                drdItem.UpdateLibItemData(geomData.Data, pt, null);
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
                    {
                        //Update Line support data if using default stiffness
                        ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        var lns = drdItem.ToDRD(geomData.Data, null) as LineSupportData;
                        if (lns != null)
                        {
                            // Written back when default stiffness values were changed or when the
                            // Y flag is set.
                            if (UpdateDefaultLineSupportStiffness(lns) || lns.Y)
                            {
                                drdItem.UpdateLibItemData(geomData.Data, lns, null);
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateRectBearingPlateCommandGuid) == 0)
                    {
                        //need change value in point support, can't modify ecc bearing plate which is depended by point support - modify bearing plate

                        var drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        // When a bearing plate changes, any point support or point load placed on
                        // it may now lie outside the new width. Those items are clamped here and
                        // queued as update records, because they are not part of the incoming
                        // batch.
                        var bp = drdItem.ToDRD(geomData.Data, null) as RectBearingPlateData;
                        if (bp != null)
                        {
                            // Only supports that use an existing plate whose id in
                            // MasterComponentPath equals this record's id are considered, and only
                            // when their non-zero eccentricity exceeds half the new width.
                            foreach(var pid in myWsData.Geometry.Values.Where(g => g.CommandId.CompareTo(DRDesignCmdTypes.CreatePointSupportCommandGuid) == 0))
                            {
                                var drdIt = myOwner.LibDataFactory.CreateType(pid.CommandId);
                                var ptData = drdIt.ToDRD(pid.Data, null) as PointSupportData;
                                if (ptData != null && !ptData.CreateNewBearingPlate && DRDesignTemplatesTools.IsBearingPlateByOperationArg(ptData.MasterComponentPath)
                                    && DRDesignTemplatesTools.ParseBearingPlateOperationId(ptData.MasterComponentPath) == item.Id
                                    && !GiCL2D.Extension.IsZero(ptData.EccOnBearingPlate, 1e-06) && GiCL2D.Extension.IsGreater(Math.Abs(ptData.EccOnBearingPlate), bp.Width / 2.0, 1e-06))
                                {
                                    ptData.EccOnBearingPlate = Math.Sign(ptData.EccOnBearingPlate) * bp.Width / 2.0;
                                    // The stored item in myWsData is replaced with freshly encoded
                                    // data and the same object is sent in the update record. After
                                    // clamping, the value no longer exceeds half the width, so a
                                    // second visit finds nothing to change.
                                    pid.Data = drdIt.FromDRD(ptData, null);

                                    addData.Add(new WsDataRecord()
                                    {
                                        Action = WsDataRecordAction.Update,
                                        Id = pid.Id,
                                        Type = "drdGeom",
                                        Value = pid
                                    });
                                }
                            }

                            // Point loads are reached through each load's impulse ids. An impulse
                            // listed by more than one load is clamped on its first visit and
                            // passes the width test unchanged on later visits, so it is queued
                            // once.
                            foreach (var p in myWsData.Loads.Values)
                            {
                                foreach (var impulseId in p.LoadImpulses)
                                {
                                    var impulse = myWsData.LoadImpulses.Values.FirstOrDefault((v) => v.Id == impulseId);
                                    if (impulse != null)
                                    {
                                        if (impulse.CommandId.CompareTo(DRDesignCmdTypes.CreatePointLoadCommandGuid) == 0)
                                        {                                           
                                            var drdLItem = myOwner.LibDataFactory.CreateType(impulse.CommandId);                                                                   
                                            var pLd = drdLItem.ToDRD(impulse.Data, null) as PointLoadData;
                                            // Unlike the support scan, there is no zero test here,
                                            // but a zero eccentricity can never exceed half of a
                                            // non-negative width.
                                            if (pLd != null && !String.IsNullOrEmpty(pLd.MasterDevicePath) && DRDesignTemplatesTools.IsBearingPlateByOperationArg(pLd.MasterDevicePath) && DRDesignTemplatesTools.ParseBearingPlateOperationId(pLd.MasterDevicePath) == item.Id && GiCL2D.Extension.IsGreater(Math.Abs(pLd.EccOnBearingPlate), bp.Width / 2.0, 1e-06))
                                            {
                                                pLd.EccOnBearingPlate = Math.Sign(pLd.EccOnBearingPlate) * bp.Width / 2.0;
                                                impulse.Data = drdLItem.FromDRD(pLd, null);

                                                addData.Add(new WsDataRecord()
                                                {
                                                    Action = WsDataRecordAction.Update,
                                                    Id = impulse.Id,
                                                    Type = "drdLoadImpulses",
                                                    Value = impulse
                                                });
                                            }
                                        }                                      
                                    }
                                }
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
                    {
                        //missing mandrel diameter - default equal to min diametr
                        ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        var hangingData = drdItem.ToDRD(geomData.Data, null) as HangingData;
                        if (hangingData != null)
                        {
                            // Only a mandrel diameter not set by the user follows the setup
                            // minimum. It is rewritten when it differs by more than 1e-10.
                            if (!hangingData.UserDiameterOfMandrel)
                            {
                                var minMandrelValue = GetMinDiametermandrelBySetup(hangingData);
                                if (!GiCL2D.Extension.IsEqual(minMandrelValue, hangingData.DiameterOfMandrel, 1e-10))
                                {
                                    hangingData.DiameterOfMandrel = minMandrelValue;
                                    drdItem.UpdateLibItemData(geomData.Data, hangingData, null);
                                }
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
                    {
                        var newData = geomData.Data;

                        // The new data is compared with the geometry still stored in myWsData,
                        // which still holds the state before this update.
                        var oldGeomData = myWsData.Geometry.Values.FirstOrDefault((g) => { return g.Id == geomData.Id; });

                        if (oldGeomData != null)
                        {
                            // A positive id means a member went from active to inactive. Objects
                            // depending on that member are deleted with checkSameType set to true,
                            // and internal forces are not reconnected.
                            int changedActiveMemberId = GetChangedActiveMemberOnFrameJoint(oldGeomData.Data, newData);
                            if (changedActiveMemberId > 0)
                            {
                                bool checkSameType = true;
                                DeleteDependObject(addData, changedActiveMemberId, checkSameType, false);
                            }
                        }


                        // Runs whether or not a member was deactivated.
                        UpdateFrameJointData(geomData, addData);                        
                    }

                }
            }

            // Add - Update Line support data if using default stiffness
            foreach (var item in data.Where(i => i.Action == WsDataRecordAction.Insert))
            {
                var geomData = item.Value as GeomData;
                if (geomData != null)
                {
                    if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateMember1DCommandGuid) == 0)
                    {                        
                        // New 1D members need no correction on insert.
                        continue;                        
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateLineSupportCommandGuid) == 0)
                    {
                        //Update id to data
                        ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                        var lns = drdItem.ToDRD(geomData.Data, null) as LineSupportData;
                        if (lns != null)
                        {
                            // A new line support receives its record id as OperationId. This
                            // change is written back together with the stiffness defaults, under
                            // the same condition as in the update branch.
                            lns.OperationId = item.Id;
                            if (UpdateDefaultLineSupportStiffness(lns) || lns.Y)
                            {
                                drdItem.UpdateLibItemData(geomData.Data, lns, null);
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateHangingCommandGuid) == 0)
                    {
                        if (!string.IsNullOrEmpty(idCorrect) && (idCorrect.Equals("Add-NewHanging") || idCorrect.Equals("Add-NewHangingLoadTransfer")))
                        {
                            // The IsSupport flag is true for the plain "Add-New..." value and
                            // false for the "...LoadTransfer" value. It is written back only when
                            // it differs from the current flag. The fixing-device and
                            // partially-loaded-area branches follow the same rule.
                            bool setValue = idCorrect.Equals("Add-NewHanging");
                            ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                            var hangingData = drdItem.ToDRD(geomData.Data, null) as HangingData;
                            if (hangingData != null && (hangingData.IsSupport != setValue))
                            {
                                hangingData.IsSupport = setValue;
                                drdItem.UpdateLibItemData(geomData.Data, hangingData, null);                                
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFixingDeviceCommandGuid) == 0)
                    {
                        if (!string.IsNullOrEmpty(idCorrect) && (idCorrect.Equals("Add-NewFixingDevice") || idCorrect.Equals("Add-NewFixingDeviceLoadTransfer")))
                        {
                            bool setValue = idCorrect.Equals("Add-NewFixingDevice");
                            ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                            var fixingData = drdItem.ToDRD(geomData.Data, null) as FixingDeviceData;
                            if (fixingData != null && (fixingData.IsSupport != setValue))
                            {
                                fixingData.IsSupport = setValue;
                                drdItem.UpdateLibItemData(geomData.Data, fixingData, null);
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreatePartiallyLoadedAreaCommandGuid) == 0)
                    {
                        if (!string.IsNullOrEmpty(idCorrect) && (idCorrect.Equals("Add-NewPartiallyLoadedArea") || idCorrect.Equals("Add-NewPartiallyLoadedAreaLoadTransfer")))
                        {
                            bool setValue = idCorrect.Equals("Add-NewPartiallyLoadedArea");
                            ILibDataItem drdItem = myOwner.LibDataFactory.CreateType(geomData.CommandId);
                            var fixingData = drdItem.ToDRD(geomData.Data, null) as FixingDeviceData;

                            if (fixingData != null && fixingData.IsSupport != setValue)
                            {
                                fixingData.IsSupport = setValue;
                                drdItem.UpdateLibItemData(geomData.Data, fixingData, null);
                            }
                        }
                    }
                    else if (geomData.CommandId.CompareTo(DRDesignCmdTypes.CreateFrameJointCommandGuid) == 0)
                    {
                        // The new frame joint gets its dependent data created, and any resulting
                        // records are appended to addData.
                        CreateFrameJointData(geomData, addData, false);

                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to a scene holding only the text "Scene Geometry" at height 10 when there is
        /// no model or the model has no Member.
        /// </summary>
        public Scene2D GeometryScene(IDRModel2D model2D, GeometrySetupData geometrySetupData, DRDDrawingSetup dRDDrawingSetup, DRDesignPresenter.PaletteSettingData paletteSetting)
        {                      
            if (model2D != null && model2D.Member != null)
            {                
                return SyneLin.DRDesignPresenter.DRModel2DPresenter.DRModel2DScene(model2D, this.CreateModel2DPresenterSetup(geometrySetupData, dRDDrawingSetup, paletteSetting));
            }
            else
            {
                var r = new Scene2D();
                r.AddText("Scene Geometry", 10, new System.Windows.Point(0, 0), 0, Scene2D.TextAlign.LeftBottom, null, null);

                return r;
            }
        }

        /// <summary>
        /// Decodes both versions of a frame joint and pairs their members by OperationId. It
        /// returns the OperationId of the first member that was active before and is inactive now,
        /// or -1 if there is none. Members missing from the new data are ignored, and the caller
        /// treats only positive ids as a change.
        /// </summary>
        public int GetChangedActiveMemberOnFrameJoint(LibItemData oldData, LibItemData newData)
        {
            var frameJointOldData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateFrameJointCommandGuid).ToDRD(oldData, null) as FrameJointData;
            var frameJointNewData = myOwner.LibDataFactory.CreateType(DRDesignCmdTypes.CreateFrameJointCommandGuid).ToDRD(newData, null) as FrameJointData;

            IList<DRDesignCmdData> oldPhysMembersData = frameJointOldData.GetMembersData();
            IList<DRDesignCmdData> newPhysMembersData = frameJointNewData.GetMembersData();

            foreach (var oldMember in oldPhysMembersData)
            {
                var sameNewMember = newPhysMembersData.FirstOrDefault((newMember) => { return newMember.OperationId == oldMember.OperationId; });
                if (sameNewMember != null && (oldMember as Member1DData).Active && !(sameNewMember as Member1DData).Active)
                {
                    return sameNewMember.OperationId;
                }
            }

            return -1;
        }     

		/// <summary>
		/// Delete all depend Load, Reinforcenment or CalcCase BaseInd on removing "PointSupport" or "Pointload" WsLib data
		/// </summary>
		/// <param name="addData"></param>
		/// <param name="deleteId"></param>
		/// <param name="checkSameType"></param>
		/// <param name="canReconnectIntForces"></param>
		void DeleteDependObject(List<WsDataRecord> addData, int deleteId, bool checkSameType, bool canReconnectIntForces)
		{
			// Dependent geometry is found first, because the reinforcement and load searches below
			// take this list as input.
			var delGeomItems = GetDependentGeomObject(deleteId, checkSameType);
			if (delGeomItems != null && delGeomItems.Count > 0)
			{
				foreach (var item in delGeomItems)
				{
					addData.Add(new WsDataRecord()
					{
						Action = WsDataRecordAction.Delete,
						Id = item.Value,
						Type = "drdGeom",
					});
				}
			}

            // Called even when no dependent geometry was found, so reinforcement and loads hanging
            // directly on deleteId are still handled.
            DeleteGeomDependObject(delGeomItems, addData, deleteId, canReconnectIntForces);
        }

	    void DeleteGeomDependObject(List<IntParam> delGeomItems, List<WsDataRecord> addData, int deleteId, bool canReconnectIntForces)
	    {
	        // Each dependent reinforcement becomes a deletion record of type "drdReinforcement".
	        var delReinfItems = GetDependentReinfOnGeomObject(deleteId, delGeomItems);
	        if (delReinfItems != null && delReinfItems.Count > 0)
	        {
	            foreach (var item in delReinfItems)
	            {
	                addData.Add(new WsDataRecord()
	                {
	                    Action = WsDataRecordAction.Delete,
	                    Id = item.Value,
	                    Type = "drdReinforcement",
	                });
	            }
	        }

	        // Loads come grouped by type. Each group key's text becomes the record Type, for
	        // example TypeIdent.drdIForces gives "drdIForces".
	        var delLoads = GetDependentLoadsOnGeomObject(deleteId, delGeomItems);
	        if (delLoads != null && delLoads.Count > 0)
	        {
	            if (canReconnectIntForces)
	            {
	                // Must run before the deletion loop. Reconnected force ids are removed from
	                // the drdIForces list, so they are updated rather than deleted.
	                ReconnectIntForcesFromDeletedSupport(delLoads, addData, deleteId);
	            }

	            foreach(var part in delLoads)
	            {
	                var type = part.Key.ToString();
	                foreach(var item in part.Value)
	                {
	                    addData.Add(new WsDataRecord()
	                    {
	                        Action = WsDataRecordAction.Delete,
	                        Id = item,
	                        Type = type,
	                    });
	                }
	            }

	            // Delete calcCase / loadcase
	            UpdateCalcCaseAfterDeleteLoads(delLoads, addData);
	        }

	    }


        /// <summary>
        /// Delete loads if support is deleted and recconet internal forces to parent support
        /// </summary>
        /// <param name="delLoads"></param>
        /// <param name="addData"></param>
        /// <param name="deleteId"></param>
		void ReconnectIntForcesFromDeletedSupport(IDictionary<TypeIdent, IList<int>> delLoads, List<WsDataRecord> addData, int deleteId)
        {
            //reconnect internal forces from delete support to the partent.
            var changedSupportId = GetPointSupportOnItemPosition(deleteId);
            // Reconnection needs a positive support id at the deleted item's position; otherwise
            // every dependent force stays in the list and is deleted.
            if (changedSupportId > 0)
            {
                IList<int> intForcesLoads = null;
                if (delLoads.TryGetValue(TypeIdent.drdIForces, out intForcesLoads))
                {
                    // Iterates backwards so that RemoveAt does not shift entries that have not
                    // been visited yet.
                    for(int i = intForcesLoads.Count - 1; i >= 0; i--)
                    {
                        int intForcesId = intForcesLoads[i];

                        InternalForcesData data = null;
                        // Only forces whose master is the deleted item are moved. Others in the
                        // list stay there and are deleted by the caller.
                        if (myWsData.Forces.TryGetValue(intForcesId, out data) && data.MasterComponentId == deleteId)
                        {
                            // The stored force data in myWsData is changed directly, and the same
                            // object is sent in the update record.
                            data.MasterComponentId = changedSupportId;
                            addData.Add(new WsDataRecord()
                            {
                                Action = WsDataRecordAction.Update,
                                Id = intForcesId,
                                Type = "drdIForces",
                                Value = data
                            });
                            // Removes the id from the list held in the dictionary, so the caller
                            // does not queue a delete for it.
                            intForcesLoads.RemoveAt(i);
                        } 
                    }
                }
            }
        }

	}
}
