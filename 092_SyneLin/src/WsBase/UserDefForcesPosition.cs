/*
 * Serializable record tied to a load case through UserDefForceLoadCaseId, holding seven double
 * values and an ActiveFor setting; Copy moves all of them between existing instances.
 */
using System.Runtime.Serialization;
namespace SyneLin.WsBase
{
    [DataContract]
    public class UserDefForcesPosition
    {
        public UserDefForcesPosition()
        {
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public int UserDefForceLoadCaseId { get; set; }

        [DataMember]
        public double Dx { get; set; }

        [DataMember]
        public double N { get; set; }

        [DataMember]
        public double Vy { get; set; }

        [DataMember]
        public double Vz { get; set; }

        [DataMember]
        public double Mx { get; set; }

        [DataMember]
        public double My { get; set; }

        [DataMember]
        public double Mz { get; set; }

        [DataMember]
        public UserDefForces ActiveFor { get; set; }

        /// <summary>
        /// Overwrites every property of to, Id included, with the value from from; both must be
        /// non-null, and to stays the same object.
        /// </summary>
        public static void Copy(UserDefForcesPosition from, UserDefForcesPosition to)
        {
            to.Id = from.Id;
            to.UserDefForceLoadCaseId = from.UserDefForceLoadCaseId;
            to.Dx = from.Dx;
            to.N = from.N;
            to.Vy = from.Vy;
            to.Vz = from.Vz;
            to.Mx = from.Mx;
            to.My = from.My;
            to.Mz = from.Mz;
            to.ActiveFor = from.ActiveFor;
        }
    }
}
