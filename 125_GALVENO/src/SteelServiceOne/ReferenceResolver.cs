using EditorCollection = SyneLin.LTools.IDataSerializer;

namespace GALVENO.SteelServiceOne {
	/// <summary>
	/// Typed INI access in which every value is stored as text; a missing or unparseable entry
	/// reads back as the type's default.
	/// </summary>
	class ReferenceResolver : EditorCollection {
		readonly ProcessAttribute profileFile;

		public ReferenceResolver(string path) {
			
			profileFile = new ProcessAttribute(path);
		}
		
		public void WriteString(string category, string key, string value) {
			
			profileFile.GenerateDialog(category, key, value);
		}
		
		public void WriteInt(string category, string key, int value) {
			
			string valueString = value.ToString();
			profileFile.GenerateDialog(category, key, valueString);
		}
		
		public void WriteDouble(string category, string key, double value) {
			
			// Invariant culture keeps the decimal separator the same on every locale, matching the
			// invariant parse in ReadDouble.
			string valueString = value.ToString("G", System.Globalization.CultureInfo.InvariantCulture);
			profileFile.GenerateDialog(category, key, valueString);
		}
		
		public void WriteBool(string category, string key, bool value) {
			
			// Writes "True" or "False", which bool.TryParse in ReadBool reads back.
			string valueString = value.ToString();
			profileFile.GenerateDialog(category, key, valueString);
		}
		
		public string ReadString(string category, string key) {
			return profileFile.GenerateDialog(category, key);
		}
		
		/// <summary>
		/// Returns 0 for a missing or malformed value, which callers cannot tell apart from a
		/// stored 0.
		/// </summary>
		public int ReadInt(string category, string key) {
			
			string valueString = profileFile.GenerateDialog(category, key);
			int resultInt = 0;
			int.TryParse(valueString, out resultInt);
			return resultInt;
		}
		
		public double ReadDouble(string category, string key) {
			
			string valueString = profileFile.GenerateDialog(category, key);
			double resultDouble = 0f;
			double.TryParse(valueString, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out resultDouble);
			return resultDouble;
		}
		
		public bool ReadBool(string category, string key) {
			
			string valueString = profileFile.GenerateDialog(category, key);
			bool resultBool = false;
			bool.TryParse(valueString, out resultBool);
			return resultBool;
		}
	}
}
