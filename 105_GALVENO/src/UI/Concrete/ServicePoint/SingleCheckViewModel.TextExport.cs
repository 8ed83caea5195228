/*
 * Computes interaction diagram points for the selected single-check section and exports them
 * either to a tab-separated text file or through SaveToExcel. ExportId prepares the
 * result-presentation settings, builds the calculation input from the section and its loads, runs
 * the calculator, and then dispatches on the command parameter. SaveToTXT writes the permanent and
 * accidental point groups followed by fixed explanation lines. ExcelVisibility reports whether the
 * Excel features are available, based on whether the Excel ProgID is registered.
 */
using System;
using System.Windows;
using System.IO;

using CI.Common;
using CI.DataModel;
using GALVENO.UI.Common;
using GALVENO.Services.Setup;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Calculations.CalculationControl;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Services.Concrete.ServicePoint.Calculations;

namespace GALVENO.UI.Concrete.ServicePoint
{
	/// <summary>
	/// Single check project viewmodel
	/// </summary>
	public partial class SingleCheckViewModel : NotifyPropertyChangedImpl, GALVENO.UI.Common.IServiceViewModel, IDisposable
	{
		#region Action methods

		/// <summary>
		/// Expects par to be "ToFile" or "ToExcel". Any other value still runs the whole
		/// calculation and shows any message, but exports nothing.
		/// </summary>
		private void ExportId(object par)
		{
			// This runs before the calculator is obtained and called, so the settings are in place
			// for this calculation.
			viewModelOperations.SetPropertiesForIDExport(Project.ResultPresentationSetting);
			Object loadsObject = LoadsInSectionFactory.GetLoadsObject(SelectedSingleCheckSection);

			CalculationInputParam calculationInputParam = new CalculationInputParam(
				SelectedSingleCheckSection.ReinfSection,
				loadsObject,
				SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(),
				SelectedSingleCheckSection.DesignMemberSpanIndex,
				SelectedSingleCheckSection.DesignMemberTimeAxisIndex,
				SelectedSingleCheckSection.Time,
				TypeOfSLSCalculation.Everything);
			// The cast uses "as", so if the calculator returns a different type, result is null.
			ResDiagramPoints result = viewModelOperations.GetInteractionDiagramPointsCalculator().Calculate(calculationInputParam) as ResDiagramPoints;
			// The flag is read after Calculate returns, so it reflects the parameter's state after
			// the calculation. The message appears before any file dialog or export.
			if (calculationInputParam.AllowFindOnly2D == true)
			{
				MessageBox.Show(Properties.Resources.IDMessage);
			}

			switch (par.ToString())
			{
				case "ToFile":
					var filter = "ID points (*.txt)|;*.txt|All files (*.*)|*.*";
					string title = "Open file";
					var path = Common.FileDialogHelper.SaveFile(filter, title);
					// A null path ends the export without writing a file.
					if (path == null)
						return;
					SaveToTXT(result, path);
					break;
				case "ToExcel":
					SaveToExcel(result);
					break;
				default:
					//nothing happens
					break;
		}




		}

		/// <summary>
		/// The StreamWriter creates or overwrites the file. A null or empty group writes nothing,
		/// not even its name or header, so the column header appears once at the top of each
		/// non-empty group.
		/// </summary>
		private void SaveToTXT(ResDiagramPoints result, string fileName)
		{
			using (StreamWriter file = new StreamWriter(fileName))
			{
				if (result.PermanentForces != null)
				{
					int i = 0;
					foreach (ResultDiagramCapacityUltimaLimitMoments resultDiagram in result.PermanentForces)
					{
						// The group name and the column header line go before the first point.
						if (i == 0)
						{
							string header = "Permanent";
							file.WriteLine(header);
							string chars = "N\tMu1\tMu2\tMuy1\tMuz1\tMuy2\tMuz2";
							file.WriteLine(chars);
						}
						{
							// Each row holds N, My and Mz of Fu, then My and Mz of Fu1 and of Fu2,
							// to two decimals in the current culture. For example, 12.347 becomes
							// 12.35.
							string text = string.Format("{0:0.00}\t{1:0.00}\t{2:0.00}\t{3:0.00}\t{4:0.00}\t{5:0.00}\t{6:0.00}",
								resultDiagram.Fu.N,	resultDiagram.Fu.My, resultDiagram.Fu.Mz,
									resultDiagram.Fu1.My, resultDiagram.Fu1.Mz,
										resultDiagram.Fu2.My, resultDiagram.Fu2.Mz);
							file.WriteLine(text);
						}
						i++;
					}
				}

				// Uses the same layout as the permanent group, under its own name and header.
				if (result.AccidentalForces != null)
				{
					int i = 0;
					foreach (ResultDiagramCapacityUltimaLimitMoments resultDiagram in result.AccidentalForces)
					{
						if (i == 0)
						{
							string header = "Accidental";
							file.WriteLine(header);
							string chars = "N\tMu1\tMu2\tMuy1\tMuz1\tMuy2\tMuz2";
							file.WriteLine(chars);
						}
						{
							string text = string.Format("{0:0.00}\t{1:0.00}\t{2:0.00}\t{3:0.00}\t{4:0.00}\t{5:0.00}\t{6:0.00}",
								resultDiagram.Fu.N, resultDiagram.Fu.My, resultDiagram.Fu.Mz,
									resultDiagram.Fu1.My, resultDiagram.Fu1.Mz,
										resultDiagram.Fu2.My, resultDiagram.Fu2.Mz);
							file.WriteLine(text);
						}
						i++;
					}
				}

				// The explanation lines are always written, even when both groups are null.
				file.WriteLine(Properties.Resources.EvaluationID_Line1);
				file.WriteLine(Properties.Resources.EvaluationID_Line2);
				file.WriteLine(Properties.Resources.EvaluationID_Line3);
				file.WriteLine(Properties.Resources.EvaluationID_Line4);
				file.WriteLine(Properties.Resources.EvaluationID_Line5);
				file.WriteLine(Properties.Resources.EvaluationID_Line6);
				file.WriteLine(Properties.Resources.EvaluationID_Line7);
				file.WriteLine(Properties.Resources.EvaluationID_LineN);
				file.WriteLine(Properties.Resources.EvaluationID_LineMu1);
				file.WriteLine(Properties.Resources.EvaluationID_LineMu2);
				file.WriteLine(Properties.Resources.EvaluationID_LineMuy1);
				file.WriteLine(Properties.Resources.EvaluationID_LineMuz1);
				file.WriteLine(Properties.Resources.EvaluationID_LineMuy2);
				file.WriteLine(Properties.Resources.EvaluationID_LineMuz2);
			}
		}

		#endregion

		/// <summary>
		/// Visibility of Excel features
		/// </summary>
		public Visibility ExcelVisibility
		{
			get
			{
				// The ProgID lookup runs every time the getter is read. If Excel is not
				// registered, the property returns Collapsed.
				if (Type.GetTypeFromProgID("Excel.Application") != null)
					return Visibility.Visible;
				else
					return Visibility.Collapsed;
			}
		}
	}
}
