/*
 * Sealed class whose static readonly field variableCount holds one shared instance, created when
 * the type initializes.
 */
namespace PrideZa.SMember
{
    internal sealed class XmlFileTokenToolbarStack
    {
        protected internal static readonly XmlFileTokenToolbarStack variableCount = new XmlFileTokenToolbarStack();
    }
}
