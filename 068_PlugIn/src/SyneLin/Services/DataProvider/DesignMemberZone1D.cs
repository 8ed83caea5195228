/*
 * Builds parts of a bill-of-materials spreadsheet for a design-member zone and gathers section
 * data for it. A project-data block at fixed rows, a concrete table with a totals row and a
 * prestressing header are written through the SetBomText, SetBomNumber, SetBomFormula and
 * ApplyBomStyle helpers on a SheetModel. The concrete totals row uses spreadsheet formulas and
 * defined names, so cell positions must stay in step with the ranges those formulas build. A
 * reinforced section for a reinforcement type is resolved from one of three sources, a
 * cross-section rotation is read from the check member, and a 2D scene can be saved as a PNG
 * thumbnail.
 */
using CI.Auxiliaries;
using CI.CheckResult2DPresentation;
using CI.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using SyneLin.WsLibCssService;
using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using CI.CrossSection;
using GALVENO.Services.Concrete.ConcConcreteServices.Models.ConcreteResults;
using CI.DataModel;
using GALVENO.StructModel.Loading;
using CI.Common.UnitConverters;
using CI.SceneDrw2D;
using PrideZa.Spreadsheets.Abstractions;
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Setup;
using CI.Common.Math;
using CI.BasicTypes;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.Services.Common.StatickEquilibrium;
using CI.BasicTypes.Geometry3D;
using SyneLin.DesignMemberProperty.DataProvider;
using SyneLin.WsBase;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using SyneLin.Services.DataProvider.Properties;

