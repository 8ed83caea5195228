/*
 * Limits member selection to one connection point. The base selector gets each item first. Only if
 * it declines is a design member view model accepted, and only when its member belongs to the
 * connection point; that member is then added to SelectedMembers.
 */
using System.Collections.Generic;
using CI.DataModel;
using PrideZa.Store.Presentation;
using SyneLin.ConnectionPresenter;
using GALVENO.StructModel.Structure;

namespace PrideZa.Services.Scene3D
{
    public class ConnectionPointMembersSelector : MembersSelector
    {
        private readonly IConnectionPoint connectionPoint;

        public ConnectionPointMembersSelector(ICollection<IModelItem> currentSelection, IConnectionPoint connectionPoint) : base (currentSelection)
        {
            this.connectionPoint = connectionPoint;
        }

        public override bool AddSelectedItem(IModelItem item)
        {
            if (base.AddSelectedItem(item))
            {
                return true;
            }

            if (item is DesignMemberVM memberVM)
            {
                if (connectionPoint.HasMember(memberVM.DesignMember()))
                {
                    SelectedMembers.Add(memberVM.DesignMember());
                    return true;
                }
            }
            // Everything else, including design members outside the connection point, is rejected.
            return false;
        }
    }
}
