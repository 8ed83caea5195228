/*
 * Builds the brief table of tendon results as a raw HTML string rather than through SimpleTable.
 * Table first calls TableData, which sorts the tendons by name and keeps only those that some
 * design member's prestressed attribute lists. For each of these it gets the tendon result and,
 * where short-term losses exist, the first and last stage results. Each tendon then takes two body
 * rows under a matching two-row header. Null is returned at each point where nothing is left to
 * show.
 */
using CI.Common.UnitConverters;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common.HtmlProtocol.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace GALVENO.UI.Services.Prestress
{
	public class HtmlTableTendonResultBrief
	{
		TendonResults tendonResults;
		IEnumerable<ITendon> tendons;
		ResourceDictionary resources;
		/// <summary>
		/// Queried only for tendons whose result has short-term losses.
		/// </summary>
		TendonsStageResultProvider tendonsStageResultProvider;
		/// <summary>
		/// Passed unchanged into every TendonLossesViewModel; the calculation data for a result is
		/// taken from the project instead.
		/// </summary>
		GALVENO.Services.Setup.Concrete.IConcSetup concSetup;

		public HtmlTableTendonResultBrief(ResourceDictionary resources, TendonResults tendonResults, IEnumerable<ITendon> tendons,
			TendonsStageResultProvider tendonsStageResultProvider, GALVENO.Services.Setup.Concrete.IConcSetup concSetup)
		{
			this.tendonResults = tendonResults;
			this.tendons = tendons;
			this.resources = resources;
			this.tendonsStageResultProvider = tendonsStageResultProvider;
			this.concSetup = concSetup;
		}

		public string Table()
		{
			// The tendon sequence is enumerated here by Any and again inside TableData.
			if (tendonResults == null || tendons == null || !tendons.Any())
				return null;

			List<TendonLossesViewModel> tableData = TableData(tendonResults, tendons, concSetup);

			// The data list is empty when no tendon belongs to any design member, and then no HTML
			// is produced.
			if (tableData == null || !tableData.Any())
				return null;

			// Each converter serves twice: called with "htmlSign" on the value 1.0, its string
			// result becomes the unit label in the header, and later it formats the cell values
			// with "default", so a column's label and its values come from the same converter.
			CI.Common.UnitConverters.PLLConverter pLLConverter = new CI.Common.UnitConverters.PLLConverter();
			string AreaUnit = pLLConverter.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();
			CI.Common.UnitConverters.StressConverter stressConverter = new CI.Common.UnitConverters.StressConverter();
			string StressUnit = stressConverter.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();
			CI.Common.UnitConverters.GLConverter lengthConv = new CI.Common.UnitConverters.GLConverter();
			string GeometryUnit = lengthConv.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();
			// The elongation columns use DeflectConverter and their own unit label, while Lset and
			// the other lengths use GLConverter.
			CI.Common.UnitConverters.DeflectConverter lengthAbsConverter = new CI.Common.UnitConverters.DeflectConverter();
			string GeometryUnitAbs = lengthAbsConverter.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();
			CI.Common.UnitConverters.AngleConverter angleConverter = new CI.Common.UnitConverters.AngleConverter();
			string AngleUnit = angleConverter.Convert(1.0, typeof(string), "htmlSign", System.Globalization.CultureInfo.CurrentCulture).ToString();

			StringBuilder sb = new StringBuilder();
			sb.AppendLine("<div> <table>");
			sb.AppendLine("<thead><tr>");

			// Name spans both header rows, so the first row has eight cells and the second seven.
			// Each second-row header sits under a first-row one: Strands under Material, σa under
			// Ap, and so on up to Lset under θ.
			sb.AppendFormat("\t\t\t<th rowspan=\"2\"><div>{0}</div></th>", PrideZa.Translation.Resources.DictionaryTendonDesigner_Name);
			sb.AppendFormat("\t\t\t<th><div>{0}</div></th>", PrideZa.Translation.Resources.DictionaryTendonDesigner_Material);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("A", "p"), AreaUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_TendonArea);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", PrideZa.Translation.Resources.DictionaryTendonDesigner_Length, GeometryUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_TotalLength);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("L", "s"), GeometryUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_StraightLength);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("L", "arc"), GeometryUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_ArcLength);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("R", "min"), GeometryUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_Rmin);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", "θ", AngleUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_AngleTurn);

			sb.AppendLine("</tr>");
			sb.AppendLine("<tr>");
			sb.AppendFormat("\t\t\t<th><div>{0}</div></th>", PrideZa.Translation.Resources.DictionaryTendonDesigner_Strands);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("σ", "a"), StressUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_AnchoringStress);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("σ", "min"), StressUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_SumMinStress);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("σ", "max"), StressUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_SumMaxStress);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("e", "ba"), GeometryUnitAbs, PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationBeforeAnch);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("e", "aa"), GeometryUnitAbs, PrideZa.Translation.Resources.DictionaryTendonDesigner_ElongationAfterAnch);
			sb.AppendFormat("\t\t\t<th title=\"{2}\"><div>{0}</div><div class=\"unit\">[{1}]</div></th>", ProtocolHelpersCs.WriteSubscriptValue("L", "set"), GeometryUnit, PrideZa.Translation.Resources.DictionaryTendonDesigner_Lset);

			sb.AppendLine("</tr></thead>");
			sb.AppendLine("<tbody>");

			// The counter is incremented before the test, so the first tendon (1) gets plain rows,
			// the second (2) gets altRow, and so on.
			int rowIdx = 0;
			foreach (TendonLossesViewModel row in tableData)
			{
				rowIdx++;

				if (rowIdx % 2 != 0)
					sb.AppendLine("<tr>");
				else
					sb.AppendLine("<tr class=\"altRow\">");

				// Name also spans two rows, matching its header. Text values are HTML-encoded,
				// while numbers pass through their converter.
				sb.AppendFormat("\t\t\t<td rowspan=\"2\">{0}</td>", ProtocolHelpersCs.EncodeSpecialCharacters(row.Name));
				sb.AppendFormat("\t\t\t<td>{0}</td>", ProtocolHelpersCs.EncodeSpecialCharacters(row.Material));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", pLLConverter.Convert(row.Ap, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthConv.Convert(row.Length, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthConv.Convert(row.Lstraight, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthConv.Convert(row.Larc, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthConv.Convert(row.Rmin, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", angleConverter.Convert(row.AngleTurn, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));

				sb.AppendLine("</tr>");
				// The second row repeats the same parity test, so both rows of one tendon share
				// one background and read as a single band.
				if (rowIdx % 2 != 0)
					sb.AppendLine("<tr>");
				else
					sb.AppendLine("<tr class=\"altRow\">");
				// Strands is written as it is, with no converter and no encoding.
				sb.AppendFormat("\t\t\t<td>{0}</td>", row.Strands);
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", stressConverter.Convert(row.AnchoringStress, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", stressConverter.Convert(row.MinStress, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", stressConverter.Convert(row.MaxStress, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthAbsConverter.Convert(row.ElongationBeforeAnch, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthAbsConverter.Convert(row.ElongationAfterAnch, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));
				sb.AppendFormat("\t\t\t<td class=\"right\">{0}</td>", lengthConv.Convert(row.Lset, typeof(double), "default", System.Globalization.CultureInfo.CurrentCulture));

				sb.AppendLine("</tr>");
			}

			sb.AppendLine("</tbody>");
			sb.AppendLine("</table></div>");


			return sb.ToString();
		}

		/// <summary>
		/// Returns null only when tendons is null; tendonResults must not be null, because its
		/// Project is read at once.
		/// </summary>
		public List<TendonLossesViewModel> TableData(TendonResults tendonResults, IEnumerable<ITendon> tendons,
			GALVENO.Services.Setup.Concrete.IConcSetup concSetup)
		{
			if (tendons == null)
				return null;

			List<TendonLossesViewModel> tableData = new List<TendonLossesViewModel>();

			// The design members are read once and then scanned again for every tendon, so the
			// work grows with tendons times members.
			IEnumerable<CI.Common.CheckMember.IDesignMember> members = tendonResults.Project.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>().GetElements().Values;

			foreach (ITendon tendon in tendons.OrderBy(d => d.Name))
			{
				TendonResultBriefRowGroup groupRow = new TendonResultBriefRowGroup();

				CI.Common.CheckMember.IDesignMember designMember = null;
				GALVENO.Services.Prestress.IPrestressedAttribute prestressedAttribute = null;
				// The first member whose prestressed attribute contains the tendon wins, and the
				// break keeps prestressedAttribute set to that member's attribute for the result
				// lookup below.
				foreach (CI.Common.CheckMember.IDesignMember s in members)
				{
					prestressedAttribute = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, s);
					if (prestressedAttribute != null && prestressedAttribute.Tendons.Contains(tendon))
					{
						designMember = s;
						break;
					}
				}

				// A tendon found in no member adds no row, so the list can be shorter than the
				// tendon sequence.
				if (designMember != null)
				{
					if (tendon != null)
					{
						// The result is looked up with pretensioned calculation data built from
						// the project's concrete setup and calculation data, not from the
						// concSetup argument.
						GALVENO.Services.Prestress.ITendonResult tendonResult = tendonResults.GetResult(tendon, prestressedAttribute.GetPretensionedCalculationData(tendon, tendonResults.Project.ConcreteSetup, tendonResults.Project.ProjectConcreteCalcData));

						ITendonStageResult tendonStageResultL1 = null;
						ITendonStageResult tendonStageResultL2 = null;

						// Without short-term losses no stage results are requested, and the view
						// model gets null for both stages.
						if (tendonResult.ListShortTermLosses.Any())
						{
							IList<ITendonStageResult> stageResults = tendonsStageResultProvider.GetTendonPrestressedStageResult(tendon, tendonResult);
							// The first stage becomes L1 and the last becomes L2: with three
							// stages L1 is stage 0 and L2 is stage 2, and with one stage both are
							// the same object.
							tendonStageResultL1 = stageResults != null && stageResults.Any() ? stageResults.FirstOrDefault() : null;
							tendonStageResultL2 = stageResults != null && stageResults.Any() ? stageResults.LastOrDefault() : null;
						}

						tableData.Add(new TendonLossesViewModel(tendonResult, tendonStageResultL1, tendonStageResultL2, concSetup));
					}
				}
			}
			return tableData;
		}
	}
}
