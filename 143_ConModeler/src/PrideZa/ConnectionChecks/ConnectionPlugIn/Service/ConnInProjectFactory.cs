/*
 * Builds the IConnectionInProject for one connection of an already loaded ConDataContract. It
 * looks the connection up by its dictionary key, creates the item data from that entry's header,
 * and pairs it with the IMprlManager given to the constructor.
 */
using ConModeler.Data;
using SyneLin.MPRL;

namespace PrideZa.ConnectionChecks.ConnectionPlugIn.Service
{
  public class ConnInProjectFactory : IConnInProjectFactory
  {
    private IMprlManager MprlManager
    {
      get;
    }

    public ConnInProjectFactory(IMprlManager mprlManager)
    {
      this.MprlManager = mprlManager;
    }

    public IConnectionInProject Create(ConDataContract dataContract, int connectionId)
    {
      // The dictionary indexer throws KeyNotFoundException when connectionId is not a key of
      // Connections.
      ConnData d = dataContract.Connections[connectionId];
      // Item data is created from the header's ConnectionID, while the dictionary key passed in is
      // what ConnectionInProject stores.
      var connectionItemData = dataContract.CreateConnectionItem(d.Header.ConnectionID);

      return new ConnectionInProject(this.MprlManager, connectionItemData, connectionId);
    }
  }
}
