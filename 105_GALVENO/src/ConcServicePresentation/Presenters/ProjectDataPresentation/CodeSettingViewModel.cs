/*
 * View model for code settings. It passes all project, storage, modeler and library arguments
 * straight to ProjectDataViewModel, then allows the national code setting to be changed.
 */
using CI.OutputData.TypesToIdea;
using CI.ProjectData;
using GALVENO.Services.Concrete;

namespace GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation
{
  public class CodeSettingViewModel : ProjectDataViewModel
	{
    public CodeSettingViewModel(IProjectDataConcrete projDataConcrete, IProjectData projectData, CI.DataModel.IContainerStorage contStorage, GALVENO.Concrete.SingleCheckProject.IRcsModeler rcsModeler, GALVENO.StructModel.Libraries.IMprlItemToProjectControl mprlControler) : base(projDataConcrete, projectData, contStorage, rcsModeler, mprlControler)
    {
      IsAllowedChangeNatCodeSetting = true;
    }
	}
}
