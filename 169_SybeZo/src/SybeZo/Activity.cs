/*
 * Sealed class with two static read-only fields of its own type, Instance and DefaultInstance.
 */
namespace SybeZo
{
    internal sealed class Activity
    {
        protected internal static readonly Activity Instance;

        internal static readonly Activity DefaultInstance;
    }
}
