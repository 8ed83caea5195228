namespace PrideZa.SMember.Wizard
{
	/// <summary>
	/// Factory for creation of a list of blank projects common geometries and a list of common member geometries
	/// </summary>
	static class GeometryListFactory
	{
		/// <summary>
		/// Builds the starting catalogue for a material. Order is frame, then member, then blank
		/// project geometries, so that is the order the wizard lists them.
		/// </summary>
		public static System.Collections.Generic.IList<GeomBuilder> CreateGeometryList(SyneLin.WsLibCssService.MaterialType projectType)
		{
			var gBuilderList = new System.Collections.Generic.List<GeomBuilder>();

			// Add a list of frame geometries to the gBuilderList
			gBuilderList.AddRange(FrameGeometries.GetBuilders(projectType));

			gBuilderList.AddRange(MemberGeometries.GetBuilders(projectType));

			gBuilderList.AddRange(BlankProjectGeometries.GetBuilders(projectType));

			return gBuilderList;
		}
	}
}
