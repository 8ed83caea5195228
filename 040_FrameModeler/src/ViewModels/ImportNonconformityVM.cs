using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;

namespace FrameModeler.ViewModels
{
    /// <summary>What an open model's import could not take over, as its view lists it.</summary>
    public class ImportNonconformityVM
    {
        public ImportNonconformityVM(List<ImportNonconformity> items)
        {
            Items = items;
        }

        public List<ImportNonconformity> Items { get; private set; }
    }
}
