using System.Linq;
using System.Xml.Serialization;

using PrideZa.Diagnostics;
using Autodesk.AdvanceSteel.CADAccess;
using PrideZa.Plugin;
using Autodesk.AdvanceSteel.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using ASObjects = Autodesk.AdvanceSteel.DocumentManagement;

using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using Autodesk.AutoCAD.Internal;
using Autodesk.AdvanceSteel.ModelServices;
using Autodesk.AutoCAD.GraphicsSystem;
using Autodesk.AdvanceSteel.Modelling;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.CrossSection;
using PrideZa.CADCommon;
using SyneLin.IdeaMessageLink;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionChecks;

namespace PrideZa.AdvanceSteel
{
	/// <summary>
	/// Main converter from AS to IDEA model.
	/// </summary>
	public partial class AdvanceSteelToIOM
	{
	}
}
