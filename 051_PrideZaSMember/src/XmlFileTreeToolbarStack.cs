/*
 * Sealed class whose static readonly field variableCount holds one shared instance, created when
 * the type initializes.
 */
namespace PrideZa.SMember
{
    internal sealed class XmlFileTreeToolbarStack
    {
        protected internal static readonly XmlFileTreeToolbarStack variableCount = new XmlFileTreeToolbarStack();
    }
}
