using System;
using System.Windows;

namespace SyneLin.WsLib
{
    /// <summary>
    /// A library's dictionary of values, loaded from its XAML resource dictionary when first read.
    /// The dictionary created last is the one the library's items read through Instance.
    /// </summary>
    public abstract class ResDictionaryBase
    {
        private readonly Uri source;
        private ResourceDictionary resources;

        protected ResDictionaryBase(Uri source)
        {
            this.source = source;
            Instance = this;
        }

        public static ResDictionaryBase Instance { get; private set; }

        public ResourceDictionary Resources
        {
            get { return resources ?? (resources = new ResourceDictionary { Source = source }); }
        }
    }
}
