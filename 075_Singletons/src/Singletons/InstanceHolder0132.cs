using System.Threading.Tasks;

namespace Singletons
{
    /// <summary>
    /// Delegate holder of the start-up program's commands: hands back the task factory the
    /// commands start their work with (Task.Factory). The commands call it under two names.
    /// </summary>
    internal static class InstanceHolder0132
    {
        internal static TaskFactory Invoke()
        {
            return Task.Factory;
        }

        internal static TaskFactory Call()
        {
            return Invoke();
        }
    }
}
