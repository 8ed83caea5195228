/*
 * Builds the general-data part of a report for one substructure: a title, an isometric picture,
 * tables for designed and adjacent members, concrete member data, a picture of each distinct
 * cross-section, and line and point loads per load case, followed by the remarks section. Create
 * fixes the order, and most Add methods look up the substructure again from data.Model by
 * data.SubStructureKey before writing chapters, headings, tables and images to the builder. Model
 * values become text through the unit converters from UnitConverterProvider. Small static helpers
 * build two-column parameter/value tables and format supports, coordinates and exposure classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Data;
using CI.Common.CheckMember;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel;
using CI.ProjectData;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using PrideZa.ReportTools;
using PrideZa.ReportTools.ReportBuilder;
using PrideZa.ReportTools.ReportModel;
using PrideZa.SMember.Services;
using PrideZa.Structure.Presentation;
using PrideZa.SMember.Properties;
using ExposureClassEc2 = GALVENO.Services.Setup.Concrete.Ec2.ExposureClassEc2;
using MaterialType = SyneLin.WsLibCssService.MaterialType;
using SecondOrderEffectMethodEc2 = GALVENO.Services.Concrete.Ec2.SecondOrderEffectMethodEc2;
using ValueTypec = GALVENO.Services.Concrete.Ec2.ValueTypec;
using ValueTypec0 = GALVENO.Services.Concrete.Ec2.ValueTypec0;

namespace PrideZa.SMember
{
	/// <summary>
	/// A report section whose chapters are written in a fixed order into the builder passed to
	/// Create; it keeps no state between calls apart from the culture given to the base class.
	/// </summary>
	internal class AddinEventArgs : ReportSection
	{
		public AddinEventArgs(CultureInfo culture)
			: base(culture)
		{
		}

		/// <summary>
		/// Cancellation is checked after the structure picture and after the cross-section images,
		/// the two steps that take outputDirectory; the token is also passed on to RemarksSection,
		/// which runs last.
		/// </summary>
		public override void Create(IPresentationData source, string outputDirectory, IReportBuilder builder, CancellationToken token)
		{
			builder.AddTitle(Resources.GeneralDataTitle);
			AddStructureOverview(source, outputDirectory, builder);
			token.ThrowIfCancellationRequested();
			AddMembers(source, builder);
			AddMemberData(source, builder);
			AddCrossSections(source, outputDirectory, builder);
			token.ThrowIfCancellationRequested();
			AddLoads(source, outputDirectory, builder);
			new RemarksSection(Culture).Create(source, outputDirectory, builder, token);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static string GetSupportDescription(ISupportGeneral support)
		{
			// A direction reads as not supported only when it is Free; any other
			// SupportTypeInDirrection value counts as supported.
			string a = support.X == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			string b = support.Y == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			string c = support.Z == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			string d = support.RX == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			string e = support.RY == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			string text = support.RZ == SupportTypeInDirrection.Free ? Resources.IsNotSupported : Resources.IsSupported;
			// The six parts keep the order ux, uy, uz, rx, ry, rz. For example, fixed translations
			// with free rotations give IsSupported+SuffixUx, IsSupported+SuffixUy,
			// IsSupported+SuffixUz, then IsNotSupported with the three rotation suffixes.
			return string.Concat(new string[]
			{
				a, Resources.SupportSuffixUx,
				b, Resources.SupportSuffixUy,
				c, Resources.SupportSuffixUz,
				d, Resources.SupportSuffixRx,
				e, Resources.SupportSuffixRy,
				text, Resources.SupportSuffixRz
			});
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static IList<IPointSupportNode> GetSupportsOnMembers(IList<IMember1D> members, IEnumerable<IPointSupportNode> supports)
		{
			// Each support is added to this list once. Where two segments meet, the shared point
			// is the end of one segment and the start of the next, so it is visited twice. A
			// support shared by consecutive members is also visited once per member.
			List<IPointSupportNode> list = new List<IPointSupportNode>();
			foreach (IMember1D item in members)
			{
				// Points come out segment by segment, start before end, so the member's start
				// point is visited first. This is what gives the result list its order.
				IEnumerable<IPoint3D> enumerable = item.Line.Segments.SelectMany((ISegment3D s) => new IPoint3D[2] { s.StartPoint, s.EndPoint });
				foreach (IPoint3D point in enumerable)
				{
					IPoint3D pt = point;
					// The == on interface-typed points compares references, so a support matches
					// only when its Node is this very point object, not one that merely has equal
					// coordinates.
					IPointSupportNode pointSupportNode = supports.FirstOrDefault((IPointSupportNode p) => p.Node == pt);
					// Contains keeps each support at the place where it was first found. For one
					// member supported at both ends, supports[0] is the start support and
					// supports[1] is the end one, which AddMemberTable relies on for its start/end
					// labels.
					if (pointSupportNode != null && !list.Contains(pointSupportNode))
					{
						list.Add(pointSupportNode);
					}
				}
			}

			return list;
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private static IReadOnlyCollection<ICrossSection> GetCrossSections(IPresentationData data)
		{
			ISubStructure subStructure;
			// The substructure is found by the key carried in the presentation data, the same
			// lookup used by AddMemberData, AddLoads and AddMembers.
			data.Model.GetContainer<ISubStructure>().TryGetValue(data.SubStructureKey, out subStructure);
			// The comparer orders by Id and treats equal Ids as one section. Elements using
			// sections 3, 3 and 1 therefore give the set {1, 3}, which is listed in that order.
			SortedSet<ICrossSection> sortedSet = new SortedSet<ICrossSection>(new CrossSectionComparer());
			// Adjacent members are included, so their sections are pictured as well as those of
			// the designed members.
			IEnumerable<IDesignMemberInSubStructure> designMembers = subStructure.Geometry.DesignedMembers
				.Concat(subStructure.Geometry.AdjacentMembers);
			foreach (IDesignMemberInSubStructure item in designMembers)
			{
				foreach (IMember1D item2 in item.DesignMember.Items)
				{
					foreach (IElement1D item3 in item2.Elements)
					{
						// Both the begin and end sections are added, so a tapered element
						// contributes two entries and a uniform one contributes a single entry.
						sortedSet.Add(item3.CrossSectionBegin);
						sortedSet.Add(item3.CrossSectionEnd);
					}
				}
			}

			return sortedSet;
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddMemberDataTable(IReportBuilder builder, IDesignMemberInSubStructure design)
		{
			// A two-column parameter/value table: column 0 holds labels and column 1 holds values,
			// filled through AddRow.
			Table table = new Table();
			AddColumn(table, Translate(Resources.Parameter, null));
			AddColumn(table, Translate(Resources.Value, TranslationContext.Report));
			IMemberData memberData = design.MemberData;
			AddRow(table, Translate(Resources.MemberData, null), memberData.MemberType);
			AddRow(table, Translate(Resources.Name, TranslationContext.Report), memberData.Name);
			// The five exposure rows read the member data through its EC2 exposure-class view;
			// FormatExposureClass turns None into the not-defined text.
			IExpClassesEc2 exposureClasses = memberData as IExpClassesEc2;
			AddRow(table, Resources.ExposureCarbonation, FormatExposureClass(exposureClasses.Carbonation));
			AddRow(table, Resources.ExposureChlorides, FormatExposureClass(exposureClasses.Chlorides));
			AddRow(table, Resources.ExposureSeawater, FormatExposureClass(exposureClasses.ChloridesFromSea));
			AddRow(table, Resources.ExposureFreezeThaw, FormatExposureClass(exposureClasses.FreezeThaw));
			AddRow(table, Resources.ExposureChemical, FormatExposureClass(exposureClasses.ChemicalAttack));
			// Only columns get the bracing and second-order rows; other member types stop after
			// the exposure classes.
			if (memberData.MemberType == MemberType.Column)
			{
				IMemberColumnDataEc2 columnData = memberData as IMemberColumnDataEc2;
				AddRow(table, Resources.BracedY, columnData.BracedY);
				AddRow(table, Resources.BracedZ, columnData.BracedZ);
				AddRow(table, Resources.SecondOrderMethod, columnData.SecondOrderEffectMethod);
				// With nominal stiffness, each axis shows its c0 value type and then the
				// calculated c0 when the type is Calculated, or else the user value. For example,
				// C0TypeY = Calculated shows C0CalculatedY, and any other type shows C0UserY.
				if (columnData.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.NominalStiffness)
				{
					AddRow(table, Resources.ValueTypeY, columnData.C0TypeY);
					AddRow(table, Resources.CoefficientY, columnData.C0TypeY == ValueTypec0.Calculated ? columnData.C0CalculatedY : columnData.C0UserY);
					AddRow(table, Resources.ValueTypeZ, columnData.C0TypeZ);
					AddRow(table, Resources.CoefficientZ, columnData.C0TypeZ == ValueTypec0.Calculated ? columnData.C0CalculatedZ : columnData.C0UserZ);
				}

				// Nominal curvature follows the same pattern with the c coefficients; any other
				// second-order method adds no coefficient rows.
				if (columnData.SecondOrderEffectMethod == SecondOrderEffectMethodEc2.NominalCurvature)
				{
					AddRow(table, Resources.ValueTypeY, columnData.CTypeY);
					AddRow(table, Resources.CoefficientY, columnData.CTypeY == ValueTypec.Calculated ? columnData.CCalculatedY : columnData.CUserY);
					AddRow(table, Resources.ValueTypeZ, columnData.CTypeZ);
					AddRow(table, Resources.CoefficientZ, columnData.CTypeZ == ValueTypec.Calculated ? columnData.CCalculatedZ : columnData.CUserZ);
				}
			}

			builder.AddTable(table);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddMemberTable(IReportBuilder builder, IDesignMemberInSubStructure design, IPresentationData data, ISubStructureGeometry geometry, bool showMaterial = false)
		{
			CultureInfo culture = UnitSettings.Instance.Culture;
			GLConverter lengthConverter = UnitConverterProvider.Length;
			PLConverter sectionLengthConverter = UnitConverterProvider.SectionLength;
			// Converting the value 1 with Resources.UnitParameter gives the unit text, which is
			// appended after each length value below; sectionLengthUnit does the same for
			// eccentricities.
			string lengthUnit = ConvertToText(lengthConverter, 1d, Resources.UnitParameter, culture);
			string sectionLengthUnit = ConvertToText(sectionLengthConverter, 1d, Resources.UnitParameter, culture);
			// Eccentricities are read from the first element of the first IMember1D only, and that
			// single pair is reported for the whole design member.
			IElement1D element = design.DesignMember.Items.OfType<IMember1D>().First().Elements[0];
			double eccentricityY = element.EccentricityY;
			double eccentricityZ = element.EccentricityZ;
			IMemberData memberData = design.MemberData;
			IMember1D[] array = design.DesignMember.Items.OfType<IMember1D>().ToArray();
			// The start point comes from the first element of the first member and the end point
			// from the end of the last element of the last member, taking the items in their
			// stored order.
			IElement1D element2 = array[0].Elements[0];
			IElement1D element3 = array[array.Length - 1].Elements.Last();
			IPoint3D pt = element2.Segment.StartPoint;
			IPoint3D pt2 = element3.Segment.EndPoint;
			// The reported cross-section is the begin section of the first element; other sections
			// of the member appear only in the cross-section chapter.
			ICrossSection crossSection = element2.CrossSectionBegin;
			// The length is the sum of the line lengths of all IMember1D items, before unit
			// conversion: members of 3.0 and 2.5 give 5.5.
			double length = design.DesignMember.Items.OfType<IMember1D>().Sum((IMember1D p) => p.Line.Length);
			Table table = new Table();
			AddColumn(table, Translate(Resources.Parameter, null));
			AddColumn(table, Translate(Resources.Value, TranslationContext.Report));
			AddRow(table, Translate(Resources.Name, TranslationContext.Report), design.DesignMember.Name);
			// All items are named here, including any that are not IMember1D and so are left out
			// of the length and geometry above.
			string memberNames = string.Join(Resources.ListSeparator, design.DesignMember.Items.Select((IModelItem item) => item.Name));
			AddRow(table, Translate(Resources.Members, null), memberNames);
			AddRow(table, Translate(Resources.CrossSections, TranslationContext.Report), crossSection.Name);
			string lengthText = ConvertToText(lengthConverter, length, null, culture);
			AddRow(table, Translate(Resources.Length, TranslationContext.Report), string.Concat(lengthText, Resources.TextSeparator, lengthUnit));
			string eccentricityYText = ConvertToText(sectionLengthConverter, eccentricityY, null, culture);
			AddRow(table, Resources.EccentricityY, string.Concat(eccentricityYText, Resources.TextSeparator, sectionLengthUnit));
			string eccentricityZText = ConvertToText(sectionLengthConverter, eccentricityZ, null, culture);
			AddRow(table, Resources.EccentricityZ, string.Concat(eccentricityZText, Resources.TextSeparator, sectionLengthUnit));
			string xBj = ConvertToText(lengthConverter, pt.X, null, culture);
			string yBj = ConvertToText(lengthConverter, pt.Y, null, culture);
			string zBj = ConvertToText(lengthConverter, pt.Z, null, culture);
			AddRow(table, Translate(Resources.Start, TranslationContext.Report), FormatCoordinates(xBj, yBj, zBj, lengthUnit));
			string xBj2 = ConvertToText(lengthConverter, pt2.X, null, culture);
			string yBj2 = ConvertToText(lengthConverter, pt2.Y, null, culture);
			string zBj2 = ConvertToText(lengthConverter, pt2.Z, null, culture);
			AddRow(table, Translate(Resources.End, TranslationContext.Report), FormatCoordinates(xBj2, yBj2, zBj2, lengthUnit));
			// AddMembers passes true only for designed members, and the row is shown only for
			// concrete. A missing MemberData shows as an empty value.
			if (showMaterial)
			{
				if (data.MaterialType == MaterialType.Concrete)
				{
					AddRow(table, Translate(Resources.MemberData, null), memberData?.Name ?? "");
				}
			}

			// The number of distinct supports found in GetSupportsOnMembers decides the labels
			// below.
			IList<IPointSupportNode> supports = GetSupportsOnMembers(array, geometry.PointSupports);
			string supportLabel = Resources.Support;
			// One support gets the plain label, and two get start/end labels in the order found.
			// Zero or three or more go through the numbered loop, so zero adds no support rows.
			if (supports.Count == 1)
			{
				AddRow(table, supportLabel, GetSupportDescription(supports[0] as ISupportGeneral));
			}
			else if (supports.Count == 2)
			{
				AddRow(table, string.Concat(supportLabel, Resources.TextSeparator, Translate(Resources.SupportStart, TranslationContext.Supports)), GetSupportDescription(supports[0] as ISupportGeneral));
				AddRow(table, string.Concat(supportLabel, Resources.TextSeparator, Translate(Resources.SupportEnd, TranslationContext.Supports)), GetSupportDescription(supports[1] as ISupportGeneral));
			}
			else
			{
				foreach (ISupportGeneral support in supports)
				{
					// Each label carries the support node's Id, inserted through the
					// SupportNumberFormat pattern.
					AddRow(table, string.Format(Resources.SupportNumberFormat, supportLabel, (support as IPointSupportNode).Id), GetSupportDescription(support));
				}
			}

			builder.AddTable(table);
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddCrossSections(IPresentationData data, string outputDirectory, IReportBuilder builder)
		{
			IReadOnlyCollection<ICrossSection> crossSections = GetCrossSections(data);
			builder.AddChapter(new ChapterHeader
			{
				Text = Translate(Resources.CrossSections, TranslationContext.Report),
				Level = 2
			});
			foreach (ICrossSection item in crossSections)
			{
				// Each picture gets a fresh Guid file name, so sections never overwrite one
				// another's bitmap in outputDirectory.
				Guid guid = Guid.NewGuid();
				string text = Path.Combine(outputDirectory, guid.ToString(Resources.SymbolN));
				// Every section is drawn into a 200 by 200 bitmap at the path that the image box
				// then references.
				CrossSectionPicture.SaveBitmap(item.Geometry, 200d, 200d, text, false);
				ImageBox imagebox = new ImageBox();
				imagebox.ImagePath = text;
				imagebox.SizeMode = ImageBox.ImageSizeMode.Auto;
				// The caption is the section name, a separator, and the material of the first
				// component only.
				imagebox.Caption = string.Concat(new string[]
				{
					item.Name,
					Resources.ListSeparator,
					Translate(Resources.Material, TranslationContext.Report),
					Resources.LabelSeparator,
					item.Components.First().Material.Name
				});
				builder.AddImage(imagebox);
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddMemberData(IPresentationData data, IReportBuilder builder)
		{
			ISubStructure subStructure = null;
			// Member data is reported only for concrete; for other materials this chapter is
			// omitted completely.
			if (data.MaterialType == MaterialType.Concrete)
			{
				builder.AddChapter(new ChapterHeader
				{
					Text = Resources.MemberDataTitle,
					Level = 2
				});
				data.Model.GetContainer<ISubStructure>().TryGetValue(data.SubStructureKey, out subStructure);
				foreach (IDesignMemberInSubStructure item in subStructure.Geometry.DesignedMembers)
				{
					// Designed members without MemberData get no heading or table. Adjacent
					// members are never listed here.
					if (item.MemberData != null)
					{
						builder.AddHeading(3, item.MemberData.Name);
						AddMemberDataTable(builder, item);
					}
				}
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddStructureOverview(IPresentationData data, string outputDirectory, IReportBuilder builder)
		{
			// A new Guid makes the chapter id distinct each time the section is created.
			string chapterId = string.Concat(Resources.OverviewChapterId, Guid.NewGuid().ToString());
			string title = Translate(Resources.Structure, TranslationContext.Report);
			builder.AddChapter(new ChapterHeader
			{
				Level = 1,
				Text = title,
				Id = chapterId
			});
			ImageBox image = new ImageBox();
			image.SizeMode = ImageBox.ImageSizeMode.Auto;
			// ScenePicture.Create receives outputDirectory and returns the path stored in the
			// image box.
			image.ImagePath = ScenePicture.Create(outputDirectory, data, ViewType.Isometric, null);
			builder.AddImage(image);
			// The page break puts the member chapters after the overview picture on a new page.
			builder.AddPageBreak();
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private string GetCoordinateSystemName(ILoadOnLine lineload)
		{
			// Maps the load's coordinate system to its label; any value not listed gives an empty
			// string, so the table cell stays blank.
			switch (lineload.CoordinateSystem)
			{
				case Border.Local:
					return Resources.LocalCoordinationSystem;
				case Border.Element:
					return Resources.ElementCoordinationSystem;
				case Border.Global:
					return Resources.GlobalCoordinationSystem;
				case Border.Bridge:
					return Resources.BridgeCoordinationSystem;
				case Border.Prestressed:
					return Resources.PrestressedCoordinationSystem;
				default:
					return string.Empty;
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddLoads(IPresentationData data, string outputDirectory, IReportBuilder builder)
		{
			GLConverter lengthConverter = UnitConverterProvider.Length;
			PLConverter sectionLengthConverter = UnitConverterProvider.SectionLength;
			F_LConverter forcePerLengthConverter = UnitConverterProvider.ForcePerLength;
			ForceConverter forceConverter = UnitConverterProvider.Force;
			builder.AddChapter(new ChapterHeader
			{
				Text = Resources.LoadsTitle,
				Level = 2
			});
			ISubStructure subStructure;
			data.Model.GetContainer<ISubStructure>().TryGetValue(data.SubStructureKey, out subStructure);
			// Designed members come before adjacent ones, so when a line belongs to both,
			// FirstOrDefault below picks the designed member.
			IDesignMemberInSubStructure[] array = subStructure.Geometry.DesignedMembers
				.Concat(subStructure.Geometry.AdjacentMembers)
				.ToArray();
			foreach (IStructureLoadCase item in subStructure.Loading.LoadCases)
			{
				// Row layout: Item1 is the load, Item2 and Item3 are the absolute start and end,
				// Item4 is the member name, Item5 is the load Id, and the nested tuple holds the
				// X, Y, Z impulse and the coordinate-system name. The binding names in the column
				// definitions refer to these members.
				List<Tuple<ILoadOnLine, double, double, string, int, Tuple<double, double, double, string>>> list = new List<Tuple<ILoadOnLine, double, double, string, int, Tuple<double, double, double, string>>>();
				foreach (ILoadOnLine lineload in item.LineLoads)
				{
					double lineLength = lineload.Line.Length;
					// Relative positions are scaled by the line length: 0.25 and 0.75 on a line of
					// length 8 give a start of 2 and an end of 6, which the length converter then
					// formats.
					double begin = lineload.RelativeBegin * lineLength;
					double end = lineload.RelativeEnd * lineLength;
					// A design member without its own Line matches when any of its IMember1D items
					// has the same Line object; otherwise its Line is compared directly. With no
					// match the member name is null.
					IDesignMemberInSubStructure obj = array.FirstOrDefault((IDesignMemberInSubStructure x) => x.Line == null
						? x.DesignMember.Items.OfType<IMember1D>().Any((IMember1D n) => n.Line == lineload.Line)
						: x.Line == lineload.Line);
					IDesignMember designMember = obj?.DesignMember;
					string memberName = designMember?.Name;
					int key = lineload.Id;
					LoadImpulse loadImpulse = lineload.Impulse;
					double x1 = loadImpulse.X;
					LoadImpulse loadImpulse2 = lineload.Impulse;
					list.Add(new Tuple<ILoadOnLine, double, double, string, int, Tuple<double, double, double, string>>(
						lineload,
						begin,
						end,
						memberName,
						key,
						new Tuple<double, double, double, string>(x1, loadImpulse2.Y, lineload.Impulse.Z, GetCoordinateSystemName(lineload))));
				}

				// Every load case gets a heading, even one with no loads, because the tables below
				// are added only when they have rows.
				builder.AddHeading(3, string.Format(Resources.LoadCaseFormat, item.Id));
				if (list.Any())
				{
					List<Tuple<ILoadOnLine, double, double, string, int, Tuple<double, double, double, string>>> tableData = list;
					List<TableColumnDefinition> columns = new List<TableColumnDefinition>();
					columns.Add(new TableColumnDefinition(Resources.BindingMember, Translate(Resources.Member, TranslationContext.Report), null));
					columns.Add(new TableColumnDefinition(Resources.BindingItem2, Translate(Resources.Start, TranslationContext.Report), lengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingItem3, Translate(Resources.End, TranslationContext.Report), lengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingLoadX, Resources.SymbolQx, forcePerLengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingLoadY, Resources.SymbolQy, forcePerLengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingLoadZ, Resources.SymbolQz, forcePerLengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingCoordinateSystem, Translate(Resources.CoordinateSystem, TranslationContext.Report), null));
					columns.Add(new TableColumnDefinition(Resources.BindingEccentricityY, Resources.LoadEccentricityY, sectionLengthConverter));
					columns.Add(new TableColumnDefinition(Resources.BindingEccentricityZ, Resources.LoadEccentricityZ, sectionLengthConverter));
					// SimpleTable.Create reads each row through the column bindings and applies
					// each column's converter, or shows the raw value where the converter is null.
					SimpleTable output = SimpleTable.Create(tableData, columns);
					builder.AddHeading(4, Resources.LineLoadsTitle);
					builder.AddSimpleTable(output);
				}

				List<Tuple<IPointLoadOnLine, string, int>> pointLoadRows = new List<Tuple<IPointLoadOnLine, string, int>>();
				foreach (IPointLoadOnLine pointload in item.PointLoads)
				{
					IDesignMemberInSubStructure pointLoadMember = array.FirstOrDefault((IDesignMemberInSubStructure x) => x.Line == null
						? x.DesignMember.Items.OfType<IMember1D>().Any((IMember1D n) => n.Line == pointload.Line)
						: x.Line == pointload.Line);
					IDesignMember designMember2 = pointLoadMember?.DesignMember;
					string left = designMember2?.Name;
					double val = pointload.RelativePosition;
					string arg;
					// A position within 1e-9 of 0 reads as the begin label and one within 1e-10 of
					// 1 as the end label; anything else, such as 0.5, is written with
					// PositionFormat.
					if (GeomOperation.IsZero(val, 1e-09))
					{
						arg = Resources.PositionBegin;
					}
					else if (GeomOperation.IsEqual(val, 1d, 1e-10))
					{
						arg = Resources.PositionEnd;
					}
					else
					{
						arg = val.ToString(Resources.PositionFormat);
					}

					// string.Concat treats a null member name as empty, so an unmatched load shows
					// only the separator and the position.
					string item2 = string.Concat(left, Resources.PositionSeparator, arg);
					Tuple<IPointLoadOnLine, string, int> item3 = new Tuple<IPointLoadOnLine, string, int>(pointload, item2, pointload.Id);
					pointLoadRows.Add(item3);
				}

				if (pointLoadRows.Any())
				{
					List<Tuple<IPointLoadOnLine, string, int>> tableData2 = pointLoadRows;
					List<TableColumnDefinition> columns2 = new List<TableColumnDefinition>();
					// Besides the position text, each row also holds the load itself, and its
					// force and moment columns use the force converter.
					columns2.Add(new TableColumnDefinition(Resources.BindingItem2, Resources.LoadPosition, null));
					columns2.Add(new TableColumnDefinition(Resources.BindingN, Resources.SymbolN, forceConverter));
					columns2.Add(new TableColumnDefinition(Resources.BindingVy, Resources.SymbolVy, forceConverter));
					columns2.Add(new TableColumnDefinition(Resources.BindingVz, Resources.SymbolVz, forceConverter));
					columns2.Add(new TableColumnDefinition(Resources.BindingMx, Resources.SymbolMx, forceConverter));
					columns2.Add(new TableColumnDefinition(Resources.BindingMy, Resources.SymbolMy, forceConverter));
					columns2.Add(new TableColumnDefinition(Resources.BindingMz, Resources.SymbolMz, forceConverter));
					SimpleTable output2 = SimpleTable.Create(tableData2, columns2);
					builder.AddHeading(4, Resources.PointLoadsTitle);
					builder.AddSimpleTable(output2);
				}
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		[System.Diagnostics.DebuggerNonUserCode]
		private void AddMembers(IPresentationData data, IReportBuilder builder)
		{
			builder.AddChapter(new ChapterHeader
			{
				Text = Resources.MembersTitle,
				Level = 2
			});
			ISubStructure subStructure;
			data.Model.GetContainer<ISubStructure>().TryGetValue(data.SubStructureKey, out subStructure);
			// Designed members are written with the material row, and adjacent members follow in
			// their own chapter without it.
			foreach (IDesignMemberInSubStructure item in subStructure.Geometry.DesignedMembers)
			{
				builder.AddHeading(3, item.DesignMember.Name);
				AddMemberTable(builder, item, data, subStructure.Geometry, true);
			}

			// The adjacent-members chapter heading is added even when there are no adjacent
			// members.
			builder.AddChapter(new ChapterHeader
			{
				Text = Translate(Resources.AdjacentMembersTitle, null),
				Level = 2
			});
			foreach (IDesignMemberInSubStructure item in subStructure.Geometry.AdjacentMembers)
			{
				builder.AddHeading(3, item.DesignMember.Name);
				AddMemberTable(builder, item, data, subStructure.Geometry, false);
			}
		}

		private static string FormatExposureClass(ExposureClassEc2 exposureClass)
		{
			// None is shown as the not-defined text; every other class is shown by its enum name.
			return exposureClass == ExposureClassEc2.None ? Resources.NotDefined : exposureClass.ToString();
		}

		private static string FormatCoordinates(string x, string y, string z, string unit)
		{
			return string.Concat(new string[]
			{
				Resources.CoordinatesOpen, x,
				Resources.CoordinatesSeparator, y,
				Resources.CoordinatesSeparator, z,
				Resources.CoordinatesClose, unit
			});
		}

		private static string ConvertToText(IValueConverter converter, double value, string parameter, CultureInfo culture)
		{
			// The WPF converter gets the unit culture; a null parameter asks for the plain
			// converted value rather than the unit text.
			return converter.Convert(value, typeof(string), parameter, culture).ToString();
		}

		private static void AddColumn(Table table, string header)
		{
			table.Columns.Add(new TableColumn { Header = header });
		}

		private static void AddRow(Table table, object label, object value)
		{
			// Values are stored as given objects (enums, bools, doubles or text), and the table
			// decides how to display them.
			table.Rows.Add(new TableRow(new List<TableCell>
			{
				new TableCell(0) { Value = label },
				new TableCell(1) { Value = value }
			}));
		}

		/// <summary>
		/// Gives the SortedSet in GetCrossSections both its order and its notion of equality.
		/// </summary>
		private class CrossSectionComparer : IComparer<ICrossSection>
		{
			public CrossSectionComparer()
			{
			}

			public int Compare(ICrossSection x, ICrossSection y)
			{
				// Only Id is compared, so two different section objects with the same Id count as
				// equal and only the first one added is kept.
				int x2 = x.Id;
				return x2.CompareTo(y.Id);
			}
		}
	}
}
