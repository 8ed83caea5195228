/*
 * Reinforcement editing for a section editor: an enable check for commands named by string, add
 * and delete operations for stirrups, stirrup vertices, longitudinal layers and looped bars, and a
 * lookup of ribbon templates by section shape type. The add methods first set Method, which the
 * enable checks for NewLayerOnEdge, DelTen and DelCom read to tell stirrup mode from longitudinal
 * mode. When a service call returns an id, the matching child view model is found by IdType and
 * passed to RestartContinue. Callback-based adds get the created layer's id from the results
 * provider inside the callback.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.Common;
using SyneLin.Common.Di;
using SyneLin.Common.PlugIn;
using SyneLin.Common.Wr;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Grcs;
using CI.ServiceTypes.Grcs;
using Telerik.Windows.Controls;

namespace SyneLin.Grcs
{
    public partial class TaskReinforcementVM : VMControllerChild<GrcsEditorVM, ReinforcementSetupDataWr, IGrcsEditorDAL>, ITaskReinforcement
    {
        /// <summary>
        /// Returns whether the named action is enabled. A null name, or one the switch does not
        /// list, falls through to true, so only the cases below that test selections can disable a
        /// command. For example, "DelTen" returns false while Method is NewStirrup, even if a layer
        /// is selected.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            if (arg != null)
                switch (arg)
                {
                    case "NewStirrup":
                        return true;
                    case "NewLongitudinalReinfInLine":
                        // The command needs at least one existing longitudinal layer, and
                        // LongReinfVM must be set.
                        return LongReinfVM != null && LongReinfVM.LongitudinalReinfLayers.Count > 0;
                    case "NewLayerInTrapezoidSheetWave":
                        return true;
                    case "NewLayerOnEdge":
                        // True only while the last add was a stirrup and a stirrup is selected.
                        return Method == TypeIdent.NewStirrup && (StirrupVM != null && StirrupVM.SelectedStirrup != null);
                    case "NewLayerLayerBeamSlab":
                    case "EditMatSC":
                    case "EditMatRC":
                    case "EditMatBeam":
                    case "NewComp":
                    case "NewTen":
                        return true;
                    case "DelTen":
                        return Method == TypeIdent.NewLongitudinalReinfInLine && (LongReinfVM != null && LongReinfVM.SelectedLayer != null);
                    case "DelCom":
                        // Deleting depends on the current mode. In stirrup mode, a selected
                        // stirrup or a selected other reinforcement item is enough. In
                        // longitudinal mode, a selected layer is needed.
                        return (Method == TypeIdent.NewStirrup && ((StirrupVM != null && StirrupVM.SelectedStirrup != null) || (OtherReinfVM != null && OtherReinfVM.SelectedItem != null)))
                            || (Method == TypeIdent.NewLongitudinalReinfInLine && (LongReinfVM != null && LongReinfVM.SelectedLayer != null));
                    case "NewShe":
                        // A selection in any of the three child view models enables this command.
                        return (StirrupVM != null && StirrupVM.SelectedStirrup != null)
                            || (LongReinfVM != null && LongReinfVM.SelectedLayer != null)
                            || (OtherReinfVM != null && OtherReinfVM.SelectedItem != null);
                    case "DelShe":
                    case "NewFil":
                        return true;
                    case "DelFil":
                        return (StirrupVM != null && StirrupVM.SelectedStirrup != null)
                            || (LongReinfVM != null && LongReinfVM.SelectedLayer != null)
                            || (OtherReinfVM != null && OtherReinfVM.SelectedItem != null);
                    case "NewPostTensioning":
                        return LongReinfVM != null && LongReinfVM.SelectedLayer != null;
                    case "DelPostTensioning":
                    case "NewLoopedBar":
                    case "DelLoopedBar":
                        return true;
                    default:
                        break;
                }
            // Reached for a null name and for names the switch does not list.
            return true;
        }
        public void EditReinfMaterial(int idMat)
        {
        }
        /// <summary>
        /// Returns the same shape type code that ReinforcementTemplates uses to choose its buttons.
        /// </summary>
        public int ReinfSectionShapeType()
        {
            return Input.ShapeType;
        }
        public bool SlabOnTrapezoidalSheet()
        {
            return myOwner.SlabOnTrapezoidalSheet();
        }
        /// <summary>
        /// Method is set before the service call, so CanAction reports stirrup mode even if no
        /// stirrup is created. An id of zero or less is ignored.
        /// </summary>
        public void AddStirrup(GrcsStirrupWr pattern)
        {
            this.Method = TypeIdent.NewStirrup;
            var id = myOwner.Service.AddStirrup(pattern);
            if (id > 0)
            {
                // The new stirrup must already be in StirrupVM.Stirrups with a matching IdType;
                // otherwise RestartContinue is not called.
                GrcsStirrupVM stVMnew = StirrupVM.Stirrups.FirstOrDefault(p => p.IdType == id);
                if (stVMnew != null)
                {
                    RestartContinue(stVMnew);
                }

            }
        }
        public void DeleteStirrup(GrcsStirrupWr stirrup)
        {
            if (stirrup != null)
            {   
                // The callback ignores its message, so this method does not act on the outcome of
                // the delete.
                myService.DeleteStirrup(stirrup.GetObjectId(), (strMessage =>
                {
                }));
            }
        }
        public void AddStirrupVertex(IDiWrapper diWrapper)
        {
            int id = myOwner.Service.AddStirrupVertex((GrcsStirrupVertexWr)diWrapper);
        }
        public void DeleteStirrupVertex(IDiWrapper diWrapper)
        {
            myOwner.Service.DeleteStirrupVertex((GrcsStirrupVertexWr)diWrapper);
        }
        public void AddLayerInLine(GrcsLongReinfLayerWr pattern)
        {
            Method = TypeIdent.NewLongitudinalReinfInLine;
            int id = myOwner.Service.AddLayerInLine(pattern);
            UpdateReinfLayerVM(id);
        }
        /// <summary>
        /// Shared by the longitudinal layer adds. A non-positive id is skipped; otherwise the layer
        /// view model whose IdType matches is passed to RestartContinue. LongReinfVM must be set
        /// before this runs.
        /// </summary>
        private void UpdateReinfLayerVM(int id)
        {
            if (id > 0)
            {
                GrcsLongReinfLayerVM stVMnew = LongReinfVM.LongitudinalReinfLayers.FirstOrDefault(p => p.IdType == id);
                if (stVMnew != null)
                {
                    RestartContinue(stVMnew);
                }
            }
        }
        public void AddLayerOnEdge(GrcsLongReinfLayerWr pattern)
        {
            Method = TypeIdent.NewLongitudinalReinfInLine;
            // This service call returns no id, so the new layer's id is requested from the results
            // provider inside the callback, keyed by this view model and the pattern.
            myService.AddLayerOnEdge((success =>
            {
                UpdateReinfLayerVM(myOwner.ResultsProvider.GetIdLongitudinalReinfLayerCreated(this, pattern));
            }));
        }
        public void AddLayerInTrapezoidSheetWave(GrcsLongReinfLayerWr pattern)
        {
            Method = TypeIdent.NewLongitudinalReinfInLine;
            int id = myOwner.Service.AddLayerInTrapezoidSheetWave(pattern);
            UpdateReinfLayerVM(id);
        }
        public void AddLayerLayerBeamSlab(GrcsLongReinfLayerWr pattern)
        {
            Method = TypeIdent.NewLongitudinalReinfInLine;
            // Works like AddLayerOnEdge: the created id is obtained only after the service reports
            // back.
            myService.AddLayerLayerBeamSlab((success =>
            {
                UpdateReinfLayerVM(myOwner.ResultsProvider.GetIdLongitudinalReinfLayerCreated(this, pattern));
            }));
        }
        public void DeleteReinfLayer(GrcsLongReinfLayerWr layer)
        {
            if (layer != null)
            {               
                myService.DeleteLongitudinalReinfLayer(layer.GetObjectId(), (strMessage =>
                {
                }));
            }
        }
        /// <summary>
        /// Passes the wrapper itself to the owner's service, unlike the other deletes, which pass
        /// an object id.
        /// </summary>
        public void DeleteLoopedBar(GrcsLoopedBarsWr loopedBar)
        {
            myOwner.Service.DeleteLoopedBar(loopedBar);
        }
        /// <summary>
        /// Method becomes LoopedBars, which none of the mode tests in CanAction accept. As a
        /// result, NewLayerOnEdge, DelTen and DelCom become disabled after this call.
        /// </summary>
        public void AddLoopedBar(GrcsLoopedBarsWr pattern)
        {
            Method = TypeIdent.LoopedBars;
            myOwner.Service.AddLoopedBar(pattern);
        }
        /// <summary>
        /// Maps Input.ShapeType to a list of ribbon buttons. Some codes share a list: 13 and 14
        /// both use ShapeTemplates13, and 22 and 32 both use ShapeTemplates22.
        /// </summary>
        public IList<RadRibbonButton> ReinforcementTemplates
        {          
            get
            {
                switch (Input.ShapeType)
                {
                    case 1:
                        return ShapeTemplates1;
                    case 2:
                        return ShapeTemplates2;
                    case 3:
                        return ShapeTemplates3;
                    case 4:
                        return ShapeTemplates4;
                    case 5:
                        return ShapeTemplates5;
                    case 6:
                        return ShapeTemplates6;
                    case 7:
                        return ShapeTemplates7;
                    case 8:
                        return ShapeTemplates8;
                    case 9:
                        return ShapeTemplates9;
                    case 10:
                        return ShapeTemplates10;
                    case 11:
                        return ShapeTemplates11;
                    case 12:
                        return ShapeTemplates12;
                    case 13:
                    case 14:
                        return ShapeTemplates13;
                    case 15:
                        return ShapeTemplates15;
                    case 16:
                        return ShapeTemplates16;
                    case 17:
                        return ShapeTemplates17;
                    case 18:
                        return ShapeTemplates18;
                    case 21:
                        return ShapeTemplates21;
                    case 22:
                    case 32:
                        return ShapeTemplates22;
                    case 23:
                        return ShapeTemplates23;
                    case 24:
                        return ShapeTemplates24;
                    case 25:
                        return ShapeTemplates25;
                    case 27:
                        return ShapeTemplates27;
                    case 28:
                        return ShapeTemplates28;
                    case 72:
                        return ShapeTemplates72;
                    case 73:
                        return ShapeTemplates73;
                    default:
                        // Codes with no case, such as 0, 19, 20 or 26, return null, so callers
                        // must handle a missing template list.
                        return null;
                }
            }
        }
    }
}
