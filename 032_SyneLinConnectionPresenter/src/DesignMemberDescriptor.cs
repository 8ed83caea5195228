using CI.Common.CheckMember;
using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Descriptor for design members
    /// </summary>
    public class DesignMemberDescriptor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="designMember"><see cref="DesignMember"/></param>
        /// <param name="connectionPointPosition"><see cref="ConnectionPointPosition"/></param>
        /// <param name="offset1"><see cref="Offset1" /></param>
        /// <param name="offset2"><see cref="Offset2"/></param>
        public DesignMemberDescriptor(IDesignMember designMember, double connectionPointPosition, double offset1, double offset2)
        {
            // Values are stored as given with no range checks.
            this.DesignMember = designMember;
            this.ConnectionPointPosition = connectionPointPosition;
            this.Offset1 = offset1;
            // Offsets stay settable after construction, unlike the member and its position.
            this.Offset2 = offset2;
        }

        /// <summary>
        /// DesignMember
        /// </summary>
        public IDesignMember DesignMember { get; }

        /// <summary>
        /// ConnectionPoint position
        /// </summary>
        public double ConnectionPointPosition { get; }

        /// <summary>
        /// Offset1
        /// </summary>
        public double Offset1 { get; set; }

        /// <summary>
        /// Offset2
        /// </summary>
        public double Offset2 { get; set; }
    }
}
