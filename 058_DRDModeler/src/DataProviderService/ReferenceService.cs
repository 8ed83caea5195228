using System;
using System.Collections.Generic;
using System.Globalization;

namespace DRDModeler.DataProviderService
{
    /// <summary>
    /// Parses the details text once, at construction; lookups then search the resulting list in
    /// order.
    /// </summary>
    internal class ReferenceService
    {
        private List<RegistryToken> _list;  // reference service array
        
        
        internal ReferenceService(string detailsText)
        {
            // A null text gives an empty list instead of an exception.
            detailsText = detailsText ?? string.Empty;  // default if null

            IFormatProvider provider = AssistantList.ShowOptions(SymbolEditor.ShowOptions());       // select a suitable provider
        

            _list = new List<RegistryToken>();
            DeploymentOptions formatDecoder = new DeploymentOptions();

            
            // Empty entries are dropped, so consecutive separators add no records.
            foreach (string recordText in detailsText.Split(new string[] { QueueInvoker.ShowOptions(115) },  // split the text into records by line
                                                            StringSplitOptions.RemoveEmptyEntries))
            {

                string[] components = recordText.Split(new string[] { QueueInvoker.ShowOptions(118) }, StringSplitOptions.RemoveEmptyEntries);
                // Records without exactly two non-empty parts are skipped without notice.
                if (components.Length == 2)
                {                                                         // is the record valid?
                    var lastName = components[0];
                    string recordType = QueueInvoker.ShowOptions(109);
                    // Marked records are stored under the second type, so only
                    // GetDateForNextVersion finds them.
                    if (ServerStream.ShowOptions(lastName, QueueInvoker.ShowOptions(121)))
                    {
                        lastName = TreeNodeFactory.ShowOptions(lastName, 2);
                        recordType = QueueInvoker.ShowOptions(112);
                    }



                    
                    // A record whose date matches neither format is skipped; AdjustToUniversal
                    // converts dates that carry an offset to UTC.
                    if (DateTime.TryParseExact(components[1], new string[] { formatDecoder.ProcessFile(() => new byte[] { 0x5D, 0x67, 0x21, 0x38, 0x39, 0x32 }, 6, '\0') , 
                                                                             formatDecoder.ProcessFile(() => new byte[] { 0x5D, 0x60, 0x20, 0x3A, 0x32, 0x31, 0x28, 0x3F, 0x23, 0x54, }, 6, '\0') },  // run the conversion operation...
                                                                             provider,
                                                                             DateTimeStyles.AdjustToUniversal,
                                                                             out DateTime recordDate))
                    {


                        // This is the same list object as _list, so adding here fills the
                        // service's own list.
                        List<RegistryToken> productsList = _list;         // the records of the temporary storage
                        

                        RegistryToken newRecord = new RegistryToken();                         // new reference service record
                        DateTime nextDay = PaneLayout.ShowOptions(ref recordDate, 1d);
                        newRecord.Date = LineTree.ShowOptions(ref nextDay, -1d);
                        newRecord.Name = lastName;                 // add the record to the list
                        newRecord.Type = recordType;
                        productsList.Add(newRecord); 
                    }
                }
            }
        }


        /// <summary>
        /// Attempt to get the date recorded for the specified version.
        /// </summary>
        /// <param name="name">The specific product version.</param>        
        internal DateTime? GetDateForProduct(string name)
        {
            return GetDateForProduct(name, QueueInvoker.ShowOptions(109));
        }


        /// <summary>
        /// Attempt to get the date recorded for the specified version among the marked records.
        /// </summary>
        /// <param name="name">The specific product version.</param>        
        internal DateTime? GetDateForNextVersion(string name)
        {
            return GetDateForProduct(name, QueueInvoker.ShowOptions(112));
        }


        /// <summary>
        /// Attempt to get the date recorded for the specified version and record type.
        /// </summary>
        /// <param name="name">The specific product version.</param>        
        private DateTime? GetDateForProduct(string name, string type)
        {
            PrototypeSettings criteria = new PrototypeSettings()
            {
                name = name,
                type = type,
            };

            DateTime? retval = null;                    // date retval 
            // Find returns the first match, so for a duplicate name and type the earliest record
            // wins; no match leaves null.
            RegistryToken file = _list.Find(criteria.Matches);      // find the record


            if (file != null)
            {
                retval = file.Date;                 // retrieve the record date time
            }
            
            return retval;
        }

        /// <summary>
        /// The setter replaces the list outright; later lookups search whatever list was assigned,
        /// and a null list makes them throw.
        /// </summary>
        internal List<RegistryToken> List
        {
            get { return _list; }
            set { _list = value; }
        }



        /// <summary>
        /// Auxiliary data for a search service.
        /// </summary>
        private class PrototypeSettings
        {
            internal string name;
            internal string type;

            internal bool Matches(RegistryToken token)
            {
                // A record matches only when both its name and its type match.
                return
                    MenuItemEventArgs.ShowOptions(token.Name, name) &&
                    MenuItemEventArgs.ShowOptions(token.Type, type);
            }
        }
    }
}
