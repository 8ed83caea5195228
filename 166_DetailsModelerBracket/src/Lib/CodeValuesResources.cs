/*
 * Points the inherited resource dictionary base at the bracket library's relative XAML dictionary
 * URI.
 */
using SyneLin.WsLib;

namespace DetailsModeler.Bracket.Lib
{
  using System;
  using System.Windows;

  public class CodeValuesResources : ResDictionaryBase
  {
    public CodeValuesResources() : base(new Uri("Bracket/Lib/Dictionary.xaml", UriKind.Relative)) { }
  }
}
