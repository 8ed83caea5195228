using System.Runtime.Serialization;

namespace SyneLin.LibraryDxf
{
	/// <summary>
	/// The settings of a DXF export of the plates' drawings: the folder the files go to (the save dialog starts
	/// there next time) and whether the drawings get dimensions. The report editor hands it to the report as
	/// bytes (<c>DataSerializer&lt;DxfOutputSetupData&gt;.WriteBIN</c>), the report reads it back.
	/// </summary>
	[DataContract]
	public class DxfOutputSetupData
	{
		/// <summary>Gets or sets the folder the DXF files are written to.</summary>
		[DataMember]
		public string OutputDirectory { get; set; }

		/// <summary>Gets or sets whether the plates' drawings are written with their dimensions.</summary>
		[DataMember]
		public bool Dimensions { get; set; }
	}
}