namespace SyneLin.Services.DataProvider
{
	/// <summary>
	/// Implementation of 1d DataProviderService.
	/// IDesignMemberZone1D data provider for the zone of designmember.
	/// </summary>
	public partial class DesignMemberZone1D : IDesignMemberZone1D
	{
		/// <summary>
		/// Writes the concrete table: a title at posFromTop - 1, column headers at posFromTop, one
		/// row per record below them, and a totals row at posFromTop + count + 1. For example, with
		/// posFromTop 13 and two records, the title is row 12, the headers row 13, the data rows 14
		/// and 15, and row 16 holds B16 = SUM(B14:B15) and F16 = C16+D16+E16. The totals in columns
		/// 4 to 7 depend on which of tendons and ordinary reinforcement are present.
		/// </summary>
		private static void ConcreteBillOfMaterial(
			IList<BOMRecord> concretetList,
			SheetModel worksheet,
			ref int posFromTop,
			bool isTendon,
			bool isReinf)
		{
			// A unit value of 1 with the "signOnly" parameter is passed to the converters so that
			// each column header gets its unit label in brackets.
			double unit = 1;
			SetBomText(worksheet, posFromTop - 1, 1, Resources.Concrete);
			SetBomText(worksheet, posFromTop, 1, Resources.Name);
			SetBomText(worksheet, posFromTop, 2, $"{Resources.Volume} [{new GLLLConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop, 3, $"{Resources.WeightOfConcrete} [{new MassConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop, 4, $"{Resources.WeightOfReinforcement} [{new MassConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop, 5, $"{Resources.WeightOfPrestressReinforcement} [{new MassConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop, 6, $"{Resources.WeightOfMember} [{new MassConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop, 7, $"{Resources.AllReinforcement} [{new UnitWeightConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			// Records are placed in descending order of material name, and item.i gives each one
			// its row offset below the header row.
			IOrderedEnumerable<BOMRecord> records = concretetList.OrderByDescending(c => c.MaterialName);
			int lastColumn;
			foreach (var item in records.Select((value, i) => new
			{
				i,
				value
			}))
			{
				SetBomText(worksheet, posFromTop + item.i + 1, 1, item.value.MaterialName);
				SetBomNumber(worksheet, posFromTop + item.i + 1, 2, item.value.RecalculatedVolumeConcrete);
				SetBomNumber(worksheet, posFromTop + item.i + 1, 3, item.value.WeightConcrete);
			}

			// The header row and the data and totals styling span columns 1 to 7 unless the
			// reinforcement-only branch narrows them.
			lastColumn = 7;
			if (isTendon & isReinf)
			{
				// ReinfW, TendonW, TendonWM3 and ReinfWM3 are defined names, and the sheet must
				// define them for these totals to evaluate.
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 4, "ReinfW");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 5, "TendonW");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 6, $"C{posFromTop + records.Count() + 1}+D{posFromTop + records.Count() + 1}+E{posFromTop + records.Count() + 1}");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 7, "TendonWM3+ReinfWM3");
			}
			else if (isTendon && !isReinf)
			{
				SetBomNumber(worksheet, posFromTop + records.Count() + 1, 4, 0);
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 5, "TendonW");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 6, $"C{posFromTop + records.Count() + 1}+D{posFromTop + records.Count() + 1}+E{posFromTop + records.Count() + 1}");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 7, "TendonWM3");
			}
			else if (!isTendon & isReinf)
			{
				// Without tendons the prestress column is dropped: member weight moves to column
				// 5, all reinforcement moves to column 6, and the column 7 header is blanked.
				SetBomText(worksheet, posFromTop, 5, $"{Resources.WeightOfMember} [{new MassConverter().Convert(unit, typeof(double), "signOnly", null)}]");
				SetBomText(worksheet, posFromTop, 6, $"{Resources.AllReinforcement} [{new UnitWeightConverter().Convert(unit, typeof(double), "signOnly", null)}]");
				SetBomText(worksheet, posFromTop, 7, "");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 4, "ReinfW");
				// Member weight here sums only concrete (C) and reinforcement (D), because column
				// E now holds member weight itself.
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 5, $"C{posFromTop + records.Count() + 1}+D{posFromTop + records.Count() + 1}");
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 6, "ReinfWM3");
				lastColumn = 6;
			}
			else if (!isTendon && !isReinf)
			{
				// With neither reinforcement nor tendons, the reinforcement, prestress and
				// all-reinforcement totals are written as 0, and the member weight still sums C to
				// E.
				SetBomNumber(worksheet, posFromTop + records.Count() + 1, 4, 0);
				SetBomNumber(worksheet, posFromTop + records.Count() + 1, 5, 0);
				SetBomFormula(worksheet, posFromTop + records.Count() + 1, 6, $"C{posFromTop + records.Count() + 1}+D{posFromTop + records.Count() + 1}+E{posFromTop + records.Count() + 1}");
				SetBomNumber(worksheet, posFromTop + records.Count() + 1, 7, 0);
			}

			SetBomText(worksheet, posFromTop + records.Count() + 1, 1, Resources.Total);
			// CVol names the total volume cell so that other formulas can refer to it wherever the
			// table ends up.
			worksheet.DefinedNames["CVol"] = new CellRange(posFromTop + records.Count() + 1, 2, posFromTop + records.Count() + 1, 2);
			// Sums span only the data rows, from posFromTop + 1 to posFromTop + count. With an
			// empty list the totals row sits directly under the headers.
			SetBomFormula(worksheet, posFromTop + records.Count() + 1, 2, $"SUM(B{posFromTop + 1}:B{posFromTop + records.Count()})");
			SetBomFormula(worksheet, posFromTop + records.Count() + 1, 3, $"SUM(C{posFromTop + 1}:C{posFromTop + records.Count()})");
			ApplyBomStyle(worksheet, posFromTop - 1, 1, posFromTop - 1, 1, "HeaderStyle");
			worksheet.RowHeights[posFromTop - 1] = 20.0;
			ApplyBomStyle(worksheet, posFromTop, 1, posFromTop, lastColumn, "TableHeaderStyle");
			ApplyBomStyle(worksheet, posFromTop + 1, 1, posFromTop + records.Count(), lastColumn, "TableStyle");
			ApplyBomStyle(worksheet, posFromTop + records.Count() + 1, 1, posFromTop + records.Count() + 1, lastColumn, "tableResultCellStyle");
			// A two-decimal format covers rows 1 to 80 and columns 2 to 50 as a whole, not just
			// this table's cells.
			worksheet.NumberFormats.Add(new RangeNumberFormat(new CellRange(1, 2, 80, 50), "##0.00"));
		}

		/// <summary>
		/// Fills a fixed header block: labels in column 1 of rows 3 to 7 with their values in
		/// column 4, the bill-of-material title in row 9, and the design member name in row 11.
		/// </summary>
		private static void ProjectDataInfo(SheetModel worksheet, IProjectData projectData, string designMember)
		{
			SetBomText(worksheet, 3, 1, SyneLin.WsBase.Properties.Resources.ProjectData_Name);
			SetBomText(worksheet, 4, 1, SyneLin.WsBase.Properties.Resources.ProjectData_Number);
			SetBomText(worksheet, 5, 1, SyneLin.WsBase.Properties.Resources.ProjectData_Author);
			SetBomText(worksheet, 6, 1, SyneLin.WsBase.Properties.Resources.ProjectData_Description);
			SetBomText(worksheet, 7, 1, SyneLin.WsBase.Properties.Resources.ProjectData_Date);
			SetBomText(worksheet, 3, 4, projectData.ProjectName);
			SetBomText(worksheet, 4, 4, projectData.ProjectNo);
			SetBomText(worksheet, 5, 4, projectData.Author);
			SetBomText(worksheet, 6, 4, projectData.Description);
			// The creation date is written as day.month.year with no zero padding, as D.M.YYYY.
			SetBomText(worksheet, 7, 4, $"{projectData.DateOfCreate.Day}.{projectData.DateOfCreate.Month}.{projectData.DateOfCreate.Year}");
			SetBomText(worksheet, 9, 1, Resources.BillOfMaterial);
			SetBomText(worksheet, 11, 1, designMember);
			// Each label is merged across columns 1 to 3, which leaves column 4 free for the
			// value.
			worksheet.MergedRanges.Add(new CellRange(3, 1, 3, 3));
			worksheet.MergedRanges.Add(new CellRange(4, 1, 4, 3));
			worksheet.MergedRanges.Add(new CellRange(5, 1, 5, 3));
			worksheet.MergedRanges.Add(new CellRange(6, 1, 6, 3));
			worksheet.MergedRanges.Add(new CellRange(7, 1, 7, 3));
			// The header style runs over rows 9 to 11 of column 1, which covers row 10 as well
			// even though nothing is written there.
			ApplyBomStyle(worksheet, 9, 1, 11, 1, "HeaderStyle");
			for (int i = 9; i <= 11; i++)
			{
				worksheet.RowHeights[i] = 20.0;
			}

			ApplyBomStyle(worksheet, 3, 1, 7, 4, "projectDataStyle");
			for (int j = 3; j <= 7; j++)
			{
				worksheet.RowHeights[j] = 15.0;
			}
		}

		/// <summary>
		/// Writes the prestressing title at posFromTop - 3 and a two-row column header at
		/// posFromTop - 2 and posFromTop - 1, so posFromTop must be at least 4. The tendon columns
		/// are placed at C(4) to C(8), and the duct columns are fixed at 2 and 3.
		/// </summary>
		private static void CreateTendonHeader(
			SheetModel worksheet,
			int posFromTop,
			bool tendon,
			bool group,
			bool hasDucts,
			Func<int, int> C)
		{
			worksheet.RowHeights[posFromTop - 1] = 30.0;
			worksheet.RowHeights[posFromTop - 2] = 30.0;
			double unit = 1;
			SetBomText(worksheet, posFromTop - 3, 1, Resources.PrestressingReinforcement);
			// The first-column caption reflects which rows are listed: tendons, groups or both. If
			// neither applies, that caption stays empty.
			if (tendon & group)
			{
				SetBomText(worksheet, posFromTop - 2, 1, Resources.Tendon + "/" + Resources.Group);
			}
			else if (tendon && !group)
			{
				SetBomText(worksheet, posFromTop - 2, 1, Resources.Tendon);
			}
			else if (!tendon & group)
			{
				SetBomText(worksheet, posFromTop - 2, 1, Resources.Group);
			}

			// Duct diameter and length go under a shared Duct caption merged over columns 2 and 3.
			if (hasDucts)
			{
				SetBomText(worksheet, posFromTop - 2, 2, Resources.Duct);
				SetBomText(worksheet, posFromTop - 1, 2, $"{Resources.Diameter} [{new PLConverter().Convert(unit, typeof(double), "signOnly", null)}]");
				SetBomText(worksheet, posFromTop - 1, 3, $"{Resources.Length} [{new GLConverter().Convert(unit, typeof(double), "signOnly", null)}]");
				worksheet.MergedRanges.Add(new CellRange(posFromTop - 2, 2, posFromTop - 2, 3));
			}

			SetBomText(worksheet, posFromTop - 2, C(4), Resources.Tendon);
			SetBomText(worksheet, posFromTop - 1, C(4), Resources.Type);
			SetBomText(worksheet, posFromTop - 1, C(6), $"{Resources.Length} [{new GLConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			SetBomText(worksheet, posFromTop - 1, C(7), Resources.NumOfStrands);
			SetBomText(worksheet, posFromTop - 1, C(8), $"{Resources.OverHangOfStrands} [{new GLConverter().Convert(unit, typeof(double), "signOnly", null)}]");
			// Column 1 is merged down both header rows. The Tendon caption spans C(4) to C(8), and
			// the Type label spans C(4) and C(5).
			worksheet.MergedRanges.Add(new CellRange(posFromTop - 2, 1, posFromTop - 1, 1));
			worksheet.MergedRanges.Add(new CellRange(posFromTop - 2, C(4), posFromTop - 2, C(8)));
			worksheet.MergedRanges.Add(new CellRange(posFromTop - 1, C(4), posFromTop - 1, C(5)));
		}

		/// <summary>
		/// Returns the CssRotation of the presentation attribute on the first 1D element of the
		/// first 1D member of the first design member in a compound check member's group. It falls
		/// back to 0.0 when the check member is not compound, the group is null, or any link in
		/// that chain is missing.
		/// </summary>
		private double SelectedSingleCheckSectionLcsRotation()
		{
			if (!(checkMember is ICompoundCheckMember1D compoundCheckMember) || compoundCheckMember.GroupMembers == null)
			{
				return 0.0;
			}

			CI.Common.CheckMember.IDesignMember designMember = compoundCheckMember.GroupMembers.OfType<CI.Common.CheckMember.IDesignMember>().FirstOrDefault();
			if (designMember != null && designMember.Members.Count > 0)
			{
				IMember1D member = designMember.Members.OfType<IMember1D>().FirstOrDefault();
				if (member == null || member.Elements1D == null || member.Elements1D.Count == 0)
				{
					return 0.0;
				}

				IPresentationAttribute attribute = (member.Elements1D[0] as IMemberAttributes).GetAttribute<IPresentationAttribute>();
				if (attribute != null)
				{
					return attribute.CssRotation;
				}
			}

			return 0.0;
		}

		/// <summary>
		/// Resolves a reinforced section from the first source that is set: a reinforcement file
		/// template in XML, then a library template, then a stored section id. These checks form an
		/// else-if chain, so a set source that fails gives null and no later source is tried.
		/// Returns null for a null type.
		/// </summary>
		private IReinforcedSection GetReinforcedSection(ReinforcementTypeData reinforcementType)
		{
			IReinforcedSection result = null;
			if (reinforcementType == null)
			{
				return result;
			}

			if (reinforcementType.ReinforcementFileTemplateData != null)
			{
				IReinforcedSection reinforcedSection = null;
				MemoryStream memoryStream = reinforcementType.ReinforcementFileTemplateData.ReadData();
				if (memoryStream != null)
				{
					XElement xElement = XElement.Load(memoryStream);
					if (xElement != null)
					{
						Container<IReinforcedSection> container = new Container<IReinforcedSection>();
						// The first section read from the XML serves only as a source of shape
						// type and reinforcement. A new section is then built on the model's own
						// cross-section, looked up by CssId1.
						container.ReadXElement<ReinfSectionBase>(xElement, null, null, true);
						if (container.Any())
						{
							reinforcedSection = container.FirstOrDefault();
							DeserializeReinforcedSection(reinforcedSection);
						}
					}
				}

				if (reinforcedSection != null)
				{
					IContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> cssContainer = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
					cssContainer.GetElements().TryGetValue(reinforcementType.CssId1, out var crossSection1);
					if (crossSection1 != null)
					{
						// Different start and end cross-section ids give a tapered section that
						// interpolates toward CssId2. Equal ids give a plain section.
						if (reinforcementType.CssId1 != reinforcementType.CssId2)
						{
							cssContainer.GetElements().TryGetValue(reinforcementType.CssId2, out var crossSection2);
							result = new TaperedReinfSection();
							result.CrossSection = crossSection1;
							(result as ITaperedReinfSection).InterpolationCss = crossSection2;
						}
						else
						{
							result = new ReinfSection(crossSection1);
						}

						result.ShapeType = reinforcedSection.ShapeType;
						// If CssId1 is not in the model's cross-section container, no section is
						// built and the method returns null.
						result.CopyReinforcement(null, null, reinforcedSection, isSymmetry: true);
						result.OnChangeCrossSectionData(null, null, true, true);
					}
				}
			}
			else if (reinforcementType.ReinforcementTemplateData != null)
			{
				IReinfSectItem reinfSectItem = ReinfSectItemFactory.Create(reinforcementType.ReinforcementTemplateData.LibId);
				if (reinfSectItem == null)
				{
					return result;
				}

				// A column template yields a Column member type and anything else a Beam. The
				// section's shape type is recognised from this member type once the template data
				// is applied.
				MemberType structureMemberType = (ReinfSectItemFactory.IsColumnTeplate(reinfSectItem) ? MemberType.Column : MemberType.Beam);
				ICalculationSetup concreteSetup = MemberDataOperation.GetConcreteSetup(serviceInputParam.StructuralModel.DesignCode, serviceInputParam.StructuralModel.ContainerStorage);
				// The reinforcement material map and concrete setup are handed to the template so
				// that its bars resolve to materials and settings of this model.
				IDictionary<int, IMaterial> mapReinfMat = GetMapReinfMat();
				IContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection> cssContainer = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<GALVENO.StructModel.Libraries.CrossSection.ICrossSection>();
				cssContainer.GetElements().TryGetValue(reinforcementType.CssId1, out var crossSection1);
				if (crossSection1 != null)
				{
					IReinforcedSection reinforcedSection2;
					if (reinforcementType.CssId1 != reinforcementType.CssId2)
					{
						cssContainer.GetElements().TryGetValue(reinforcementType.CssId2, out var crossSection2);
						reinforcedSection2 = new TaperedReinfSection();
						reinforcedSection2.CrossSection = crossSection1;
						(reinforcedSection2 as ITaperedReinfSection).InterpolationCss = crossSection2;
					}
					else
					{
						reinforcedSection2 = new ReinfSection(crossSection1);
					}

					reinfSectItem.UpdateIReinforcedSection(reinforcedSection2, reinforcementType.ReinforcementTemplateData.ReadData(), mapReinfMat, concreteSetup, isSymmetry: true);
					reinforcedSection2.AutoRecognizeShapeType(structureMemberType);
					result = reinforcedSection2;
				}
			}
			else if (reinforcementType.ReinforcementCrossSectionId > 0 && serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IReinforcedSection>().GetElements()
				.TryGetValue(reinforcementType.ReinforcementCrossSectionId, out var storedSection) && storedSection != null)
			{
				ICalculationSetup concreteSetup2 = MemberDataOperation.GetConcreteSetup(serviceInputParam.StructuralModel.DesignCode, serviceInputParam.StructuralModel.ContainerStorage);
				// A stored section is cloned rather than returned, so the clearing of tendon
				// layers below does not alter the stored one.
				result = storedSection.CreateCloneReinfSection(concreteSetup2);
			}

			if (result == null)
			{
				return result;
			}

			// Tendon and duct layers are cleared, so the section returned from every source
			// carries only ordinary reinforcement.
			if (result.TendonLayers != null)
			{
				result.TendonLayers.Clear();
			}

			if (result.TendonDuctLayers != null)
			{
				result.TendonDuctLayers.Clear();
			}

			return result;
		}

		/// <summary>
		/// Renders the scene to PNG in memory at the given width and height, rewinds the stream,
		/// and writes it to thumbnailFileName. File.Create replaces an existing file of that name.
		/// Returns false if rendering or writing throws any exception, and true otherwise.
		/// </summary>
		private bool CreateThumbnailFile(Scene2D scene, string thumbnailFileName, double width, double height)
		{
			try
			{
				MemoryStream memoryStream = new MemoryStream();
				PngFromScene2D.Go(scene, null, StatusCoordShape.STATUS_COORD_NONE, width, height, memoryStream);
				memoryStream.Position = 0L;
				using (FileStream fileStream = File.Create(thumbnailFileName))
				{
					memoryStream.CopyTo(fileStream);
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}
	}
}
