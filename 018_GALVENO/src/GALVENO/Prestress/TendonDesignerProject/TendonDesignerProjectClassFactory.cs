/*
 * Creates tendon-designer model items; those kept in container storage get Ids from per-kind
 * counters passed by reference to the base helpers CreatePersistentObj and AddPersistentObj. After
 * each helper call, the item's Id is set to whatever value the helper leaves in the counter. Slice
 * positions, construction stages, attributes and tendon document settings are built as plain
 * objects with no Id.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using System;

namespace GALVENO.Prestress.TendonDesignerProject
{
  /// <summary>
  /// Class provide fast creation design beams model
  /// </summary>
	public class TendonDesignerProjectClassFactory : ModelItemFactoryBase
	{
		/// <summary>
		/// Design beam Id counter, passed by ref to the base helpers and read back as the new
		/// beam's Id.
		/// </summary>
		private int lastDesignBeamId;

    /// <summary>
    /// Shared by CreateCheckBesignBeam and AddCheckBesignBeam, so created and added check beams
    /// draw Ids from one sequence.
    /// </summary>
    private int lastCheckDesignBeamId;

    private int lastCheckDesignBeamPositionId;

    private int lastDocumentSettingId;

    /// <summary>
    /// Instantiates class TendonDesignerProjectClassFactory as CI.DataModel.ModelItemFactoryBase derived class.
    /// </summary>
    /// <param name="containerStorage">Container storage</param>
    public TendonDesignerProjectClassFactory(IContainerStorage containerStorage) : base(containerStorage)
		{
      
		}

    /// <summary>
    /// Only the design beam counter is exposed; the other counters have no accessor.
    /// </summary>
    public int LastDesignBeamId
    {
      get
      {
        return this.lastDesignBeamId;
      }
    }

    [Obsolete]
    public IDesignBeam CreateBesignBeam(IDesignBeam prototype = null)
    {
      IDesignBeam designBeam;
      if (prototype == null)
      {
          designBeam = CreatePersistentObj<DesignBeam, IDesignBeam>(ref this.lastDesignBeamId);				
      }
      else
      {
          // With a prototype, the beam is a clone registered through AddPersistentObj. The
          // prototype must implement ICloneable and clone to an IDesignBeam.
          designBeam = (prototype as ICloneable).Clone() as IDesignBeam;

          AddPersistentObj<IDesignBeam>(designBeam, ref this.lastDesignBeamId);
      }
      
      // Replaces any Id copied from the prototype with the counter value.
      designBeam.Id = this.lastDesignBeamId;
      return designBeam;
    }

    [Obsolete]
    public ICheckDesignBeam CreateCheckBesignBeam()
    {
      ICheckDesignBeam designBeam = new CheckDesignBeam(new DesignBeamValidator());
      // Registered under ICheckMember, the same type AddCheckBesignBeam uses.
      this.AddPersistentObj<ICheckMember>(designBeam, ref this.lastCheckDesignBeamId);
      designBeam.Id = this.lastCheckDesignBeamId;
      return designBeam;
    }

    [Obsolete]
    public void AddCheckBesignBeam(ICheckDesignBeam checkDesignBeam)
    {
      this.AddPersistentObj<ICheckMember>(checkDesignBeam, ref this.lastCheckDesignBeamId);
      checkDesignBeam.Id = this.lastCheckDesignBeamId;        
    }

    [Obsolete]
    public ICheckDesignBeamPosition CreateCheckBesignBeamPosition(ISlicePosition slicePosition)
    {
      // Links both ways: the check position points at the slice and the slice back at it. The
      // slice must be a SlicePosition for the back link.
      ICheckDesignBeamPosition position = this.CreatePersistentObj<CheckDesignBeamPosition, ICheckDesignBeamPosition>(ref this.lastCheckDesignBeamPositionId);
      (position as CheckDesignBeamPosition).Position = slicePosition;
      (slicePosition as SlicePosition).CheckPositon = position;
      position.Id = this.lastCheckDesignBeamPositionId;
      return position;
    }

    [Obsolete]
    public ISlicePosition CreateSlicePosition()
    {
      return new SlicePosition();
    }

    [Obsolete]
    public IBeamConstructionStage CreateBeamConstructionStage(SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage)
    {
      // Wraps the given stage without registering it or assigning an Id.
      return new BeamConstructionStage(stage);
    }

    public ITendonDesignerProjectAttribute CreateTendonDesignerProjectAttribute()
    {
      return new TendonDesignerProjectAttribute();
    }


    [Obsolete]
    public IDesignBeamDocumentSetting CreateDocumentSetting()
    {
      var doc = this.CreatePersistentObj<DesignBeamDocumentSetting, IDesignBeamDocumentSetting>(ref this.lastDocumentSettingId);
      doc.Id = this.lastDocumentSettingId;
      return doc;
    }

    [Obsolete]
    public ITendonDesignerDocumentSetting CreateTendonDesignerDocumentSetting()
    {
      return new TendonDesignerDocumentSetting();      
    }

  }
}
