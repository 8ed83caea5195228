/*
 * Describes a view model that is bound to an IDiWrapper through Initialize and refreshed after
 * add, modify or delete.
 */
using SyneLin.Common;

namespace SyneLin.WsBase
{
    public interface IDiViewModel
    {
        int Id { get; }
        IDiWrapper IDiWrapper { get; }

        void AfterDelete();
        void AfterAdd();
        void AfterModify();
        void AllPropertyRefresh();

        void Initialize(IDiWrapper dataInput);
    }
}
