// Stand-in for Fluent.Ribbon: maps the ribbon's XAML namespace URN onto this assembly's namespace.
using System.Windows.Markup;

[assembly: XmlnsDefinition("urn:fluent-ribbon", "Fluent")]
