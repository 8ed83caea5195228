/*
 * Turns a list of cross-section joints into a three-column SimpleTable of name, type and own
 * weight, mapping each joint to a row object that holds display strings. The type text comes from
 * the joint converter with the "Type" parameter, and the own-weight text from a bool-name
 * converter. A null or empty list yields null rather than an empty table, so callers must check
 * the result.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;

namespace GALVENO.ConcServicePresentation.Presenters {
	/// <summary>
	/// Row object whose property names are the keys the column definitions refer to through nameof.
	/// </summary>
	internal class HtmlTableJointsVM {
		public string Name { get; set; }
		public string Type { get; set; }
		public string OwnWeight { get; set; }
	}

	public class HtmlTableJoints : HtmlTable {
		private IList<ICssJoint> joints;

		/// <summary> Constructor</summary>
		public HtmlTableJoints(IList<ICssJoint> joints, System.Windows.ResourceDictionary resources) : base(resources)  {
			this.joints = joints;
		}

		/// <summary> Get Table</summary>
		public override SimpleTable Table() {
			// Null tells the caller to add no table at all.
			if (joints == null || joints.Count < 1)
				return null;

			var typeConvertor = new UI.Services.Concrete.ServicePoint.Results.Converters.JointConverter();
            var boolConvertor = new UI.Services.Converters.BoolNameConverter();

			var list = new List<HtmlTableJointsVM>();
			foreach (var joint in joints) {
				list.Add(new HtmlTableJointsVM {
					Name = joint.Name,
					Type = typeConvertor.Convert(joint, typeof(string), "Type") as string,
					OwnWeight = boolConvertor.Convert(joint.OwnWeight, typeof(string), null, null) as string
				});
			}

			// The order of definitions here is the column order in the output table.
			var columnsDefinitions = new List<TableColumnDefinition> {
				new TableColumnDefinition(nameof(HtmlTableJointsVM.Name),
					PrideZa.Translation.Resources.ReinfSectionDictionary_joint),
				new TableColumnDefinition(nameof(HtmlTableJointsVM.Type),
					PrideZa.Translation.Resources.ReinfSectionDictionary_type),
				new TableColumnDefinition(nameof(HtmlTableJointsVM.OwnWeight),
					PrideZa.Translation.Resources.ReinfSectionDictionary_ownWeight) };
			return new SimpleTable(list, columnsDefinitions);
		}
	}
}
