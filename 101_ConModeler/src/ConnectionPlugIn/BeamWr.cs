/*
 * Wrapper around one BeamData record that exposes its editable fields, commits edits through the
 * data recorder and keeps the load model in step with the beam. When a beam is added, deleted or
 * modified, each load case in the cnLoads collection gains or loses impulses for this beam, and
 * internal forces in cnIForces are repointed, according to whether the beam is continuous and
 * whether it connects by its end point.
 */
using System;
using System.Linq;

using Unity;
using SyneLin.Common;

using SyneLin.WsLib;

using ConModeler.ConnectionPlugIn.DataContract.Metadata.Partial;
using SyneLin.Common.WsImport.Metadata.Partial;
using SyneLin.Common.WsImport;
using ConModeler.ConnectionPlugIn.DataContract;

namespace ConModeler.ConnectionPlugIn
{
  public class BeamWr : DiWrapper<BeamData>
  {
    [InjectionConstructor]
    public BeamWr(IUnityContainer unity) : base(unity)
    {
    }

    public Guid CommandId
    {
      get { return myValue.CommandId; }
      // Changing the command drops the stored data, since that data belongs to the previous
      // command.
      set { myValue.CommandId = value; myValue.Data = null; ChangedOn(); }
    }

    public bool Deactive
    {
      get { return myValue.Deactive; }
      set { myValue.Deactive = value; ChangedOn(); }
    }

    public bool IsBearing
    {
      get { return myValue.IsBearing; }
      set { myValue.IsBearing = value; ChangedOn(); }
    }

    public string Name
    {
      get { return myValue.Name; }
      set { myValue.Name = value; ChangedOn(); }
    }

    /// <summary>
    /// Getter and setter both clone, so callers never hold the stored instance and must assign Data
    /// back to change it.
    /// </summary>
    public LibItemData Data
    {
      get
      {
        if (myValue.Data == null)
          return null;

        return myValue.Data.Clone();
      }
      set
      {
        if (myValue.Data != value)
        {
          if (value != null)
            myValue.Data = value.Clone();
          else
            myValue.Data = null;

          ChangedOn();
        }
      }
    }

    [Obsolete]
    public SegInsertPointType InsertPoint
    {
      get { return GetInsertPoint(myValue);}
    }

    [Obsolete]
    public static SegInsertPointType GetInsertPoint(BeamData from)
    {
      return from.InsertPoint;
    }

    public BeamSegmentModelType ModelType
    {
      get { return myValue.ModelType; }
    }

    public bool IsContinuous
    {
      get { return BeamData.IsContinuous(myValue); } 
    }

    public bool IsConnectedByEndPoint
    {
      get { return BeamData.IsConnectedByEndPoint(myValue); }
    }

    public override int GetID(BeamData from)
    {
      return from.Id;
    }
    public override void SetID(BeamData to, int id)
    {
      to.Id = id;
    }

    protected override void ClearTempData()
    {
    }

    public override void Copy(BeamData from, BeamData to)
    {
      BeamData.Copy(from, to);
    }

    internal void OnUpdate(LibItemData newData)
    {
      Data = newData;
      Commit();
    }

    /// <summary>
    /// Opens a transaction only when none is open, so a commit inside an outer transaction joins
    /// it, and saves only a transaction it opened itself.
    /// </summary>
    public void Commit()
    {
      IWrDataRecorder recorder = Context.Resolve<IWrDataRecorder>();
      bool bOpened = false;
      if (recorder != null)
      {
        if (recorder.IsOpened)
          bOpened = true;
        else
          recorder.Open(TaskTable.TransactionID(TaskIdent.Geometry, "Edit"));
      }

      CanUpdate();

      if (!bOpened && recorder != null)
      {
        recorder.Save(true, null);
      }

    }

    public override void AfterAdd()
    {
      IDiWrapperCollection impCol = Context.Resolve<IDiWrapperCollection>("cnLoads");
  
      foreach (IDiWrapper loadCase in impCol.Values)
      {
        LoadEffectDataWr lc = loadCase as LoadEffectDataWr;

        bool bContinuous = BeamData.IsContinuous(myValue);
        bool bConnByEnd = BeamData.IsConnectedByEndPoint(myValue);
        // Impulse rule: a beam not connected by end gets the false impulse, one connected by end
        // gets the true impulse, and a continuous beam gets both.
        if(!bConnByEnd || bContinuous)
          lc.AddNewImpulse(Id, false);

        if (bConnByEnd || bContinuous)
          lc.AddNewImpulse(Id, true);

        impCol.CanUpdate(loadCase.Id);
      }
    }

    public override void BeforeDelete()
    {
      IDiWrapperCollection impulse = Context.Resolve<IDiWrapperCollection>("cnLoads");
      bool bContinuous = BeamData.IsContinuous(myValue);
      bool bConnByEnd = BeamData.IsConnectedByEndPoint(myValue);
      foreach (IDiWrapper loadCase in impulse.Values)
      {
        LoadEffectDataWr lc = loadCase as LoadEffectDataWr;
        // Deletes the same impulses AfterAdd created, using the same rule.
        if (!bConnByEnd || bContinuous)
          lc.DeleteImpulse(Id, false);

        if (bConnByEnd || bContinuous)
          lc.DeleteImpulse(Id, true);

        impulse.CanUpdate(loadCase.Id);
      }      
    }

    public override void AfterModify()
    {
      base.AfterModify();
      // The state from CloneSource is the one compared as the old state below.
      BeamData cloneSource = CloneSource();

      bool bNewCont = BeamData.IsContinuous(myValue);
      bool bNewByEnd = BeamData.IsConnectedByEndPoint(myValue);

      bool bOldCont = BeamData.IsContinuous(cloneSource);
      bool bOldByEnd = BeamData.IsConnectedByEndPoint(cloneSource);

      // With continuity unchanged, only a switch of the end connection matters: each
      // internal-forces record of this beam gets IsBegin set to the new end flag.
      if(bNewCont == bOldCont)
      {
        if ((bOldByEnd && !bNewByEnd)||(!bOldByEnd && bNewByEnd))
        {
          IDiWrapperCollection impCol = Context.Resolve<IDiWrapperCollection>("cnLoads");
          IDiWrapperCollection forceCol = Context.Resolve<IDiWrapperCollection>("cnIForces");

          foreach (IDiWrapper loadCase in impCol.Values)
          {
            LoadEffectDataWr lc = loadCase as LoadEffectDataWr;

            foreach (int id in lc.InternalForcesIds)
            {
              InternalForcesDataWr ifData = forceCol[id] as InternalForcesDataWr;
              if (ifData.BeamId == Id)
              {
                ifData.IsBegin = bNewByEnd;
                ifData.CanUpdate();
              }
            }
          }
        }
        return;
      }

      IDiWrapperCollection impulseCol = Context.Resolve<IDiWrapperCollection>("cnLoads");
      IDiWrapperCollection forcesCol = Context.Resolve<IDiWrapperCollection>("cnIForces");

      foreach (IDiWrapper loadCase in impulseCol.Values)
      {
        LoadEffectDataWr lc = loadCase as LoadEffectDataWr;
        // Continuity changed: becoming continuous adds the impulse the beam lacked, ceasing
        // removes the one no longer needed. Example: a non-continuous beam connected by end has
        // only the true impulse; making it continuous calls AddNewImpulse(Id, false), giving both.
        if (bNewCont == true)
        {
          lc.AddNewImpulse(Id, !bOldByEnd);
        }
        else
        {
          lc.DeleteImpulse(Id, !bNewByEnd);
        }
        lc.CanUpdate();
      }
    }
  }
}
