using System;
using System.Reflection;
using System.Text;

namespace GALVENO.SteelServiceOne {
	/// <summary>
	/// String table loaded once from an embedded resource and addressed by byte offset.
	/// </summary>
	internal class DomainTree {
		internal static readonly byte[] parentValues;
		
		static DomainTree() {
			if (parentValues == null) {
				// The resource name is kept as Base64 and decoded as UTF-8 before lookup.
				string enc = "Q0kuU3RlZWxTZXJ2aWNlT25lJA==";
				byte[] buf = System.Convert.FromBase64String(enc);
				enc = Encoding.UTF8.GetString(buf, 0, buf.Length);
								
				var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(enc);
				parentValues = ActivatorTree.FreeAssembly(97, stream);
			}
		}

		public DomainTree() {
		}
        
        /// <summary>
        /// The length prefix is 1 byte if the top bit is clear, 2 bytes if the top bits are 10,
        /// otherwise 4. For example, 0x81 0x04 gives (0x01&lt;&lt;8)|0x04 = 260 bytes, which is 130
        /// UTF-16 characters.
        /// </summary>
        internal static string SearchProcess(int offset) {
			int stringLength=0;
			
			
			if((DomainTree.parentValues[offset] & 0x80) == 0)
			{
				stringLength|=DomainTree.parentValues[offset];
				offset++;
			}
			else if((DomainTree.parentValues[offset] & 0x40) == 0)
			{
				stringLength = (DomainTree.parentValues[offset] & ~0x80) << 8;
				stringLength |= (DomainTree.parentValues[offset+1]);
				offset += 2;
			}
			else
			{
				stringLength = ((DomainTree.parentValues[offset] & ~0xC0) << 24);
				stringLength |= (DomainTree.parentValues[offset+1] << 16);
				stringLength |= (DomainTree.parentValues[offset+2] << 8);
				stringLength |= (DomainTree.parentValues[offset+3]);
				offset += 4;
			}
			
			
			// A zero length returns empty without reading past the prefix.
			if (stringLength < 1) {
                return string.Empty;
			}
			string value = Encoding.Unicode.GetString(DomainTree.parentValues, offset, stringLength);
	
            // Interning makes repeated lookups of one offset share a single instance.
            return string.Intern(value);
        }
    }
}
