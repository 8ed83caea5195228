/*
 * Declares a sealed internal class whose only member is a static readonly field of the class's own
 * type; no initializer or static constructor assigns it, so the field keeps its default null value
 * for as long as the type is loaded.
 */
using System.IO.Ports;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.CSBlock;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loads;
using SyneLin.OpenModel.Materials;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Model;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Result.Info;
using FrameModeler;
using FrameModeler.DataModel.Holders;
using FrameModeler.GlobalSolution;
using FrameModeler.GlobalSolution.DataModel;
using FrameModeler.GlobalSolution.Icons;
using FrameModeler.ResultDevice;
using System.Windows;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class DialogType
  {
    internal static readonly DialogType nodePosition;
  }
}
