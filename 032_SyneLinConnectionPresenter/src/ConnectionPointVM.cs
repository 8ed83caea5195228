using System.Collections.Generic;
using System.Windows;
using CI.Common.CheckMember;
using CI.DataModel;
using GALVENO.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// ViewModel for <see cref="IConnectionPoint"/>
    /// </summary>
    public class ConnectionPointVM : ModelItemVM
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionPoint"><see cref="ConnectionPoint"/></param>
        /// <param name="designMembers"><see cref="DesignMembers"/></param>
        public ConnectionPointVM(IConnectionPoint connectionPoint, List<DesignMemberDescriptor> designMembers)
           : base(connectionPoint)
        {
            // Also kept apart from the base item, so the view model can expose it with its
            // connection-point type.
            this.ConnectionPoint = connectionPoint;
            // The list is stored as given, not copied, so later changes by the caller show here.
            this.DesignMembers = designMembers;
        }

        /// <summary>
        /// Design members
        /// </summary>
        public List<DesignMemberDescriptor> DesignMembers { get; }

        /// <summary>
        /// Architecture connection point
        /// </summary>
        public IConnectionPoint ConnectionPoint { get; }
    }
}
