namespace PrideZa.Diagnostics
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Something the user or the program did, logged through <see cref="IIdeaLogger.LogEventInformation"/>:
    /// a name and the values that go with it.
    /// </summary>
    public abstract class IdeaEvent
    {
        protected IdeaEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IDictionary<string, object> Properties { get; } = new Dictionary<string, object>();

        public override string ToString()
        {
            return Properties.Count == 0 ? Name : Name + " " + string.Join(", ", Properties.Select(p => $"{p.Key}={p.Value}"));
        }
    }
}
