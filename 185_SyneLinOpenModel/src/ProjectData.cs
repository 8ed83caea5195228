using System;

namespace SyneLin.OpenModel
{
	public class ProjectData : OpenElementId
	{
		public string Name { get; set; }
		public string Number { get; set; }
		public string Description { get; set; }
		public string Author { get; set; }
		public DateTime Date { get; set; }
		public string Designer { get; set; }
		public string Job { get; set; }
		public string Comment { get; set; }
		public string DesignerComment { get; set; }
		public string Descriptor { get; set; }

		/// <summary>
		/// The design code's own project data (<see cref="ProjectDataEc"/> for the Eurocodes); null where none is given.
		/// </summary>
		public object DesignMethod { get; set; }
	}
}
