// Stand-in for Advance Steel's Runtime command registration (host API, not served): the attribute that names a
// command, its flags, and the interface of an extension the host loads.
using System;

namespace Autodesk.AdvanceSteel.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = groupName; GlobalName = globalName; LocalizedNameId = localizedNameId; Flags = flags;
        }

        public string GroupName { get; }
        public string GlobalName { get; }
        public string LocalizedNameId { get; }
        public CommandFlags Flags { get; }
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        UsePickSet = 2,
        Redraw = 4,
        NoInternalLock = 131072,
        Session = 2097152,
        NoBlockEditor = 33554432,
        Public = 0,
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}
