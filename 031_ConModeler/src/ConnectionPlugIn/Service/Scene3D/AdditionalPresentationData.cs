using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Model;

namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Additional data of a scene that are not per node or connection but rather something global.
	/// </summary>
	public class AdditionalPresentationData : Dictionary<string, object>
	{
		/// <summary>
		/// Beams that are subject of a manual selection of user. If no manual selection is to be used, don't set to <see cref="SELECTED_BEAMS"/>
		/// </summary>
		public const string SELECTED_BEAMS = "Selected_beams";
	}
}
