/*
 * Declares a sealed internal class with a single static readonly field typed as the class itself,
 * which nothing assigns.
 */
using System.Windows;
using System.Windows.Controls;
using FrameModeler.GlobalSolution.DataModel;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Section;
using PrideZa.Diagnostics;


namespace FrameModeler
{
  internal sealed class PageList
  {
    internal static readonly PageList nodePosition;
    
  }
}
