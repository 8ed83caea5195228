/*
 * Defines five uint-backed dialog contexts numbered 1 to 5, leaving zero unnamed.
 */
namespace GALVENO.PrestressUI
{
    internal enum DialogContext : uint
    {
        File = 1u,
        Catalog,
        Blob,
        Signer,
        Certificate
    }
}
