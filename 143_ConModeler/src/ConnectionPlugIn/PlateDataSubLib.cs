/*
 * Holds the fields every plate shares (steel material, thickness and plate editor shape) and
 * converts them between library data and a PlateDataBase. AddMyDefine registers the fields and
 * stores the units provider that MyValidate later hands to ValidatePlateThickness, so it must run
 * first. The provider is only used when the thickness exceeds 0.5. A material travels as "#" plus
 * its id in PlateDataBase and as a MatOpCmdProp id in library data; ids below 1 mean no material.
 */
using CI.Common;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.Connections.Data.PlateEditor;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using ConModeler.Properties;
using PartType = SyneLin.Connections.Data.PlateEditor.PartType;

namespace ConModeler.ConnectionPlugIn
{
    public class PlateDataSubLib : ILibCmdSubItem<PlateDataBase>
    {
        /// <summary>
        /// Ids 150–152; EndPlateDataSubLib places its own fields in the same definition under other
        /// numbers.
        /// </summary>
        public enum myID : int {
			Material = 150,
			Thickness = 151,
			Editor = 152,
        }

        private double defaultThickness;
		/// <summary>
		/// Set by AddMyDefine and read by MyValidate; it stays null until AddMyDefine has run.
		/// </summary>
		private IUnitsProvider unitsProvider;

        public PlateDataSubLib(double defaultThickness = 0.01)
        {
            this.defaultThickness = defaultThickness;
        }

        public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider)
        {
            AddMyDefine(def, PartType.Plate, context, unitsProvider);
        }

        public void AddMyDefine(LibItemDefine def, PartType partType, IConnectionEditorContext context, IUnitsProvider unitsProvider)
        {
            var rounding = context.Rounding;
            def.AddObject((int)myID.Material, Resources.MaterialCaption, Resources.Cmd_Plt_MaterialTT, new MatOpCmdProp() { Filter = MaterialType.Steel, DefaultValue = true }, true);
            // The snapped default is multiplied by 1000 and written with two decimals for Plate_T;
            // for example, 0.01 becomes "10.00" if rounding keeps it at 0.01.
            def.AddObject((int)myID.Thickness, Resources.ThicknessCaption, Resources.Cmd_Plt_ThicknessTT, SimpleCssFactory.Plate_T((DefaultSizeHelper.GetClosestDefaultSize(defaultThickness, rounding) * 1000).ToString("F2")), true, TypeUnit.PlateThickness);
            PlateEditorData data = PlateEditorData.Default;
			// The parameterless AddMyDefine passes Plate here, while EndPlateDataSubLib passes
			// EndPlates.
			data.PartType = partType;
			def.AddObject((int)myID.Editor, Resources.PlateEditor, string.Empty, data, true);
			this.unitsProvider = unitsProvider;

		}

        /// <summary>
        /// The editor field is always flagged unvisible through Add, which throws if that key is
        /// already present. The result is the thickness check's message, which is empty when the
        /// thickness is valid.
        /// </summary>
        public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
        {
            ret.UnVisibility.Add((int)myID.Editor, true);
            return ValidatePlateThickness(data.ReadObject<PlateMprlData>((int)myID.Thickness).Thickness, this.unitsProvider);
		}

        public void SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
        {
            WriteVisibility(unVisibility, (int)myID.Material, unvisibility);
            WriteVisibility(unVisibility, (int)myID.Thickness, unvisibility);
        }

        private void WriteVisibility(Dictionary<int, bool?> unVisibility, int key, bool? value)
        {
            if (unVisibility.ContainsKey(key))
            {
                unVisibility[key] = value;
            }
            else
            {
                unVisibility.Add(key, value);
            }
        }

