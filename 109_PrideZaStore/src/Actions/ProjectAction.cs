/*
 * Base for actions that carry a project. ToString yields the project's root folder or an empty
 * string. CreateStructuralModel wraps the project's storage in an in-memory model that works in
 * the project's temp directory.
 */
using GALVENO.StructModel;
using SyneLin;
using PrideZa.Store.Model;
using Redux;

namespace PrideZa.Store.Actions
{
    public abstract class ProjectAction : IAction
    {
        protected internal IIdeaProject Project { get; protected set; }

        public override string ToString() { return Project?.ProjectLocation?.Root ?? ""; }

        protected static IStructuralModel CreateStructuralModel(IIdeaProject project)
        {
            return new StructuralModelInMemory(new ContainerStorageImmutable(project.ServiceInputParam.StructuralModel.ContainerStorage))
            {
                WorkingDirectory = project.ProjectLocation.TempDir
            };

        }
    }
}
