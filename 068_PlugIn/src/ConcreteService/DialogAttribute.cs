/*
 * Loads one embedded manifest resource when the class is first used, passes it through
 * BitmapManager.IncreaseMenuItem, and keeps the resulting bytes as a table of length-prefixed
 * UTF-16 strings. SearchDevice reads one string from that table at a given byte offset.
 */
namespace PlugIn.ConcreteService {
    internal class DialogAttribute {
        internal static readonly byte[] parentKeywords;
        static DialogAttribute() {
            if (parentKeywords == null) {
                // The resource name is stored Base64-encoded and turned into UTF-8 text before the
                // lookup.
                string resourceName="UGx1Z0luLkNvbmNyZXRlU2VydmljZSQ=";
                byte[] nameBytes=System.Convert.FromBase64String(resourceName);
                resourceName=System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                System.IO.Stream stream=System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                parentKeywords=BitmapManager.IncreaseMenuItem(97, stream);
            }
        }

        public DialogAttribute() {
        }

        /// <summary>
        /// The length prefix has one of three forms. If the high bit is clear, one byte gives
        /// 0–127. If the top two bits are 10, two bytes give a 14-bit length. If they are 11, four
        /// bytes give a 30-bit length. For example, 0x81 0x04 gives 260.
        /// </summary>
        internal static string SearchDevice(int offset) {
            int length=0;
            if((parentKeywords[offset]& 0x80
)==0) {
                length=parentKeywords[offset];
                offset++;
            }
            else if((parentKeywords[offset]& 0x40
)==0) {
                length=((parentKeywords[offset]& ~0x80
)<< 8);
                length|=parentKeywords[offset+ 1];
                offset+=2;
            }
            else {
                length=((parentKeywords[offset]& ~0xc0
)<< 24);
                length|=parentKeywords[offset+ 1]<< 16;
                length|=parentKeywords[offset+ 2]<< 8;
                length|=parentKeywords[offset+ 3];
                offset+=4;
            }
                if(length< 1) {
 return string.Empty;
}
            // The length counts bytes, not characters, so 260 bytes decode to 130 UTF-16
            // characters.
            string text=System.Text.Encoding.Unicode.GetString(parentKeywords, offset, length);
            // Interning makes repeated lookups of the same text share one string instance.
            return string.Intern(text);
        }
    } // DialogAttribute
} // PlugIn.ConcreteService
