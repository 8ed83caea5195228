using SyneLin.OpenModel.Message;
using PrideZa.Store.Model;
using System.Collections.Immutable;

namespace PrideZa.Store.States
{
    /// <summary>
    /// Result of building a storage from a BIM import; ValidateMessage is filled only when
    /// validation fails.
    /// </summary>
    public class BimImportResult
    {
        /// <summary>
        /// Created storage from imported structure
        /// </summary>
        public ContainerStorageImmutable Storage { get; set; }

        /// <summary>
        /// Imported items
        /// </summary>
        public ImmutableList<SelectedItem> ImportedItems { get; set; }

        /// <summary>
        /// Import messages
        /// </summary>
        public OpenMessages Messages { get; set; }

        /// <summary>
        /// Validate message for import store if failed
        /// </summary>
        public string ValidateMessage { get; set; }
    }
}
