/*
 * Pairs a display name with an ExtremCase value; ToString returns the name, so list controls
 * showing the object display it.
 */
namespace ConModeler.ConnectionPlugIn
{
    public class CurrentExtremCaseSource
    {
        public CurrentExtremCaseSource(string name, ExtremCase id)
        {
            Name = name;
            Id = id;
        }

        public override string ToString()
        {
            return Name;
        }

        public string Name { get; set; }

        public ExtremCase Id { get; set; }
    }
}
