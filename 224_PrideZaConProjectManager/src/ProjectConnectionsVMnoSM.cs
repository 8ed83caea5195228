using System;

namespace PrideZa.ConProjectManager
{
    /// <summary>
    /// Project manager of a link that has no structural model of its own (a CAD program): it shows
    /// all the wizard's buttons but those it is told to hide.
    /// </summary>
    public abstract class ProjectConnectionsVMnoSM : ProjectConnectionsVM
    {
        private const ButtonsEmum AllButtons = ButtonsEmum.Next | ButtonsEmum.Select | ButtonsEmum.OpenModel | ButtonsEmum.OpenProject
            | ButtonsEmum.Cancel | ButtonsEmum.SaveProject | ButtonsEmum.SaveProjectAs;

        protected ProjectConnectionsVMnoSM(string baseName, Type selectionType, string projectDir, string ideaProjExt, string cadName, ButtonsEmum disableButton = ButtonsEmum.None)
            : base(baseName, selectionType, projectDir, ideaProjExt, cadName, AllButtons & ~disableButton)
        {
        }
    }
}
