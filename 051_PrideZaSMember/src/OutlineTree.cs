#pragma warning disable

namespace PrideZa.SMember
{
    internal sealed class OutlineTableXmlFileInvoker
    {
        protected internal static readonly OutlineTableXmlFileInvoker rootCategory;
    }

    internal sealed class OutlineToken
    {
        protected internal static readonly OutlineToken rootCategory;
    }

    internal sealed class OutlineTokenDirectorySerializer
    {
        protected internal static readonly OutlineTokenDirectorySerializer rootCategory;
    }

    internal sealed class OutlineTokenXmlFileInvoker
    {
        internal static readonly OutlineTokenXmlFileInvoker rootCategory;
    }

    internal sealed class OutlineTree
    {
        protected internal static readonly OutlineTree rootCategory;
    }

    internal sealed class OutlineTreeDirectorySerializer
    {
        internal static readonly OutlineTreeDirectorySerializer rootCategory;
    }

    internal sealed class OutlineTreeXmlFileInvoker
    {
        protected internal static readonly OutlineTreeXmlFileInvoker rootCategory;
    }

    internal sealed class OutlineType
    {
        protected internal static readonly OutlineType rootCategory;

        /// <summary>
        /// Both static fields of OutlineType are null, so OutlineType.rootCategory ==
        /// OutlineType.fontEnabled is true, and ReferenceEquals on the pair also returns true.
        /// </summary>
        internal static readonly OutlineType fontEnabled;
    }

    internal sealed class OutlineTypeDirectorySerializer
    {
        internal static readonly OutlineTypeDirectorySerializer rootCategory;
    }

    internal sealed class OutlineTypeXmlFileInvoker
    {
        internal static readonly OutlineTypeXmlFileInvoker rootCategory;
    }

    internal sealed class OutlineXmlFileInvoker
    {
        protected internal static readonly OutlineXmlFileInvoker rootCategory;
    }
}
