/*
 * Connects an AxisVM model, reached through an application pointer, to the ApplicationBIM import
 * flow. Each import opens an AxisVMExport, loads a conversion table of materials and
 * cross-sections from an XML file beside the project, reads or sets the AxisVM selection, fills a
 * ModelBIM and writes it and its parts as XML files. The conversion table is the state shared
 * across these steps: it is loaded once per import, may be merged with the PrideZa project's
 * materials and cross-sections and saved, and is saved again after the export. Both the table file
 * and the model files live in the folder that GetPrideZaDir derives from the project name given to
 * the constructor.
 */
using AxisVMToIOM;
using AxisVMToIOMLib;
using CI.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace AxisVM_IDEA_IOM
{
	public class AxisVMPrideZaIOM : ApplicationBIM
	{
		#region private members
		/// <summary>
		/// Progress sink handed to GetModelFEAForSelection; reports go through ?. there, so a null
		/// value means nothing is reported.
		/// </summary>
		private IDEAProgress iDEAProgress;
		private IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("bim.axis.ideaiom.connection");

		/// <summary>
		/// Read by GetModelFEAForSelection on every export, so a change takes effect from the next
		/// import on.
		/// </summary>
		public bool IxvolixRun;

		/// <summary>
		/// Handle to AxisVM passed to each AxisVMExport created here; every public entry point
		/// makes its own export and disposes it before returning.
		/// </summary>
		private IntPtr iAxAppPtr;
		/// <summary>
		/// Full path of the project file; the table folder and the model file path are both derived
		/// from it, so it needs a directory and a file name.
		/// </summary>
		private readonly string projectNameInp;
		private string extension = string.Empty;
		#endregion

		#region constructor
		public AxisVMPrideZaIOM(IntPtr iAxAppPtr, string projectNameInp)
		{
			ideaLogger.LogDebug("Constructing connection: iAxAppPtr = " + iAxAppPtr.ToString() + ", project name = '" + projectNameInp + "'.");
			this.iAxAppPtr = iAxAppPtr;
			this.projectNameInp = projectNameInp;
		}
		#endregion

		public string ExportItemStratery { get; set; }

		#region protected methodes
		protected override string ApplicationName => "Axis VM";

		/// <summary>
		/// Works on whatever is currently selected in AxisVM. The table is loaded first, the model
		/// is then filled and written, and only after that is the table saved. This order keeps any
		/// ids the export added for the next import.
		/// </summary>
		protected override ModelBIM ImportActive(CountryCode countryCode, RequestedItemsType requestedType)
		{
			ideaLogger.LogInformation("Importing active: county code = " + countryCode.ToString() + ", requested type = '" + requestedType.ToString() + "'.");
			ideaLogger.LogTrace("Creating BIM model.");
			ModelBIM res = new ModelBIM();
			res.Model = new OpenModel();
			res.Results = new OpenModelResult();
			res.Messages = new OpenMessages();
			res.Items = new List<BIMItemId>();

			ideaLogger.LogTrace("Creating AxisVNExport instance.");
			using (AxisVMExport ideaExport = new AxisVMExport(iAxAppPtr))
			{
				// Set before GetModelFEAForSelection, which merges into and saves this same
				// object.
				ideaExport.ConversionTableData = GetConversionTable();
				ideaLogger.LogTrace("Getting Axis selection.");
				SelectionAXIS selection = GetSelection(ideaExport, iAxAppPtr, requestedType);
				ideaLogger.LogDebug($"Obtained Axis selection: {selection.SelectedNodes.Count} nodes, {selection.SelectedBeams.Count} beams.");

				GetModelFEAForSelection(ideaExport, ref res, selection, requestedType, iDEAProgress, countryCode);

				string prideZaDir = GetPrideZaDir();
				ideaLogger.LogDebug("Saving conversion table into '" + prideZaDir + "'.");
				SaveConversionTables(prideZaDir, ideaExport.ConversionTableData);
				ideaLogger.LogTrace("Conversion table successfully saved.");

				res.RequestedItems = requestedType;
			}
			ideaLogger.LogDebug($"Importing active finished. Returning BIM model with project = '{res.Project}, {res.Items.Count} items.");
			return res;
		}

		/// <summary>
		/// Returns one model per group, in group order. For each group the AxisVM selection is
		/// first replaced by the group's items and then read back, so AxisVM is left selecting the
		/// last group's items. All groups share one export and one table, so ids assigned for one
		/// group are known to the next.
		/// </summary>
		protected override List<ModelBIM> ImportSelection(CountryCode countryCode, List<BIMItemsGroup> items)
		{
			ideaLogger.LogInformation($"Importing selection: county code = {countryCode.ToString()}, items = '{items.Count}'.");
			var result = new List<ModelBIM>();
			using (AxisVMExport ideaExport = new AxisVMExport(iAxAppPtr))
			{
				ideaExport.ConversionTableData = GetConversionTable();

				foreach (var group in items)
				{
					ModelBIM res = new ModelBIM();
					res.Model = new OpenModel();
					res.Results = new OpenModelResult();
					res.Messages = new OpenMessages();
					res.Items = new List<BIMItemId>();

					ActivateInBIMAll(ideaExport, group.Items);
					SelectionAXIS selection = GetSelection(ideaExport, iAxAppPtr, group.Type);
					GetModelFEAForSelection(ideaExport, ref res, selection, group.Type, iDEAProgress, countryCode);

					res.RequestedItems = group.Type;
					result.Add(res);
				}

				// The ids these exports gave new materials and cross-sections are saved, as ImportActive
				// saves them, so that a later export gives no other item the same id.
				SaveConversionTables(GetPrideZaDir(), ideaExport.ConversionTableData);
			}
			ideaLogger.LogDebug($"Importing selection finished. Returning {result.Count} models.");
			return result;
		}

		/// <summary>
		/// Fills a fresh selection from AxisVM's current selection, passing requestedType through
		/// to GetActSelection.
		/// </summary>
		private SelectionAXIS GetSelection(AxisVMExport ideaExport, IntPtr iAxAppPtr, RequestedItemsType requestedType)
		{
			ideaLogger.LogTrace("Get selection called: requested type = " + requestedType.ToString() + ".");
			SelectionAXIS selection = new SelectionAXIS();
			string message = string.Empty;
			ideaExport.GetActSelection(selection.SelectedBeams, selection.SelectedNodes, requestedType);
			ideaLogger.LogTrace($"Get selection exitting, returning selection: {selection.SelectedNodes.Count} nodes, {selection.SelectedBeams.Count} beams, message '{message}'.");
			return selection;
		}

		/// <summary>
		/// Items other than members and nodes are dropped, and a null list still calls
		/// SetActSelection with two empty lists. For example, {Member 3, Node 7, Node 9} gives
		/// beams [3] and nodes [7, 9].
		/// </summary>
		private void ActivateInBIMAll(AxisVMExport ideaExport, List<BIMItemId> items)
		{
			IList<int> beams = new List<int>();
			IList<int> nodes = new List<int>();

			if (items != null)
			{
				// rozdelit na pruty a uzly
				foreach (var item in items)
				{
					switch (item.Type)
					{
						case BIMItemType.Member:
							beams.Add(item.Id);
							break;
						case BIMItemType.Node:
							nodes.Add(item.Id);
							break;
						default:
							break;
					}
				}
			}
			ideaExport.SetActSelection(beams, nodes);
		}

		/// <summary>
		/// The result is never null, because GetConversionTables falls back to an initialised empty
		/// table.
		/// </summary>
		public AxisVMToIOMLib.ConversionTable GetConversionTable()
		{
			string directoryNameDir = GetPrideZaDir();

			return GetConversionTables(directoryNameDir);
		}

		/// <summary>
		/// Each path out of the try ends with a table. A missing file, an exception while reading
		/// or parsing (logged only at debug level), or a file that deserializes to null all reach
		/// the finally block, which creates a new table and calls Init. Because finally runs after
		/// the catch, the closing log line never sees null.
		/// </summary>
		private AxisVMToIOMLib.ConversionTable GetConversionTables(string sourceProjectPathInp)
		{
			AxisVMToIOMLib.ConversionTable conversionTable = null;

			string filePath = string.Empty;
			try
			{
				filePath = Path.Combine(sourceProjectPathInp, "AxisVM_ConversionTable.xml");
				if (File.Exists(filePath))
				{
					ideaLogger.LogDebug($"Loading conversion table from '{filePath}'.");
					using (FileStream sourceFileStream = new FileStream(filePath, FileMode.Open))
					{
						XmlSerializer serializer = new XmlSerializer(typeof(AxisVMToIOMLib.ConversionTable));
						var reader = System.Xml.XmlReader.Create(sourceFileStream);
						conversionTable = serializer.Deserialize(reader) as AxisVMToIOMLib.ConversionTable;
					}
					ideaLogger.LogTrace("Conversion table successfully loadded.");
				}
				else
				{
					ideaLogger.LogDebug($"Conversion table file '{filePath}' does not exist.");
				}
			}
			catch (Exception exc)
			{
				ideaLogger.LogDebug($"Loading of the conversion table from '{filePath}' failed", exc);
			}
			finally
			{
				if (conversionTable == null)
				{
					ideaLogger.LogTrace("Creating empty conversion table.");
					conversionTable = new AxisVMToIOMLib.ConversionTable();
					conversionTable.Init();
				}
			}
			ideaLogger.LogTrace($"Returning conversion table with {conversionTable.TableMaterials.Count} materials and {conversionTable.TableCrossSection.Count} cross-sections.");
			return conversionTable;
		}

		/// <summary>
		/// Creates or overwrites the table file in the given folder, writing UTF-16 and indented;
		/// GetConversionTables reads the same file name. FileStream does not create the folder, and
		/// any exception reaches the caller.
		/// </summary>
		public static void SaveConversionTables(string sourceProjectPathInp, AxisVMToIOMLib.ConversionTable conversionTable)
		{
			using (Stream destinationFileStream = new FileStream(Path.Combine(sourceProjectPathInp, "AxisVM_ConversionTable.xml"), FileMode.Create))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(AxisVMToIOMLib.ConversionTable));
				System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(destinationFileStream, Encoding.Unicode);
				writer.Formatting = System.Xml.Formatting.Indented;
				serializer.Serialize(writer, conversionTable);
			}
		}

		/// <summary>
		/// Merges the open PrideZa project's materials and cross-sections into the table passed in,
		/// which is the export's live table, then saves it at once. Cross-sections are reduced to
		/// ProjectItem values carrying only Identifier and Name before merging.
		/// </summary>
		private void UpdateMaterialsCssFromPrideZa(AxisVMToIOMLib.ConversionTable table)
		{
			ideaLogger.LogDebug("UpdateMaterialsCssFromPrideZa");

			ideaLogger.LogTrace("Getting data.");
			var materials = PrideZaApp.GetMaterialsInProject();
			var css = PrideZaApp.GetCssInProjectV2().Select(item => new ProjectItem() { Identifier = item.Identifier, Name = item.Name }).ToList();
			var materialsInMprl = PrideZaApp.GetMaterialsInMPRL(CountryCode.ECEN);
			var cssInMprl = PrideZaApp.GetCssInMPRL(CountryCode.ECEN);
			ideaLogger.LogTrace($"Got {materials.Count} materials in project, {css.Count} cross-sections in project, {materialsInMprl.Count} materials in MPRL, {cssInMprl.Count} cross-sections in MPRL.");

			ideaLogger.LogTrace("Merging data.");
			table.TableMaterials.Merge(materials);
			table.TableCrossSection.Merge(css);

			ideaLogger.LogTrace("Saving conversion table.");
			string prideZaDir = GetPrideZaDir();
			ideaLogger.LogDebug("Saving conversion table into '" + prideZaDir + "'.");
			SaveConversionTables(prideZaDir, table);
			ideaLogger.LogTrace("Conversion table successfully saved.");
			ideaLogger.LogDebug("UpdateMaterialsCssFromPrideZa : succeeded.");
		}

		/// <summary>
		/// res is filled in place by FillOpenModel. If an exception is thrown from the filling step
		/// onward, res is reset to empty parts holding one message with the exception text, so the
		/// caller still gets a model. The table merge before the try is not covered, and its
		/// exceptions reach the caller.
		/// </summary>
		private void GetModelFEAForSelection(AxisVMExport ideaExport, ref ModelBIM res, SelectionAXIS selection, RequestedItemsType requestedType, IDEAProgress progress, CountryCode countryCode)
		{
			ideaLogger.LogDebug($"Getting BIM model for selection: {selection.SelectedBeams.Count} beams selected, {selection.SelectedNodes.Count} nodes selected, requested type = {requestedType.ToString()}, count code = {countryCode.ToString()}.");

			// When IxvolixRun is set, the project materials and cross-sections are not merged into
			// the saved conversion table before export.
			if (!IxvolixRun)
			{
				ideaLogger.LogTrace("Updating materials and cross-sections from PrideZa.");
				// The project's items are merged into the table that the export maps with.
				UpdateMaterialsCssFromPrideZa(ideaExport.ConversionTableData);
			}

			// Progress goes to 10 before filling and to 70 before saving; nothing here reports
			// completion.
			progress?.Report(new IDEAProgressReport() { CurrentProgressAmount = 10 });
			try
			{
				ideaLogger.LogTrace("Filling open model.");
				ideaExport.FillOpenModel(res, requestedType, countryCode);


				// Only Connections and Substructure add item ids; for any other requested type the
				// model's Items list stays empty.
				if (requestedType == RequestedItemsType.Connections)
				{
					ideaLogger.LogTrace($"Connections requested, adding {selection.SelectedNodes.Count} nodes.");
					foreach (var item in selection.SelectedNodes)
					{
						ideaLogger.LogTrace($"Adding node with id {item}.");
						res.Items.Add(new BIMItemId() { Id = item, Type = BIMItemType.Node });
					}
				}

				if (requestedType == RequestedItemsType.Substructure)
				{
					ideaLogger.LogTrace($"Substructure requested, adding {selection.SelectedBeams.Count} members.");
					// For a substructure the node ids come from the export's SelectionItem, not
					// from the AxisVM selection, and they are added before the members.
					foreach (var item in ideaExport.SelectionItem.NodeConnectionIndex)
					{
						ideaLogger.LogTrace($"Adding node with id {item}.");
						res.Items.Add(new BIMItemId() { Id = item, Type = BIMItemType.Node });
					}
					foreach (var item in selection.SelectedBeams)
					{
						ideaLogger.LogTrace($"Adding member with id {item}.");
						res.Items.Add(new BIMItemId() { Id = item, Type = BIMItemType.Member });
					}
				}

				progress?.Report(new IDEAProgressReport() { CurrentProgressAmount = 70 });

				char[] charsToTrim = { ',', '.', ' ' };
				string dir = Path.GetDirectoryName(projectNameInp);
				// Trailing commas, dots and spaces are trimmed so the folder and file names match
				// those built by GetPrideZaDir; for "C:\p\Frame 1..axs" both give the name
				// "Frame 1".
				string fn = Path.GetFileNameWithoutExtension(projectNameInp).TrimEnd(charsToTrim);
				// The model is written to <project dir>\<PrideZaDir prefix><name>\<name>.xml,
				// with SaveToFiles adding suffixes for the companion files.
				string path = Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + fn, fn + ".xml");
				SaveToFiles(res, res.Model, res.Results, res.Messages, path);
			}
			catch (Exception e)
			{
				ideaLogger.LogError("Getting BIM model for selection failed", e);

				// Each part is replaced, not cleared, so nothing filled before the failure is
				// returned.
				res.Model = new OpenModel();
				res.Results = new OpenModelResult();
				res.Messages = new OpenMessages();
				res.Items = new List<BIMItemId>();
				res.Messages.Add(OpenMessage.Create(
					MessageNumber.HandlingErrorWithXmlSchemaImport,
					new OpenMessage(),
					"Crash",
					e.Message,
					null));
			}
		}




		/// <summary>
		/// Writes up to four XML files by appending a suffix to the path. For "...\Frame 1.xml",
		/// the ModelBIM goes to "Frame 1.xmlM", the model to "Frame 1.xml", results to "Frame
		/// 1.xmlR" and messages to "Frame 1.xmlE". The model file is written even when other parts
		/// are null. Any failure is logged and returns false, and files already written are left in
		/// place.
		/// </summary>
		protected bool SaveToFiles(ModelBIM res, OpenModel openStructModel, OpenModelResult openStructModelR, OpenMessages openMessages, string saveFileDialog)
		{
			try
			{
				if (res != null)
					SaveObjectToFile(res, "M", typeof(ModelBIM), saveFileDialog);

				SaveObjectToFile(openStructModel, "", typeof(OpenModel), saveFileDialog);

				if (openStructModelR != null)
					SaveObjectToFile(openStructModelR, "R", typeof(OpenModelResult), saveFileDialog);

				if (openMessages != null)
					SaveObjectToFile(openMessages, "E", typeof(OpenMessages), saveFileDialog);

				return true;
			}
			catch (Exception e)
			{
				ideaLogger.LogError("Saving the model files failed", e);
				return false;
			}
		}

		/// <summary>
		/// Uses a serializer built for the given type, so the object must be of that type. The file
		/// is created or overwritten as UTF-16, indented XML, and both the writer and the stream
		/// are disposed on leaving.
		/// </summary>
		protected void SaveObjectToFile(Object openStructModel, string ex, Type type, string saveFileDialog)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (FileStream sourceFileStream = new FileStream(saveFileDialog + ex, FileMode.Create))
			using (XmlWriter w = new XmlTextWriter(sourceFileStream, Encoding.Unicode))
			{
				((XmlTextWriter)w).Formatting = Formatting.Indented;

				serializer.Serialize(w, openStructModel);
			}
		}

		/// <summary>
		/// Makes AxisVM select exactly the given members and nodes. Other item types are ignored,
		/// and null selects nothing. Unlike ImportSelection, which reuses its export through
		/// ActivateInBIMAll, this opens an AxisVMExport just for this call.
		/// </summary>
		public override void ActivateInBIM(List<BIMItemId> items)
		{
			ideaLogger.LogInformation($"Activating selection in BIM: {items?.Count ?? 0} items selected.");

			SelectionAXIS selection = new SelectionAXIS();
			if (items != null)
			{
				ideaLogger.LogTrace($"Adding {items.Count} items into selection.");
				foreach (var item in items)
				{
					switch (item.Type)
					{
						case BIMItemType.Member:
							ideaLogger.LogTrace($"Adding member with id {item.Id} into selection.");
							selection.SelectedBeams.Add(item.Id);
							break;
						case BIMItemType.Node:
							ideaLogger.LogTrace($"Adding node with id {item.Id} into selection.");
							selection.SelectedNodes.Add(item.Id);
							break;
					}
				}
			}
			ideaLogger.LogDebug($"Selecting {selection.SelectedNodes.Count} nodes and {selection.SelectedBeams.Count} members.");
			using (AxisVMExport ideaExport = new AxisVMExport(iAxAppPtr))
			{
				ideaExport.SetActSelection(selection.SelectedBeams, selection.SelectedNodes);
			}
		}

		/// <summary>
		/// For "C:\p\Hall, .axs", GetFileNameWithoutExtension gives "Hall, " and trimming gives
		/// "Hall", so the folder is C:\p with the PrideZaDir prefix plus "Hall". A project path
		/// with no directory part gives an empty dir, and Path.Combine then returns a relative
		/// name.
		/// </summary>
		private string GetPrideZaDir()
		{
			string dir = Path.GetDirectoryName(projectNameInp);
			char[] charsToTrim = { ',', '.', ' ' };
			string projectName = Path.GetFileNameWithoutExtension(projectNameInp).TrimEnd(charsToTrim);
			string res = Path.Combine(dir, CI.Common.DefaultFileNames.PrideZaDir + projectName);
			ideaLogger.LogTrace($"GetPrideZaDir returns '{res}'.");
			return res;
		}
		#endregion protected methodes
	}
}
