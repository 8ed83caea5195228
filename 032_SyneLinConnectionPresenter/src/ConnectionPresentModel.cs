/*
 * A data model with no members of its own beyond DataModelBase.
 */
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
   public class ConnectionPresentModel : DataModelBase
   {
       public ConnectionPresentModel()
       {
       }

   }
}
