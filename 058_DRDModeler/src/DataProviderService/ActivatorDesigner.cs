namespace DRDModeler.DataProviderService
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal class ActivatorDesigner
    {
        private List<StoreProvider> _licenceInfo;

        /// <summary>
        /// Parses the licence record into List. A null record is treated as empty, which leaves
        /// List empty. Entries that do not split into exactly two parts, or whose date matches
        /// neither format, are skipped without error.
        /// </summary>
        internal ActivatorDesigner(string _licenceInfoString)
        {
            _licenceInfoString = _licenceInfoString ?? string.Empty;

            IFormatProvider formatProvider = OutlineConverter.GenerateStream(ToolbarQueue.GenerateStream());

            // List must exist before the loop, because entries are added to it as they parse and
            // every lookup reads it.
            this.List = new List<StoreProvider>();

            AspectSerializer encryptor = new AspectSerializer();

            string[] items = _licenceInfoString.Split(new string[] { PartitionContext.GenerateStream(134) }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in items)
            {
                // Each entry must be a name and a date. A third part, or a missing part, drops the
                // whole entry.
                string[] product = item.Split(new string[] { PartitionContext.GenerateStream(137) }, StringSplitOptions.RemoveEmptyEntries);
                if (product.Length == 2)
                {
                    string name = product[0];
                    // Default type. Lookups through the single-argument PublishWindow match
                    // entries tagged with this same value.
                    string productType = PartitionContext.GenerateStream(128);

                    if (BuilderConverter.GenerateStream(name, PartitionContext.GenerateStream(140)))
                    {
                        // When the name carries the prefix, the first two characters are removed.
                        // The entry is then tagged with the prefixed type, so it is found only
                        // through GenerateStream(string).
                        name = AssistantService.GenerateStream(name, 2);
                        productType = PartitionContext.GenerateStream(131);
                    }

                    // Either format is accepted. The result is adjusted to UTC, so stored dates do
                    // not depend on the machine's time zone.
                    if (DateTime.TryParseExact(product[1], new string[]
                        { encryptor.PublishWindow(() => OutlineWindow.DataLevel,
                                                  6),
                          encryptor.PublishWindow(() => OutlineWindow.DataState,
                                                  6) },
                        formatProvider,
                        DateTimeStyles.AdjustToUniversal,
                        out DateTime time))
                    {
                        List<StoreProvider> list = this.List;
                        // The stored date is derived from the parsed time in two steps, passing 1
                        // and then -1. Both helpers take the value by ref.
                        DateTime nextDay = ReferenceInvoker.GenerateStream(ref time, 1d);
                        list.Add(new StoreProvider
                        {
                            Date = DatabaseSite.GenerateStream(ref nextDay, -1d),
                            Name = name,
                            Type = productType
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Gets the expiry date of the specified product.
        /// It returns null if the product is not activated.
        /// </summary>
        /// <param name="product">The product to get the expiry date of.</param>
        internal DateTime? PublishWindow(string product)
        {
            return PublishWindow(product, PartitionContext.GenerateStream(128));
        }

        /// <summary>
        /// Gets the expiry date of the specified prefixed product.
        /// It returns null if the product is not activated.
        /// </summary>
        /// <param name="product">The product to get the expiry date of.</param>
        internal DateTime? GenerateStream(string product)
        {
            return PublishWindow(product, PartitionContext.GenerateStream(131));
        }

        /// <summary>
        /// Returns null when no entry matches both name and type. A name that only exists under the
        /// other type is not found.
        /// </summary>
        private DateTime? PublishWindow(string product, string type)
        {
            DateTime? time = null;
            // Find returns the first match. If the record lists the same name and type twice, the
            // earlier entry wins.
            StoreProvider lic = this.List.Find(item => item.Name == product && item.Type == type);
            if (lic != null)
            {
                time = lic.Date;
            }
            return time;
        }

        internal List<StoreProvider> List
        {
            get => _licenceInfo;
            set => _licenceInfo = value;
        }
    }
}
