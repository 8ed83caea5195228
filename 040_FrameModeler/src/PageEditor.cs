/*
 * Creates an instance of a type, given by full name, from a loaded assembly through its public
 * parameterless constructor; Assembly.CreateInstance returns null rather than throwing when no
 * such type exists.
 */
using SyneLin.OpenModel.Connection;
using SyneLin.WsCommon;
using System.Web.Services.Protocols;
using System.Windows;
using System.Xml.Serialization;
using Unity;
using FrameModeler;
using FrameModeler.DataModel.Holders;
using FrameModeler.GlobalSolution.DataModel;
using PrideZa.Diagnostics;

namespace FrameModeler
{
  internal sealed class PageEditor
  {
    protected internal static readonly PageEditor nodePosition;
    internal static object RegisterFile(System.Reflection.Assembly assembly, string typeName) => assembly.CreateInstance(typeName);
  }
}
