/*
 * The values are numbered from 1: File is 1, Catalog 2, Blob 3, Signer 4 and Certificate 5.
 */
namespace SyneLin.LTools
{
    internal enum DigitalSignatureVerificationChoice : uint
    {
        File = 1,
        Catalog,
        Blob,
        Signer,
        Certificate
    }
}
