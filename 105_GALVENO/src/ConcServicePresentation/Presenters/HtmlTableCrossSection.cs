/*
 * Renders the reinforced section bound as DataContext into an HTML protocol chapter. When the
 * DataContext changes to an IReinforcedSection, the handler appends, in this order, a component
 * list, an optional vertex listing for general shapes, a joints table, a cross-section
 * characteristics table and finally an edge-cover table. Each block is either an HTML string built
 * in a StringBuilder and passed to AddText, or a SimpleTable passed to AddTable, so the call order
 * is the order in the chapter. Both content methods read DataContext themselves and rely on the
 * handler's type check having passed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using CI.Common.UnitConverters;
using CI.Geometry2D;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement.Editation;
using GALVENO.UI.Services.Concrete.ServicePoint.Results;
using GALVENO.UI.Services.Concrete.ServicePoint.Results.Converters;
using GALVENO.UI.StructModel.Libraries.CrossSection;

namespace GALVENO.ConcServicePresentation.Presenters {
	/// <summary>
	/// Table for definition of cross-sectional shape of reinforced section 
	/// </summary>
	public class HtmlTableCrossSection : UI.Common.HtmlProtocolChapter {
		/// <summary> Constructor </summary>
		public HtmlTableCrossSection() {
			// Content is produced only from this handler, so a chapter whose DataContext is never
			// set to a reinforced section stays empty.
			DataContextChanged += OnDataContextChanged;

			// The merged dictionary becomes part of Resources, which CssComponentTable hands on to
			// HtmlTableJoints.
			Resources.MergedDictionaries.Add(new ResourceDictionary {
				Source = new System.Uri(@"pack://application:,,,/CI.ConcServicePresentation;component/Presenters/ReinfSectionPresentations/ReinfSectionDictionary.xaml")
			});
		}

		private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) {
			// Any other DataContext value, including null, produces no content; both helpers cast
			// DataContext with as and dereference the result, so they need this guard.
			if (!(DataContext is IReinforcedSection reinforcedSection))
				return;

			// Components come first, then edge covers; swapping these calls would swap the
			// sections in the output.
			CssComponentTable();
			EdgeCovers();
		}

		/// <summary>
		/// Lists each component as one table row, then adds the vertex, joints and characteristics
		/// blocks, all of which use the cross-section found here.
		/// </summary>
		private void CssComponentTable() {
			var reinfSection = DataContext as IReinforcedSection;
			var crossSection = reinfSection.CrossSection;

			// A two-way slab may have no cross-section of its own; a clone at angle 0 supplies one
			// for display, and if cloning returns null the check below ends the method.
			if (crossSection == null && reinfSection.TwoWaySlabSection()) {
				var tempReinfSection = reinfSection.CloneReinfSectionInAngle(0, true);
				if (tempReinfSection != null) {
					crossSection = tempReinfSection.CrossSection;
				}
			}

			// Returning here also skips vertices, joints and characteristics, so none of them
			// appear for a section without components.
			if (crossSection == null || crossSection.Components.Items.Count < 1)
				return;

			var compShapeConvertor = new CompShapeConverter();
			var matNameConvertor = new MaterialNameConverter();
			var sb = new StringBuilder(1000);

			sb.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.ReinfSectionDictionary_componentCss);

			sb.AppendLine(@"<div> <table>");
			sb.AppendLine(@"	<tbody>");

			// Each row reads "name, material: m" when the shape converter gives no dimension
			// string, otherwise "name (dimensions), material: m"; only the material name is
			// HTML-encoded.
			foreach (ICssComponent comp in crossSection.Components.Items) {
				sb.Append(@"		<tr>");
				var geomString = compShapeConvertor.Convert(comp.Geometry, typeof(string), "CssDim") as string;
				string matStr = System.Web.HttpUtility.HtmlEncode(matNameConvertor.Convert(comp.Material, typeof(string)));

				if (string.IsNullOrEmpty(geomString))
					sb.AppendFormat(@"			<td> {0}, {1}: {2} </td>", compShapeConvertor.Convert(comp.Geometry, typeof(string), "CssName"), PrideZa.Translation.Resources.ReinfSectionDictionary_material, matStr);
				else
					sb.AppendFormat(@"			<td> {0} ({1}), {2}: {3} </td>", compShapeConvertor.Convert(comp.Geometry, typeof(string), "CssName"), geomString, PrideZa.Translation.Resources.ReinfSectionDictionary_material, matStr);

				sb.Append(@"		</tr>");
			}
			sb.AppendLine(@"	</tbody>");
			sb.AppendLine(@"</table></div>");

			AddText(sb.ToString(), null);

			// Vertex coordinates are listed only for the general shape type; other shapes are
			// described by the dimensions above.
			if (reinfSection.GeneralReinfShapeType)
				GeneralCssVertexesTable(crossSection);

			// HtmlTableJoints returns null for an empty list, and together with the checks here
			// this keeps an empty joints table out of the chapter.
			if (crossSection.Joints != null && crossSection.Joints.Any()) {
				var jointsTable = new HtmlTableJoints(crossSection.Joints, Resources);
				var htmlTable = jointsTable.Table();
				if (htmlTable != null) {
					AddTable(htmlTable, PrideZa.Translation.Resources.ReinfSectionDictionary_joints, false, true);
				}
			}

			// css characteristics
			var cssCharacteristics = GetCssCharacteristics(crossSection);
			if (cssCharacteristics != null) {
				var cssCharacteristicsSection = new HtmlTableCssCharacteristicsSection(cssCharacteristics);

				AddTable(cssCharacteristicsSection.Table(), PrideZa.Translation.Resources.ReinfSectionDictionary_cssCharacteristics, false, true, false);
			}
		}

		/// <summary>
		/// Returns the stored characteristics, or null when no cross-section is given.
		/// </summary>
		private ICssCharacteristics GetCssCharacteristics(ICrossSection crossSection) {
			if (crossSection != null) {
				var cssCharacteristicsInfo = crossSection.CssCharact;
				// A zero area is read as characteristics never having been computed; after setting
				// the flag the property is read a second time instead of reusing the first object.
				// Whatever comes back is returned, so a table is produced even if the area is
				// still zero.
				if (cssCharacteristicsInfo.A == 0) {
					// calculation of css characteristics is not made
					crossSection.RecalcCharacteristic= true;
					cssCharacteristicsInfo = crossSection.CssCharact;
				}

				return cssCharacteristicsInfo;
			}

			return null;
		}

		/// <summary>
		/// Writes one edge-cover table, only when the shear reinforcement has at least one cover.
		/// The layout depends on the first component: if there are at least as many covers as its
		/// outline has segments, covers are listed edge by edge, otherwise each cover is listed by
		/// its type.
		/// </summary>
		private void EdgeCovers() {
			var reinfSection = DataContext as IReinforcedSection;
			if (reinfSection.ShearReinf != null && reinfSection.ShearReinf.Covers != null && reinfSection.ShearReinf.Covers.Covers.Count > 0) {
				// css is null when there is no cross-section or no component, which leads to the
				// by-type listing.
				var css = reinfSection.CrossSection?.Components.Items.FirstOrDefault();
				var coversSB = new StringBuilder(1000);

				var sizeConverter = new PLConverter();
				coversSB.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.ReinfSectionDictionary_edgeCover);
				coversSB.AppendLine(@"<div> <table>");
				coversSB.AppendLine(@"	<tbody>");

				if (css != null && reinfSection.ShearReinf.Covers.Covers.Count >= css.Geometry.Outline.Segments.Count) {
					if (reinfSection.CrossSection.Components.Items.Count > 1) {
						var compInx = 0;
						// compInx is the 1-based position among all components and advances even
						// for components without covers, so labels follow the component order.
						foreach (var comp in reinfSection.CrossSection.Components.Items) {
							compInx++;
							// Variable-type covers and covers with a negative edge index are
							// excluded, and the rest are sorted by edge index; the query is
							// deferred and evaluated again at each Count and foreach.
							var edgeCovers = reinfSection.ShearReinf.Covers.Covers.Where(c => c.IdCss == comp.Id && c.Type != EdgeCoverType.Variable && c.IndexEdge >= 0).OrderBy(c => c.IndexEdge);
							if (edgeCovers.Count() > 0) {
								// IdOpening below 1 marks a cover on the outer outline; positive
								// values identify an opening.
								var edgeCoversNoOpening = edgeCovers.Where(c => c.IdOpening < 1);
								foreach (var edgeCover in edgeCoversNoOpening) {
									coversSB.Append(@"		<tr>");
									var edgeString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_componentEdge, compInx, edgeCover.IdEdge);
									coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", edgeString);
									// The value cell holds the converted number followed by the
									// converter's signOnly string.
									coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", sizeConverter.Convert(edgeCover.Cover, typeof(double), null, null), sizeConverter.Convert(edgeCover.Cover, typeof(string), "signOnly", null));
									coversSB.Append(@"		</tr>");
								}

								// variable edge cover
								if (edgeCovers.Count() > edgeCoversNoOpening.Count()) {
									var edgeCoversVariable = edgeCovers.Where(c => c.IdOpening > 0);
									var idOpeningMin = edgeCoversVariable.Min(c => c.IdOpening);
									var idOpeningMax = edgeCoversVariable.Max(c => c.IdOpening);

									// Opening ids are walked from smallest to largest so rows are
									// grouped by opening in ascending order; an id with no covers,
									// e.g. 2 when only openings 1 and 3 have covers, adds no rows.
									for (int id = idOpeningMin; id <= idOpeningMax; id++) {
										foreach (var edgeCover in edgeCoversVariable.Where(c => c.IdOpening == id)) {
											coversSB.Append(@"		<tr>");
											var edgeString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_componentOpeningEdge, compInx, id, edgeCover.IdEdge);
											coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", edgeString);
											coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", sizeConverter.Convert(edgeCover.Cover, typeof(double), null, null), sizeConverter.Convert(edgeCover.Cover, typeof(string), "signOnly", null));
											coversSB.Append(@"		</tr>");
										}
									}
								}
							}
						}
					} else {
						// With a single component the labels omit the component index: outline
						// rows show just the edge id, and opening rows use the opening/edge
						// format.
						var edgeCovers = reinfSection.ShearReinf.Covers.Covers.Where(c => c.IdCss == css.Id && c.Type != EdgeCoverType.Variable && c.IndexEdge >= 0).OrderBy(c => c.IndexEdge);
						if (edgeCovers.Count() > 0) {
							var edgeCoversNoOpening = edgeCovers.Where(c => c.IdOpening < 1);
							foreach (var edgeCover in edgeCoversNoOpening) {
								coversSB.Append(@"		<tr>");
								coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", edgeCover.IdEdge);
								coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", sizeConverter.Convert(edgeCover.Cover, typeof(double), null, null), sizeConverter.Convert(edgeCover.Cover, typeof(string), "signOnly", null));
								coversSB.Append(@"		</tr>");
							}
							// variable edge cover
							if (edgeCovers.Count() > edgeCoversNoOpening.Count()) {
								var edgeCoversVariable = edgeCovers.Where(c => c.IdOpening > 0);
								var idOpeningMin = edgeCoversVariable.Min(c => c.IdOpening);
								var idOpeningMax = edgeCoversVariable.Max(c => c.IdOpening);

								for (int id = idOpeningMin; id <= idOpeningMax; id++) {
									foreach (var edgeCover in edgeCoversVariable.Where(c => c.IdOpening == id)) {
										coversSB.Append(@"		<tr>");
										var edgeString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_openingEdge, edgeCover.IdOpening, edgeCover.IdEdge);
										coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", edgeString);
										coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", sizeConverter.Convert(edgeCover.Cover, typeof(double), null, null), sizeConverter.Convert(edgeCover.Cover, typeof(string), "signOnly", null));
										coversSB.Append(@"		</tr>");
									}
								}
							}
						}
					}
				} else {
					// Fallback layout: every cover, whatever its component, edge or opening, is
					// shown as its type name and value.
					CoverTypeStringConvertor typeConvertor = new CoverTypeStringConvertor();

					foreach (var edgeCover in reinfSection.ShearReinf.Covers.Covers) {
						coversSB.Append(@"		<tr>");
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0}</td>", typeConvertor.Convert(edgeCover.Type, typeof(string), null, null));
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", sizeConverter.Convert(edgeCover.Cover, typeof(double), null, null), sizeConverter.Convert(edgeCover.Cover, typeof(string), "signOnly", null));
						coversSB.Append(@"		</tr>");
					}
				}

				coversSB.AppendLine(@"	</tbody>");
				coversSB.AppendLine(@"</table></div>");

				AddText(coversSB.ToString(), null);
			}
		}

		/// <summary>
		/// Lists the vertices of every component's outline and openings after discretizing each
		/// polyline into a polygon, with one table for outlines and a headed table for openings.
		/// </summary>
		private void GeneralCssVertexesTable(ICrossSection crossSection) {
			var coversSB = new StringBuilder(1000);
			var pointConvertor = new Point2DConvertor();
			var sizeConverter = new PLConverter();
			IList<VertexInList> verticesList = new List<VertexInList>();
			IList<VertexInList> verticesListOpening = new List<VertexInList>();

			int compIndex = 0;
			foreach (ICssComponent comp in crossSection.Components.Items) {
				// Skipped components do not advance compIndex, so this numbering counts only
				// components with geometry, while the multi-component test below counts all items.
				if (comp == null || comp.Geometry == null)
					continue;

				compIndex++;
				int vertexInx = 0;
				PolyLine2DDiscretizator discretizator = new PolyLine2DDiscretizator();
				IPolygon2D polygon = new Polygon2D();
				// Discretize fills the polygon passed by ref; vertices are numbered from 1 in
				// polygon order.
				discretizator.Discretize(comp.Geometry.Outline, ref polygon, null);
				foreach (Point p in polygon) {
					verticesList.Add(new VertexInList(1, compIndex.ToString(), ++vertexInx, p));
				}

				int openingIndex = 0;
				foreach (var opening in comp.Geometry.Openings) {
					vertexInx = 0;
					openingIndex++;
					// Each opening is discretized into a fresh polygon; vertex numbering restarts
					// at 1 for each opening, and opening numbering restarts for each component.
					polygon = new Polygon2D();
					discretizator.Discretize(opening, ref polygon, null);

					foreach (Point p in polygon) {
						verticesListOpening.Add(new VertexInList(openingIndex, compIndex.ToString(), ++vertexInx, p));
					}
				}
			}

			// Nothing is written when no outline produced vertices, and that includes the openings
			// table, which is built only inside this branch.
			if (verticesList.Count > 0) {
				// Labels carry the component index only when there is more than one component. For
				// example, two components where the second has one four-vertex opening give
				// outline labels (1, k) and (2, k) and opening labels (2, 1, 1) to (2, 1, 4).
				if (crossSection.Components.Items.Count > 1) {
					coversSB.AppendLine(@"<div> <table>");
					coversSB.AppendLine(@"	<tbody>");

					foreach (VertexInList vertexInList in verticesList) {
						coversSB.Append(@"		<tr>");
						var vertexString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_componentVertex, vertexInList.ComponentIndex, vertexInList.VertexInx);
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", vertexString);
						var pointString = string.Format("{0}; {1}", pointConvertor.Convert(vertexInList.Vertex, typeof(string), "X"), pointConvertor.Convert(vertexInList.Vertex, typeof(string), "Y"));
						// The unit sign comes from the length converter, called with the value 1
						// because only its signOnly string is used.
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", pointString, sizeConverter.Convert(1d, typeof(string), "signOnly", null));
						coversSB.Append(@"		</tr>");
					}

					coversSB.AppendLine(@"	</tbody>");
					coversSB.AppendLine(@"</table></div>");

					AddText(coversSB.ToString(), null);
					// Clearing lets the same builder hold the openings table without repeating the
					// vertex rows.
					coversSB.Clear();

					if (verticesListOpening.Count > 0) {
						coversSB.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.ReinfSectionDictionary_openings);
						coversSB.AppendLine(@"<div> <table>");
						coversSB.AppendLine(@"	<tbody>");

						foreach (VertexInList vertexInList in verticesListOpening) {
							coversSB.Append(@"		<tr>");
							var vertexString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_componentOpeningVertex, vertexInList.ComponentIndex, vertexInList.Id, vertexInList.VertexInx);
							coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", vertexString);
							var pointString = string.Format("{0}; {1}", pointConvertor.Convert(vertexInList.Vertex, typeof(string), "X"), pointConvertor.Convert(vertexInList.Vertex, typeof(string), "Y"));
							coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", pointString, sizeConverter.Convert(1d, typeof(string), "signOnly", null));
							coversSB.Append(@"		</tr>");
						}

						coversSB.AppendLine(@"	</tbody>");
						coversSB.AppendLine(@"</table></div>");

						AddText(coversSB.ToString(), null);
					}
				} else {
					coversSB.AppendLine(@"<div> <table>");
					coversSB.AppendLine(@"	<tbody>");

					foreach (VertexInList vertexInList in verticesList) {
						coversSB.Append(@"		<tr>");
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", PrideZa.Translation.Resources.ReinfSectionDictionary_vertex, vertexInList.VertexInx);
						var pointString = string.Format("{0}; {1}", pointConvertor.Convert(vertexInList.Vertex, typeof(string), "X"), pointConvertor.Convert(vertexInList.Vertex, typeof(string), "Y"));
						coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", pointString, sizeConverter.Convert(1d, typeof(string), "signOnly", null));
						coversSB.Append(@"		</tr>");
					}

					coversSB.AppendLine(@"	</tbody>");
					coversSB.AppendLine(@"</table></div>");

					AddText(coversSB.ToString(), null);
					coversSB.Clear();

					if (verticesListOpening.Count > 0) {
						coversSB.AppendFormat("<h5> {0} </h5>", PrideZa.Translation.Resources.ReinfSectionDictionary_openings);
						coversSB.AppendLine(@"<div> <table>");
						coversSB.AppendLine(@"	<tbody>");

						foreach (VertexInList vertexInList in verticesListOpening) {
							coversSB.Append(@"		<tr>");
							var vertexString = string.Format(PrideZa.Translation.Resources.ReinfSectionDictionary_openingVertex, vertexInList.Id, vertexInList.VertexInx);
							coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} </td>", vertexString);
							var pointString = string.Format("{0}; {1}", pointConvertor.Convert(vertexInList.Vertex, typeof(string), "X"), pointConvertor.Convert(vertexInList.Vertex, typeof(string), "Y"));
							coversSB.AppendFormat(@"			<td style=""width: 250px""> {0} {1} </td>", pointString, sizeConverter.Convert(1d, typeof(string), "signOnly", null));
							coversSB.Append(@"		</tr>");
						}

						coversSB.AppendLine(@"	</tbody>");
						coversSB.AppendLine(@"</table></div>");

						AddText(coversSB.ToString(), null);
					}
				}
			}
		}
	}
}
