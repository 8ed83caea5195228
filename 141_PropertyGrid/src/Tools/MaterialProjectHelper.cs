/*
 * Captures the state's material container, its project, the code type derived from the project's
 * country code and the state itself once, at construction.
 */
using CI.DataModel;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.Material;
using SyneLin.WsLibCssService;
using SyneLin;
using CI.Common;

namespace PropertyGrid.Tools
{
	public class MaterialProjectHelper
	{
		public CodeType CountryCode { get; internal set; }        
        public IIdeaProject IdeaProject {get; internal set;}

        public MaterialProjectHelper(ITalvoRixlicationState state)
		{
			this.Materials = state.Storage.GetContainer<IMaterial>();
			this.CountryCode = state.Project.ProjectInfo.CountryCode.GetCodeType();
            IdeaProject = state.Project;
            State = state;
		}

		public IContainer<IMaterial> Materials { get; internal set; }
        /// <summary>
        /// Set only by the constructor, since it has no setter, unlike the other properties, which
        /// have internal setters.
        /// </summary>
        public ITalvoRixlicationState State{get;}
    }
}
