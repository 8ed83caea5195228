using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Base for project actions; ToString is empty unless a derived action overrides it.
    /// </summary>
    public abstract class ProjectAction : IAction
    {
        protected ProjectAction()
        {
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
