/*
 * Checks that a library beside the executing assembly carries the expected signing certificate and
 * a valid embedded signature. When the check fails, it reports a CRC of that file. Check compares
 * the certificate hash with an expected value and runs signature verification, throwing on any
 * mismatch. Every failure lands in one catch, which logs it, hashes the file with CRC32 and writes
 * the value by reflection into a dictionary exposed by a type in another assembly. Check never
 * rethrows; on success it has no effect.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using PrideZa.Diagnostics;
using DRDModeler.DataProviderService;

namespace SyneLin.LTools
{
    internal static class Corrupted
    {
        /// <summary>
        /// Created once, when the class is first used, and shared by all calls.
        /// </summary>
        private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("tools", LoggerCreationOptions.ForcedCustom);

        internal static void Check()
        {
            // decrypt strings from byte arrays in the code, because all string from code are readable in compiled DLL
            StringEncoder enc = new StringEncoder();

            string libPath = null;
            string certificate = null;

            // Any exception here falls through to the catch below, including one from
            // CreateFromSignedFile when the file is missing or unsigned.
            try
            {
                libPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), enc.Decrypt(() => new byte[] { 212, 158, 251, 160, 196, 162, 194, 164, 246, 166, 211, 168, 200, 170, 223, 172, 196, 174, 236, 176, 208, 178, 157, 180, 249, 182, 222, 184, 218, 186, 222, 188, 211, 190, 204, 192, 164, 194, 237, 196, 161, 198, 171, 200, 165, 202 }, 157));
                using (var x509 = X509Certificate.CreateFromSignedFile(libPath))
                {
                    if (x509 == null)
                    {
                        throw new FileLoadException(enc.Decrypt(() => new byte[] { 223, 146, 252, 148, 181, 150, 231, 152, 236, 154, 249, 156, 241, 158, 246, 160, 210, 162, 203, 164, 192, 166, 213, 168 }, 145));
                    }

                    certificate = x509.ToString();
                    // The hash strings are compared ignoring case, so hex in either case matches.
                    if (!x509.GetCertHashString().Equals(enc.Decrypt(() => new byte[] { 234, 212, 150, 214, 238, 216, 233, 218, 157, 220, 232, 222, 230, 224, 209, 226, 214, 228, 213, 230, 166, 232, 175, 234, 219, 236, 220, 238, 169, 240, 192, 242, 181, 244, 180, 246, 198, 248, 207, 250, 207, 252, 201, 254, 67, 1, 52, 3, 64, 5, 48, 7, 59, 9, 63, 11, 57, 13, 72, 15, 34, 17, 38, 19, 45, 21, 35, 23, 41, 25, 88, 27, 94, 29, 41, 31, 20, 33, 20, 35 }, 211), StringComparison.InvariantCultureIgnoreCase))
                    {
                        throw new FileNotFoundException(enc.Decrypt(() => new byte[] { 255, 178, 220, 180, 193, 182, 151, 184, 207, 186, 218, 188, 209, 190, 214, 192, 165, 194, 227, 196, 166, 198, 181, 200, 189, 202, 229, 204}, 177));
                    }
                }

                // Runs after the certificate check. Any result other than Success is thrown with
                // its numeric code in the message.
                var result = DigitalSignatureVerification.VerifyEmbeddedSignature(libPath);
                if (result != WinVerifyTrustResult.Success)
                {
                    throw new FileLoadException(string.Format(enc.Decrypt(() => new byte[] { 147, 214, 190, 216, 181, 218, 190, 220, 253, 222, 186, 224, 147, 226, 145, 228, 138, 230, 149, 232, 201, 234, 144, 236, 221, 238, 146, 240, 223, 242}, 213), (int)result));
                }
            }
            catch (Exception ex)
            {
                ideaLogger.LogDebug(enc.Decrypt(() => new byte[] { 150, 214, 191, 216, 188, 218, 184, 220, 182, 222, 255, 224, 135, 226, 130, 228, 140, 230, 139, 232, 140, 234, 143, 236, 215, 238, 207, 240 }, 213) + ex.Message);
                // certificate is set only after a certificate was read, so it is logged only for
                // failures after that point.
                if (!string.IsNullOrEmpty(certificate))
                {
                    ideaLogger.LogDebug(certificate);
                }

                // calculate CRC
                int crc;
                // crc also serves as a status. It is 0 when no path was built, -1 when reading or
                // hashing failed, and otherwise the first four bytes of the CRC32 hash read as an
                // int.
                try
                {
                    if (!string.IsNullOrEmpty(libPath))
                    {
                        // FileShare.ReadWrite lets the file open even while another handle has it
                        // open for writing.
                        using (Stream fs = File.Open(libPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        {
                            Crc32 crc32 = new Crc32();
                            crc = BitConverter.ToInt32(crc32.ComputeHash(fs), 0);
                        }
                    }
                    else
                    {
                        crc = 0;
                    }
                }
                catch (Exception ex2)
                {
                    ideaLogger.LogDebug(enc.Decrypt(() => new byte[] { 139, 218, 190, 220, 173, 222, 176, 224, 147, 226, 151, 228, 140, 230, 137, 232, 142, 234, 203, 236, 130, 238, 137, 240, 209, 242, 135, 244, 157, 246, 146, 248, 217, 250, 136, 252, 148, 254, 103, 1, 108, 3, 101, 5, 114, 7, 125, 9, 120, 11, 105, 13, 46, 15, 118, 17, 115, 19, 125, 21, 122, 23, 125, 25, 126, 27 }, 217), ex2);
                    crc = -1;
                }

                // report CRC
                try
                {
                    // Unescaping the path plus fragment keeps a '#' in the folder name from
                    // cutting the path short. The assembly loaded from that folder is searched for
                    // a type whose upper-case full name contains a decoded, character-substituted
                    // name.
                    UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().Location);
                    var dllTypes = Assembly.LoadFrom(Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path + uri.Fragment)) + "\\" + enc.Decrypt(() => new byte[] { 67, 1, 75, 3, 42, 5, 101, 7, 103, 9, 103, 11, 97, 13, 97, 15, 126, 17, 60, 19, 112, 21, 122, 23, 116, 25}, 0)).GetTypes().Where(x => x.FullName.ToUpper().Contains(enc.Decrypt(() => new byte[] { 96, 4, 106, 6, 115, 8, 125, 10, 100, 12, 99, 14, 33, 16, 105, 18, 106, 20 }, 3).Replace('x', 'D').Replace('y', 'E').Replace('t', 'm').ToUpper()));

                    // Only the first matching type is used. Its static property is read, then a
                    // property on that value is cast to IDictionary<int, object>, and crc is
                    // stored under key 876. A failed cast yields null, and the exception that
                    // follows is logged below.
                    if (dllTypes.Any())
                    {
                        object value = dllTypes.First().GetProperty(GetStr(() => enc.Decrypt(() => new byte[] { 72, 2, 109, 4, 118, 6, 115, 8, 104, 10, 101, 12, 110, 14, 106, 16}, 1))).GetValue(null, null);
                        (value.GetType().GetProperty(GetStr(() => enc.Decrypt(() => new byte[] { 69, 2, 98, 4, 113, 6, 102, 8 }, 1))).GetValue(value) as System.Collections.Generic.IDictionary<int, object>)[GetInt(() => 876)] = crc;
                    }
                }
                catch (Exception ex2)
                {
                    ideaLogger.LogDebug(enc.Decrypt(() => new byte[] { 139, 218, 190, 220, 173, 222, 176, 224, 147, 226, 151, 228, 140, 230, 137, 232, 142, 234, 203, 236, 130, 238, 137, 240, 209, 242, 135, 244, 157, 246, 146, 248, 217, 250, 136, 252, 148, 254, 103, 1, 108, 3, 101, 5, 114, 7, 125, 9, 120, 11, 105, 13, 46, 15, 118, 17, 115, 19, 125, 21, 122, 23, 125, 25, 126, 27 }, 217), ex2);
                }
            }
        }

        /// <summary>
        /// Invokes the delegate and returns its value unchanged, as GetStr does.
        /// </summary>
        private static int GetInt(Func<int> source)
        {
            return source();
        }

        private static string GetStr(Func<string> source)
        {
            return source();
        }

    }
}
