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

        /// <summary>
        /// The session of the common information model that the project came from, if it came from
        /// one (020's ProjectReducer reports the project's start under it).
        /// </summary>
        public string CimSessionId { get; set; }

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
