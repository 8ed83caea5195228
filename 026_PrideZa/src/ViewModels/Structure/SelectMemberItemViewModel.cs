/*
 * Holds the members chosen for one connection point and writes a new choice back to the store. The
 * list starts as the members of the point's connected members. Assigning a new list to
 * DesignMembers passes DesignMembersOnChanged to SetProperty, which rebuilds a cloned connection
 * point from the list and dispatches it as an EditItemAction.
 */
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using System.Collections.Generic;
using GALVENO.UI.Common.Mvvm;
using CI.DataModel.Identificator;
using CI.Common.CheckMember;
using Redux;
using PrideZa.Store.States;
using System.Linq;
using SyneLin.ConnectionPresenter;
using PrideZa.Store;

namespace PrideZa.ViewModels.Structure
{
    public sealed class SelectMemberItemViewModel : ViewModelBase
    {
        private IConnectionPoint connectionPoint;
        private List<IModelItem> designMembers;
        private IStore<State> store;

        public SelectMemberItemViewModel(IConnectionPoint connectionPoint, IStore<State> store) : base(null)
        {
            this.connectionPoint = connectionPoint;
            this.store = store;
            // A separate list is built once here; later changes to the connection point's members
            // are not reflected in it.
            this.designMembers = this.connectionPoint.ConnectedMembers.Select(cm => cm.Member).ToList();
        }

        public IConnectionPoint ConnectionPoint
        {
            get
            {
                return this.connectionPoint;
            }
            set
            {
                this.SetProperty(ref this.connectionPoint, value);
            }
        }

        public List<IModelItem> DesignMembers
        {
            get
            {
                return this.designMembers;
            }
            set
            {
                // Only assigning a new list goes through this setter; adding to or removing from
                // the current list in place does not run the rebuild.
                this.SetProperty(ref this.designMembers, value, this.DesignMembersOnChanged);
            }
        }

        public void DesignMembersOnChanged()
        {
            // Work is done on a clone so the point held in the store is not changed directly;
            // SetItemData associates the clone with the original's Id before dispatch.
            var modCP = (this.connectionPoint.Clone() as IConnectionPoint);
            ModelItemIdentificator.SetItemData(modCP, this.connectionPoint.Id);

            // remove members from connection point and add selected design members
            modCP.ConnectedMembers.Clear();
            // An IDesignMember is added as it is, a DesignMemberVM is converted through
            // ConnectionParametersVMFactory, and any other item is skipped; a list of one
            // IDesignMember and one plain IModelItem gives the clone one connected member.
            foreach (var dm in this.designMembers)
            {
                if (dm is IDesignMember)
                {
                    var connectedMembers = modCP.ConnectedMembers;
                    // Each new ConnectedMember is built with the clone as its owner, not the
                    // original connection point.
                    var conMember = new ConnectedMember(modCP);
                    conMember.Member = dm;

                    connectedMembers.Add(conMember);
                }
                else
                {
                    var itrDM = dm as DesignMemberVM;
                    if (itrDM != null)
                    {
                        var connectedMembers = modCP.ConnectedMembers;
                        var conMember = new ConnectedMember(modCP);
                        conMember.Member = ConnectionParametersVMFactory.GetIdeaMember(itrDM);

                        connectedMembers.Add(conMember);
                    }
                }
            }

            var state = this.store.GetState();
            // The store receives the whole rebuilt clone; the member list here is not changed by
            // the dispatch.
            this.store.Dispatch(new EditItemAction(modCP));

        }
    }
}
