/*
 * Presents one longitudinal reinforcement layer of a cross-section as an editable view model: its
 * properties read and write the wrapped layer data and call AtributeChanged only when a value
 * actually changes. Choice lists for comboboxes are built lazily and cached in static fields, so
 * every layer instance shares them. ResetCssComponentEdges, called from Initialize, drops any
 * cached list that no longer matches the editor's current vertices and component edges, and the
 * next getter call rebuilds it. Material choices are cached per instance and cleared through
 * OnPropertyChangedMy or when a new material is added.
 */
using CI.SceneDrw2D;
using SyneLin.Controls.PropertyGrid;
using SyneLin.WsLibCssService;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Unity;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBasicTypes;
using CI.ServiceTypes;

namespace SyneLin.Grcs.Member
{
  public partial class MemberGrcsLongReinfLayerVM   : DiViewModel<GrcsLongReinfLayerWr>, IPGViewModelAndImage
    {
      private IMemberGrcsEditorVM myEditorVM;
      private PGItemCollection layerPGlist = new PGItemCollection();
      private List<MaterialMprlData> arrayMaterialsMprl = null;
      /// <summary>
      /// These static caches are shared by all layer instances; setting one to null makes the next
      /// getter rebuild it from the editor.
      /// </summary>
      private static IList<IdNameRec> myCssVertexesArray;
      private static IList<IdNameRec> myCssCompEdgesArray;
      private static IList<IdNameRec> myCssEdgeTypeCoverArray;
      private static IList<IdNameRec> myPureCssCompEdgesArray;
      private static IList<IdNameRec> myBarDistanceTypeArray;
      private static IList<IdNameRec> myEndBarPosArray;
      private static IList<IdNameRec> myTypeFirstBarEdgeDistArray;
      private static IList<IdNameRec> mySurfaceTypeArray;
      private DiViewModelList<MemberGrcsReinfBarVM> myBarsVM;


      [InjectionConstructor]
      public MemberGrcsLongReinfLayerVM(IUnityContainer container)
        : base(container)
      {
        myEditorVM = Container.Resolve<IMemberGrcsEditorVM>();
        DeleteCommand = new DelegateCommand<object>(OnDeleteStirrup);
        PopulatePGItemCollection();
        // After an undo or redo, the instance is passed to OnGenericPropertyChanged so that
        // bindings re-read values that the undo or redo may have changed in the data.
        myEditorVM.PlugIn.AfterApplyUndoRedo += (string a, WsDataRecorder_WriteType b, DataChangedEventArg c) =>
        {
          OnGenericPropertyChanged(this);
        };
      }

      public ICommand DeleteCommand { get; set; }

      /// <summary>
      /// Passes the command parameter unchanged to the editor's DeleteLongReinfLayer.
      /// </summary>
      private void OnDeleteStirrup(Object obj)
      {
        myEditorVM.DeleteLongReinfLayer(obj);
      }

      public int NumberOfBars
      {
        // As with the other setters here, a value equal to the current one is ignored, so no
        // change notification is raised.
        get { return data.WsBarNum; }
        set
        {
          if (data.WsBarNum != value)
          {
            data.WsBarNum = value;
            AtributeChanged("NumberOfBars");
          }
        }
      }

      public double LayerDiameter
      {
        get
        {
          return data.WsBarDiameter;
        }
        set
        {
          if (data.WsBarDiameter != value)
          {
            data.WsBarDiameter = value;
            AtributeChanged("LayerDiameter");
          }
        }
      }

