/*
 * Identifies a model item by its container type text and integer Id. The == operator holds the
 * comparison logic, != and Equals defer to it, and GetHashCode combines the same two fields so
 * that equal instances hash alike.
 */
using System.Runtime.Serialization;

namespace SyneLin.Common.PlugIn
{
    [DataContract]
    public class ModelItemIdentifier
    {
        #region Constructor, gettrs, setters

        public ModelItemIdentifier()
        {
        }

        [DataMember]
        public virtual string ContainerType { get; set; }

        [DataMember]
        public virtual int Id { get; set; }

        #endregion Constructor, gettrs, setters

        #region Methods

        public ModelItemIdentifier Clone()
        {
            ModelItemIdentifier clone = new ModelItemIdentifier();
            clone.ContainerType = ContainerType;
            clone.Id = Id;
            return clone;
        }

        #endregion Methods
    
        #region Equals etc.
        
        public static bool operator ==(ModelItemIdentifier m1, ModelItemIdentifier m2)
        {

            // Casting to object makes these null tests compare references instead of recursing
            // into this operator.
            if ((object)m1 == null && (object)m2 == null)
            {
                return true;
            }
            if ((((object)m1 == null) && ((object)m2 != null))
                || ((((object)m1 != null) && ((object)m2 == null))))
            {
                return false;
            }
            return m1.Id == m2.Id && m1.ContainerType == m2.ContainerType;
        }

        public static bool operator !=(ModelItemIdentifier m1, ModelItemIdentifier m2)
        {
            return !(m1 == m2);
        }

        public override bool Equals(object obj)
        {
            return (obj as ModelItemIdentifier) == this;
        }

        public override int GetHashCode()
        {
            // The properties are settable, so an instance changed after it was put into a hash set
            // or used as a dictionary key is no longer found there.
            return Id.GetHashCode() ^ (ContainerType != null ? ContainerType.GetHashCode() : 0);
        }
        #endregion
    }
}
