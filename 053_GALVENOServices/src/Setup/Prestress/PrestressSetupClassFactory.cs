/*
 * Creates and registers prestress setup objects through the persistent-object storage of its base
 * class, numbering them with a counter kept across calls.
 */
using CI.DataModel;


namespace GALVENO.Services.Setup.Prestress
{
  public class PrestressSetupClassFactory : ModelItemFactoryBase
  {
    private int lastId;

    public PrestressSetupClassFactory(IContainerStorage containerStorage)
      : base(containerStorage) { }

    public IPrestressSetup CreatePrestressSetup() {
      IPrestressSetup newSetup = base.CreatePersistentObj<PrestressSetup, IPrestressSetup>(ref lastId);
      // The id is copied from whatever lastId holds after the by-ref call, not computed here.
      newSetup.Id = lastId;
      return newSetup;
    }

    //------------------------------------------

    /// <summary>
    /// Add a new PrestressSetup object
    /// </summary>
    /// <param name="setup"></param>
    public void AddPrestressSetup(IPrestressSetup setup) {
      this.AddPersistentObj<IPrestressSetup>((IPersistentObj)setup, ref lastId);

    }
  }
}
