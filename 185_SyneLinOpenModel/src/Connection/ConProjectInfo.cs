using System;
using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
	public class ConProjectInfo
	{
		public string Name { get; set; }
		public string ProjectNumber { get; set; }
		public string Author { get; set; }
		public string Description { get; set; }
		public string DesignCode { get; set; }
		public DateTime Date { get; set; }
		public List<ConnectionInfo> Connections { get; set; } = new List<ConnectionInfo>();
	}
}
