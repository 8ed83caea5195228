/*
 * Holds seat settings for XmlSerializer: two flags and a feature map keyed by string. The
 * serializer ignores the map itself; FieldsArray stands in for it under the ActiveFeatures
 * element. It converts the map to an array of key-value pairs on write and back to a dictionary on
 * read, and a null map stays null both ways.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PrideZa.License.Tools
{
    public class SeatConfigurationV2
    {
        public SeatConfigurationV2() { }

        bool keepUserSignedIn;
        public bool KeepUserSignedIn
        {
            get { return keepUserSignedIn; }
            set { keepUserSignedIn = value; }
        }

        bool keepSeatReserved;
        /// <summary>
        /// Whether the seat stays reserved when the last program that uses it closes.
        /// </summary>
        public bool KeepSeatReserved
        {
            get { return keepSeatReserved; }
            set { keepSeatReserved = value; }
        }

        Dictionary<string, bool> activeFeatures;
        /// <summary>
        /// Null by default.
        /// </summary> 
        [XmlIgnore]
        public Dictionary<string, bool> ActiveFeatures
        {
            get { return activeFeatures; }
            set { activeFeatures = value; }
        } 

        /// <summary>
        /// XmlSerializer can't serialize Dictionary, but can serialize array of SerializableKeyValuePair<string,bool>
        /// </summary>
        [XmlArray("ActiveFeatures")]
        public SerializableKeyValuePair<string, bool>[] FieldsArray
        {
            get
            {
                if (ActiveFeatures != null)
                    return ActiveFeatures.Select(x => x.ToSerializablePair()).ToArray();
                
                return null;
            }
            set
            {
                // ToDictionary throws if the array holds the same key twice, so a duplicate key in
                // the XML makes the read fail.
                ActiveFeatures = value?.ToDictionary(x => x.Key, x => x.Value);
            }
        }

        public bool GetActiveFeatureStatus(string featureId)
        {
            // A null map and a missing key both give false.
            if (ActiveFeatures != null && ActiveFeatures.TryGetValue(featureId, out bool status))
            {
                return status;
            }

            return false;
        }
    }
}