      /// <summary>
      /// Checks each cached list against the editor's current data and sets it to null on a count
      /// mismatch or on the first differing entry. The caches are only dropped here and never
      /// rebuilt, so the getters rebuild them lazily on next use.
      /// </summary>
      private void ResetCssComponentEdges()
      {
        if (myCssCompEdgesArray != null && myEditorVM.CssEdgeComp != null)
        {
          if (myCssCompEdgesArray.Count != myEditorVM.CssEdgeComp.Cast<MemberGrcsCssVertexVM>().Count())
          {
            myCssCompEdgesArray = null;
          }
          else
          {
            if (myCssCompEdgesArray.Count > 0)
            {
              int index = 0;
              foreach (var item in myEditorVM.CssEdgeComp)
              {
                // `as` yields null for an item that is not a MemberGrcsCssVertexVM, and that null
                // is what gets passed on.
                string newItem = IsPureCssComponentEdge(item as MemberGrcsCssVertexVM);
                // Compares by position, so the cached names must be in the same order as
                // CssEdgeComp. The first mismatch drops the whole list.
                if (myCssCompEdgesArray != null && newItem != (myCssCompEdgesArray.ElementAt(index)).ToString())
                {
                  myCssCompEdgesArray = null;
                  break;
                }
                index = index + 1;
              }
            }
          }
        }
        if (myPureCssCompEdgesArray != null && myEditorVM.CssEdgeComp != null)
        {
          if (myPureCssCompEdgesArray.Count != myEditorVM.CssEdgeComp.Cast<MemberGrcsCssVertexVM>().Count())
          {
            myPureCssCompEdgesArray = null;
          }
          else
          {
            if (myPureCssCompEdgesArray.Count > 0)
            {
              int index = 0;
              foreach (var item in myEditorVM.CssEdgeComp)
              {
                string newItem = IsPureCssComponentEdge(item as MemberGrcsCssVertexVM);
                if (myPureCssCompEdgesArray != null && newItem != (myPureCssCompEdgesArray.ElementAt(index)).ToString())
                {
                  myPureCssCompEdgesArray = null;
                  break;
                }
                index = index + 1;
              }
            }
          }
        }
        // The early return on a count mismatch only skips this last block, so the edge caches
        // above are already checked by then.
        if (myCssVertexesArray != null && myEditorVM.GrcsEditorData.Vertexes != null)
        {
          if (myCssVertexesArray.Count != myEditorVM.GrcsEditorData.Vertexes.Cast<MemberGrcsCssVertexVM>().Count())
          {
            myCssVertexesArray = null;
            return;
          }
          if (myCssVertexesArray.Count > 0)
          {
            MemberGrcsCssVertexVM componentVertex;
            // Shows whether vertices from more than one component exist. For vertices with
            // NumOfComp > 0 and CompIDs 3, 3, 5, the first has CompID 3 and Any finds 5, giving
            // true. If all have CompID 3, or none has components, the result is false.
            componentVertex = myEditorVM.GrcsEditorData.Vertexes.Cast<MemberGrcsCssVertexVM>().FirstOrDefault(c => c.NumOfComp > 0);
            bool isPureComponentEdge = componentVertex != null && myEditorVM.GrcsEditorData.Vertexes.Cast<MemberGrcsCssVertexVM>().Any(c => c.NumOfComp > 0 && c.CompID != componentVertex.CompID);

            int index = 0;
            foreach (var item in myEditorVM.GrcsEditorData.Vertexes)
            {
              if (GetClosestValidEdges(item as MemberGrcsCssVertexVM, isPureComponentEdge) != (myCssVertexesArray.ElementAt(index)).Id)
              {
                myCssVertexesArray = null;
                break;
              }
              index = index + 1;
            }
          }
        }
      }


      /// <summary>
      /// Runs the cache check first, so combobox getters see up-to-date lists. The bar list starts
      /// empty, and UpdateBarNum runs only when the data already holds bars.
      /// </summary>
      public override void Initialize()
      {
        ResetCssComponentEdges();
        myBarsVM = new DiViewModelList<MemberGrcsReinfBarVM>(Container, null, null);
        if (data.Bars.Count > 0)
        {
          UpdateBarNum();
        }
      }

      public void OnPropertyChangedMy(string name)
      {

        // Only a DiameterRelOrId change drops the material cache; every call still notifies
        // ArrayMaterialsMprl so the combobox re-reads it.
        if (name == nameof(DiameterRelOrId))
        {
          arrayMaterialsMprl = null;
        }

        OnPropertyChanged("ArrayMaterialsMprl");
      }