        public void FromCM(LibItemData libData, PlateDataBase cmdData, IConnectionEditorContext context)
        {
            int matId = 0;
            // Only a name starting with # carries an id: "#12" gives 12, while null, empty or
            // other names leave 0. "#" alone or "#x" makes int.Parse throw.
            if (!string.IsNullOrEmpty(cmdData.PlateMaterialName) && cmdData.PlateMaterialName.Substring(0, 1).Equals("#"))
            {
                matId = int.Parse(cmdData.PlateMaterialName.Substring(1, cmdData.PlateMaterialName.Length - 1));
            }

            libData.WriteObject((int)myID.Thickness, SimpleCssFactory.Plate_T((cmdData.Thickness * 1000).ToString("F2")));
            // The stored material object is read and only its MatId is replaced, so its other
            // settings, such as the steel filter, are kept.
            MatOpCmdProp material = libData.ReadObject<MatOpCmdProp>((int)myID.Material);
            material.MatId = matId;
            libData.WriteObject((int)myID.Material, material);

			// The editor field is written only when the first shape has operations; otherwise it
			// keeps its previous value.
			if (cmdData.ShapeData != null && cmdData.ShapeData.Count > 0 && cmdData.ShapeData[0].Operations.Count > 0)
			{
				libData.WriteObject((int)myID.Editor, cmdData.ShapeData[0]);
			}
		}

        public void ToCM(PlateDataBase cmdData, LibItemData libData, IConnectionEditorContext context)
        {
            cmdData.Thickness = libData.ReadObject<PlateMprlData>((int)myID.Thickness).Thickness;

            MatOpCmdProp material = libData.ReadObject<MatOpCmdProp>((int)myID.Material);
            // Ids below 1, including the 0 that FromCM writes for names without #, come back as a
            // null name.
            if (material.MatId < 1)
            {
                cmdData.PlateMaterialName = null;
            }
            else
            {
                cmdData.PlateMaterialName = "#" + material.MatId.ToString();
            }
            cmdData.ShapeData = new List<PlateEditorData>();
			var shapeData = libData.ReadObject<PlateEditorData>((int)myID.Editor);
			// Any non-null operation list, even an empty one, puts the editor data into the
			// result; with null the list stays empty.
			if (shapeData.Operations != null)
			{
				if (shapeData.Operations?.Count >= 0)
				{
					cmdData.ShapeData.Add(shapeData);
				}
			}

		}

		/// <summary>
		/// Always adds one material entry and returns true. The path is the workspace material's
		/// name, or empty when no id is set.
		/// </summary>
		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
        {
			MatOpCmdProp material = libData.ReadObject<MatOpCmdProp>((int)myID.Material);
			result.Add(
				new ExternalRefData
				{
					Type = ExternalRefType.Material,
					VariableName = myID.Material.ToString(),
					Path = material.MatId < 1 ? "" : context.DataWs.Materials[material.MatId].ReadName()
				});
			return true;
        }

        /// <summary>
        /// Returns empty for thicknesses from 0 to 0.5 inclusive. Above 0.5, the limit is formatted
        /// through the length unit converter, once as a value and once as its unit sign, and the
        /// two are joined by a space.
        /// </summary>
        public static string ValidatePlateThickness(double thickness, IUnitsProvider unitsProvider)
        {
			if (thickness < 0)
			{
				return string.Format(Resources.NegativeValue, Resources.ThicknessCaption);
			}
			if (thickness > 0.500)
			{
				var converter = unitsProvider.Units[TypeUnit.Length].Converter;
				// add litl space for better visibility
				var value = converter.Convert(0.500, typeof(string), "default", null );
				var unit = converter.Convert(0.500, typeof(string), "signOnly", null);
				return string.Format(Resources.PlateIsTooThick, $"{value} {unit}");

			}
			return string.Empty;
		}

        /// <summary>
        /// Replaces the whole material object, unlike FromCM, which changes only the id.
        /// </summary>
        public void WritePltMaterial(LibItemData libData, MatOpCmdProp pltMat)
        {
            libData.WriteObject((int)myID.Material, pltMat);
        }
    }
}
