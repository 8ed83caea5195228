/*
 * Implements IStructModelFactory by opening a project from its working directory through
 * IdeaProjectTools.OpenProjectFromDir.
 */
using GALVENO.Services.Common;
using GALVENO.StructModel;
using PrideZa;
using SyneLin.MPRL;

namespace SyneLin.IdeaProject
{
    public class PerstStructModelFactory : IStructModelFactory
    {
        public IServiceInputParam Create(string projWorkingDir, IMprlManager mprl)
        {
            return IdeaProjectTools.OpenProjectFromDir(projWorkingDir, mprl);
        }
    }
}