      public MaterialMprlData LayerMaterialMprl
      {
        get
        {
          // Looks the stored ID up in the material list; it returns null when no listed material
          // has that ID.
          return this.ArrayMaterialsMprl.FirstOrDefault(element => element.ID == data.Mprl);
        }
        set
        {
          MaterialMprlData var = value;

          // A null value or the already stored ID is ignored and raises no notification.
          if (var == null || data.Mprl == var.ID)
          {
            return;
          }

          // Exception for empty material
          if (var.ID == 0)
          {
            // ID 0 marks a material not yet in the model. The editor adds it and returns the new
            // ID, and the cache is rebuilt if it lacks that ID so the new material appears in the
            // list.
            int materialId = myEditorVM.AddPrestressedBarMaterial(var);
            data.Mprl = materialId;

            if (arrayMaterialsMprl == null || !arrayMaterialsMprl.Any(m => m.ID == materialId))
            {
              arrayMaterialsMprl = null;
              OnPropertyChanged("ArrayMaterialsMprl");
            }
          }
          else
          {
            // Material can be used in stirrup so do not clear its array
            if (arrayMaterialsMprl != null)
            {
              // A nonzero ID is stored only if the cache exists and contains it; otherwise
              // data.Mprl stays as it was.
              if (arrayMaterialsMprl.Any(m => m.ID == var.ID))
              {
                data.Mprl = var.ID;
              }
            }
          }

          // Raised even when the nonzero branch above left data.Mprl unchanged.
          AtributeChanged("LayerMaterialMprl");
        }
      }

      public IEnumerable<MaterialMprlData> ArrayMaterialsMprl
      {
        get
        {
          // Built once from all editor materials and kept until it is set to null.
          if (arrayMaterialsMprl == null)
          {
            arrayMaterialsMprl = new List<MaterialMprlData>();

            // Add all steel rebar material
            foreach (var item in myEditorVM.AllMaterials)
            {
              MaterialMprlData mmat = MaterialMprlData.CreateData(item.Data);
              // Keeps materials whose Flags have the bit with value 4 set. For example, Flags 5
              // gives 5 & 4 = 4 and the material is kept; Flags 3 gives 0 and it is dropped.
              if (((int)mmat.Flags & 4) > 0)
                arrayMaterialsMprl.Add(mmat);
            }
          }

          return arrayMaterialsMprl;
        }
      }

      public bool OriginPointList
      {
        get
        {
          // Constant; no setter exists.
          return false;
        }
      }

      public double AsLayer
      {
        get
        {
          // Computed anew by CalculateValue on every read and never stored.
          return CalculateValue(this);
        }
      }

      public double BegPointX
      {
        get
        {
          // The begin point is stored as WsDistL (X) and WsDistA (Y), and the end point as
          // WsDist2L and WsDist2A.
          return data.WsDistL;
        }
        set
        {
          if (data.WsDistL != value)
          {
            data.WsDistL = value;
            AtributeChanged("BegPointX");
          }
        }
      }

      public double BegPointY
      {
        get
        {
         return data.WsDistA;
        }
        set
        {
          if (data.WsDistA != value)
          {
            data.WsDistA = value;
            AtributeChanged("BegPointY");
          }
        }
      }

      public double EndPointX
      {
        get
        {
          return data.WsDist2L;
        }
        set
        {
          if (data.WsDist2L != value)
          {
            data.WsDist2L = value;
            AtributeChanged("EndPointX");
          }
        }
      }

      public double EndPointY
      {
        get
        {
          return data.WsDist2A;
        }
        set
        {
          if (data.WsDist2A != value)
          {
            data.WsDist2A = value;
            AtributeChanged("EndPointY");
          }
        }
      }

      #region Combobox arrays

      public IdNameRec[] CssVertexesArray {
        get
        {

          // An empty cache is rebuilt too, so with no vertices the list is rebuilt on every read.
          if(myCssVertexesArray == null || myCssVertexesArray.Count < 1)
          {
            MemberGrcsCssVertexVM componentVertex;
            myCssVertexesArray = new List<IdNameRec>();

            componentVertex = myEditorVM.GrcsEditorData.Vertexes.Cast<MemberGrcsCssVertexVM>().FirstOrDefault(c => c.NumOfComp > 0);
            bool isPureComponentEdge = componentVertex != null && myEditorVM.GrcsEditorData.Vertexes.Cast<MemberGrcsCssVertexVM>().Any(c => c.NumOfComp > 0 && c.CompID != componentVertex.CompID);

            foreach (var item in myEditorVM.GrcsEditorData.Vertexes)
            {
              // One entry per vertex, in vertex order, which is the order ResetCssComponentEdges
              // compares against.
              myCssVertexesArray.Add(IdNameRec.NewIdNameRec_FromById((item as MemberGrcsCssVertexVM).DataID, GetClosestValidEdges(item as MemberGrcsCssVertexVM, isPureComponentEdge)));
            }
          }
          // Returns a new array each time, so callers cannot change the shared cached list.
          return myCssVertexesArray.ToArray();
        }
      }

      #endregion
    }
}
