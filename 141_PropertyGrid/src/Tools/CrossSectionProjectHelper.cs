/*
 * Captures the state's cross-section container, its project and the code type derived from the
 * project's country code once, at construction, and exposes them through properties.
 */
using SyneLin.WsLibCssService;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel.Core;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using CI.Common;
using SyneLin;

namespace PropertyGrid.Tools
{
	public class CrossSectionProjectHelper
	{
		public CrossSectionProjectHelper(ITalvoRixlicationState state)
		{
			this.CrossSections = state.Storage.GetContainer<ICrossSection>();
			// Reads state.Project.ProjectInfo, so a null project or project info makes
			// construction throw.
			this.CountryCode = state.Project.ProjectInfo.CountryCode.GetCodeType();
			this.IdeaProject = state.Project;
		}

		public CodeType CountryCode { get; internal set; }
		public IContainer<ICrossSection> CrossSections { get; internal set; }
        public IIdeaProject IdeaProject {get; internal set;}
	}
}
