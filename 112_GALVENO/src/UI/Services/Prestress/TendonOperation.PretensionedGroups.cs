/*
 * Writes bonded tendons and pretensioned tendon groups out as tagged plain-text blocks and reads
 * those blocks back onto existing model objects. Export methods wrap space-separated values
 * between an opening and closing tag line. Lengths pass through the PL or GL converters with the
 * invariant culture, and each method raises the shared unit singleton's decimal count for the
 * duration of the export, then puts it back. Import methods receive the lines found between the
 * tags, split them into tokens, accept a comma as the decimal separator and write the values into
 * the tendon's current source geometry. Enum values travel as small integer codes through paired
 * Convert and ConvertBack helpers.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using CI.Common.UnitConverters;
using CI.DataModel;
using CI.Geometry2D;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel;

namespace GALVENO.UI.Services.Prestress
{
	partial class TendonOperation
	{
		/// <summary>
		/// Emits one data line for a bonded tendon: strand count, a plane label, the duct diameter
		/// in PL units, then the codes for duct material, indication and stressing procedure. The
		/// label is "XY" only when the primary geometry is YZ and "XZ" for any other projection.
		/// The tendon is read through its bonded-tendon and calculation-data views.
		/// </summary>
		static string GetTendonData (ITendon tendon, Projection2D primaryGeometry)
		{
			PLConverter straight = new PLConverter ();
			return "<BondedTendonData>\r\n" + tendon.Name + "\r\n" + tendon.NumberOfStrand + " " +
				(primaryGeometry == Projection2D.YZ ? "XY" : "XZ") + " " +
				straight.Convert ((tendon as IBondedTendon).Duct.Diameter, typeof (Double), null, CultureInfo.InvariantCulture) + " " +
				ConvertDuctMat ((tendon as IBondedTendon).Duct.Material)+ " " +
				ConvertTendonIndication ((tendon as ITendonCalculationData).Indication)+ " " +
				ConvertProcedureType ((tendon as ITendonCalculationData).StressingProcedure.Type)+ "\r\n" +
				"</BondedTendonData>\r\n";
		}

		/// <summary>
		/// Puts the name and the strand count on separate lines, which is the exact two-line shape
		/// SetTendonData requires when reading the block back.
		/// </summary>
		static string GetTendonData(IPretensionedTendonGroup tendon)
		{
			PLConverter straight = new PLConverter();
			return "<PretensionedTendonGroupData>\r\n" + tendon.Name + "\r\n" + tendon.NumberOfStrand + "\r\n" +
				   "</PretensionedTendonGroupData>\r\n";
		}

		/// <summary>
		/// Any line count other than two leaves the tendon untouched. The name is taken verbatim,
		/// including surrounding spaces. Only the first token of the second line is read, so "12
		/// extra" sets 12 strands, and an unparsable count keeps the previous value while the name
		/// still changes.
		/// </summary>
		static void SetTendonData(IPretensionedTendonGroup newTendon, string[] lines)
		{
			if (lines.Count() != 2)
				return;

			newTendon.Name = lines[0];

			// Line-break characters are included so stray CR or LF left on a line do not end up
			// inside a token.
			char[] sepCh = new char[] { ' ', ';', '\r', '\t', '\n' };
			string[] vals = lines[1].Split(sepCh, StringSplitOptions.RemoveEmptyEntries);
			if (vals.Length >= 1)
			{
				NumberStyles style = NumberStyles.Any;
				int strandCount = 0;
				if (Int32.TryParse(vals[0], style, CultureInfo.InvariantCulture, out strandCount))
					newTendon.NumberOfStrand = strandCount;
			}
		}

		/// <summary>
		/// Produces an empty string unless the source geometry is the on-edge kind. The data line
		/// holds the tendon count, component index, edge index, edge, left and right covers, the
		/// end bar code and, when available, the begin and end blanketed lengths. This is the token
		/// order SetTendonGeometryOnEdge expects.
		/// </summary>
		static string ExportPretensionedTendonGroupGeometryOnEdge(IPretensionedTendonGroup tendon)
		{
			var edgeGeom = tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupOnEdge;
			if (edgeGeom != null)
			{
				// The PL decimal count lives on a shared singleton, so it is raised to at least
				// two only while the covers are formatted. For example, 1 becomes 2 and 3 stays 3.
				// It is restored below so other displays keep their own precision.
				int plDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = Math.Max(2, plDecimals);

				PLConverter straight = new PLConverter();
				string strOut = "<PretensionedTendonGroupGeometry>\r\n" + edgeGeom.NumberOfTendonInGroup+ " " +
					edgeGeom.InxCssComponent + " " + edgeGeom.InxCompEdge + " " +
					straight.Convert (edgeGeom.EdgeCover, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					straight.Convert(edgeGeom.LeftEdgeCover, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					straight.Convert(edgeGeom.RightEdgeCover, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					ConvertEndBarPosition(edgeGeom.EndBarPosition) + " " +
					ConvertBlanketedLength(edgeGeom as ITendonSourceGeometryBlanketedLength) +
					"\r\n</PretensionedTendonGroupGeometry>\r\n";
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = plDecimals;

				return strOut;
			}

			return string.Empty;
		}

		/// <summary>
		/// Maps the end bar position to the codes 0, 1 and 2. Any value outside the three cases is
		/// written as 0, the same as None.
		/// </summary>
		static string ConvertEndBarPosition(EndBarPositionType endBarPosition)
		{
			switch (endBarPosition)
			{
				case EndBarPositionType.None:
					return "0";
				case EndBarPositionType.Begin:
					return "1";
				case EndBarPositionType.End:
					return "2";
				default:
					return "0";
				}
		}

		/// <summary>
		/// Returns the begin and end blanketed lengths in GL units with at least three decimals,
		/// each followed by a space. It returns an empty string when the geometry has no
		/// blanketed-length view, which leaves those tokens out. The trailing space is harmless
		/// because the readers drop empty tokens.
		/// </summary>
		static string ConvertBlanketedLength(ITendonSourceGeometryBlanketedLength sourceBlanketedLength)
		{
			if (sourceBlanketedLength != null)
			{
				int decDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = Math.Max(3, decDecimals);

				GLConverter straight = new GLConverter();
				string strOut = straight.Convert(sourceBlanketedLength.BlanketedLengthBegin, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
				straight.Convert(sourceBlanketedLength.BlanketedLengthEnd, typeof(Double), null, CultureInfo.InvariantCulture) + " ";
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = decDecimals;

				return strOut;
			}

			return string.Empty;
		}

		/// <summary>
		/// Inverse of ConvertEndBarPosition. Any unknown code, negative or above 2, reads back as
		/// None instead of failing.
		/// </summary>
		static EndBarPositionType ConvertEndBarPositionBack (int typ)
		{
			switch (typ)
			{
				case 0:
					return EndBarPositionType.None;
				case 1:
					return EndBarPositionType.Begin;
				case 2:
					return EndBarPositionType.End;
				default:
					return EndBarPositionType.None;
			
			}
		}
		/// <summary>
		/// Produces an empty string unless the source geometry is the in-line kind. The data line
		/// holds the tendon count, component index, begin and end point indices, begin offset X and
		/// Y, end offset X and Y, then the optional blanketed lengths. That gives eight fixed
		/// tokens, the minimum SetTendonGeometryInLine accepts.
		/// </summary>
		static string ExportPretensionedTendonGroupGeometryInLine(IPretensionedTendonGroup tendon)
		{
			var lineGeom = tendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupInLine;
			if (lineGeom != null)
			{
				int plDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = Math.Max(2, plDecimals);

				PLConverter straight = new PLConverter();
				string strOut = "<PretensionedTendonGroupGeometryInLine>\r\n" + lineGeom.NumberOfTendonInGroup + " " +
					lineGeom.InxCssComponent + " " + lineGeom.BeginPoint + " " + lineGeom.EndPoint + " " +
					straight.Convert(lineGeom.BeginOffset.X, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					straight.Convert(lineGeom.BeginOffset.Y, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					straight.Convert(lineGeom.EndOffset.X, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					straight.Convert(lineGeom.EndOffset.Y, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					ConvertBlanketedLength(lineGeom as ITendonSourceGeometryBlanketedLength) +
				"\r\n</PretensionedTendonGroupGeometryInLine>\r\n";
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = plDecimals;

				return strOut;
			}

			return string.Empty;
		}

		/// <summary>
		/// Writes the position along the member with at least four GL decimals, followed by the
		/// relative flag as 1 or 0. A null geometry yields an empty string, so no block is emitted.
		/// </summary>
		static string ExportPretensionedTendonCssPosition(ITendonSourceGeometryPretensionedGroupBase tendon)
		{
			if (tendon != null)
			{
				int decDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = Math.Max(4, decDecimals);

				GLConverter straight = new GLConverter();
				string strOut = "<PretensionedTendonCssPosition>\r\n" +
					straight.Convert(tendon.PositionOfCss, typeof(Double), null, CultureInfo.InvariantCulture) + " " +
					(tendon.RelativePositionOfCss ? "1" : "0") +
				"\r\n</PretensionedTendonCssPosition>\r\n";
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = decDecimals;

				return strOut;
			}

			return string.Empty;
		}
		/// <summary>
		/// Returns an empty string for a null geometry or an empty drape list, so a group without
		/// drapes writes no drape block at all. Each drape becomes one line: position, relative
		/// flag, direction code, offset X and offset Y. GL and PL precision are both raised around
		/// the loop and both restored afterwards.
		/// </summary>
		static string ExportPretensionedTendonDrapes(ITendonSourceGeometryPretensionedGroupBase tendon)
		{
			if (tendon != null && tendon.Drapes.Drapes.Any ())
			{
				int decDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = Math.Max(4, decDecimals);
				GLConverter straight = new GLConverter();
				int plDecimals = UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = Math.Max(2, plDecimals);
				PLConverter straightPL = new PLConverter();

				string strOut = "<PretensionedTendonDrapes>\r\n";
				foreach (var drape in tendon.Drapes.Drapes)
				{
					strOut += straight.Convert(drape.Position, typeof(Double), null, CultureInfo.InvariantCulture) + " ";
					strOut += drape.Relative ? "1 " : "0 ";
					strOut += ConvertDrapeDirection(drape.Direction) + " ";
					strOut += straightPL.Convert(drape.Offset.X, typeof(Double), null, CultureInfo.InvariantCulture) + " ";
					strOut += straightPL.Convert(drape.Offset.Y, typeof(Double), null, CultureInfo.InvariantCulture);
					strOut += "\r\n";
				}
				
				strOut += "</PretensionedTendonDrapes>\r\n";
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.PL).Decimals = plDecimals;
				UnitDataControler.Instance.UnitDataObject(UnitsEnum.GL).Decimals = decDecimals;

				return strOut;
			}

			return string.Empty;
		}

		/// <summary>
		/// Direction codes: None is 0, CoordinateX is 1, CoordinateY is 2. Unknown values are
		/// written as 0.
		/// </summary>
		static string ConvertDrapeDirection(DrapePositionDirection direction)
		{
			switch (direction)
			{
				case DrapePositionDirection.None:
					return "0";
				case DrapePositionDirection.CoordinateX:
					return "1";
				case DrapePositionDirection.CoordinateY:
					return "2";
				default:
					return "0";
			}
		}

		/// <summary>
		/// Compares whole strings, so only the exact tokens "0", "1" and "2" are recognised. A
		/// token like "1.0" reads back as None.
		/// </summary>
		static DrapePositionDirection ConvertDrapeDirectionBack(string s)
		{
			if (s == "0")
				return DrapePositionDirection.None;
			if (s == "1")
				return DrapePositionDirection.CoordinateX;
			if (s == "2")
				return DrapePositionDirection.CoordinateY;

			return DrapePositionDirection.None;
		}

		/// <summary>
		/// Works only when the tendon already holds an on-edge source geometry, and needs exactly
		/// one line with at least six tokens. Tokens seven to nine (end bar code and the two
		/// blanketed lengths) are optional and default to None and 0. A bad end bar code silently
		/// falls back to None, but any unparsable number among the other tokens aborts before
		/// anything is written.
		/// </summary>
		static void SetTendonGeometryOnEdge(ITendonGeometryItemFactory tendonGeomFactory, IPretensionedTendonGroup newTendon, string[] lines)
		{
			ITendonSourceGeometryPretensionedGroupOnEdge osg = newTendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupOnEdge;
			if (osg != null)
			{
				if (lines.Count() != 1)
					return;
				char[] sepCh = new char[] { ' ', ';', '\r', '\t', '\n' };
				string[] vals = lines[0].Split(sepCh, StringSplitOptions.RemoveEmptyEntries);
				if (vals.Length >= 6)
				{
					NumberStyles style = NumberStyles.Any;
					int numTend = 0;
					if (!Int32.TryParse(vals[0], style, CultureInfo.InvariantCulture, out numTend))
						return;
					int cssComp = 0;
					if (!Int32.TryParse(vals[1], style, CultureInfo.InvariantCulture, out cssComp))
						return;
					int compEdge = 0;
					if (!Int32.TryParse(vals[2], style, CultureInfo.InvariantCulture, out compEdge))
						return;
					PLConverter straight = new PLConverter();
					double edgeCover = 0, leftEdge = 0, rightEdge = 0;

					// Replacing commas matters because NumberStyles.Any with the invariant culture
					// treats a comma as a thousands separator. Without the replacement, "2,5"
					// would parse as 25 instead of 2.5.
					string strVal = vals[3].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out edgeCover))
						return;

					strVal = vals[4].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out leftEdge))
						return;

					strVal = vals[5].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out rightEdge))
						return;

					EndBarPositionType endBarPosition = EndBarPositionType.None;
					if (vals.Length >= 7)
					{
						int endBarPositionType = 0;
						if (Int32.TryParse(vals[6], style, CultureInfo.InvariantCulture, out endBarPositionType))
							endBarPosition = ConvertEndBarPositionBack(endBarPositionType);
					}

					double blanketedLength = 0.0;
					double endBlanketedLength = 0.0;
					GLConverter st = new GLConverter();
					if (vals.Length >= 8)
					{
						strVal = vals[7].Replace(',', '.');
						if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out blanketedLength))
							return;
					}

					if (vals.Length >= 9)
					{
						strVal = vals[8].Replace(',', '.');
						if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out endBlanketedLength))
							return;
					}

					// Every token is validated by this point. The geometry is detached while its
					// fields are changed and reattached at the end, so the tendon's setter runs
					// again with the updated object.
					newTendon.Geometry.SourceGeometry = null;
					// ConvertBack turns the displayed PL values from the text back into model
					// units, reversing the Convert calls used on export.
					osg.EdgeCover = (Double)straight.ConvertBack (edgeCover, typeof (Double), null, CultureInfo.InvariantCulture);
					osg.LeftEdgeCover = (Double)straight.ConvertBack(leftEdge, typeof(Double), null, CultureInfo.InvariantCulture);
					osg.RightEdgeCover = (Double)straight.ConvertBack(rightEdge, typeof(Double), null, CultureInfo.InvariantCulture);
					osg.EndBarPosition = endBarPosition;
					osg.InxCssComponent = cssComp;
					osg.InxCompEdge = compEdge;
					osg.NumberOfTendonInGroup = numTend;
					(osg as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin = (Double)st.ConvertBack(blanketedLength, typeof(Double), null, CultureInfo.InvariantCulture);
					(osg as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd = (Double)st.ConvertBack(endBlanketedLength, typeof(Double), null, CultureInfo.InvariantCulture);
					newTendon.Geometry.SourceGeometry = osg as ITendonSourceGeometry;
				}
			}
		}

		/// <summary>
		/// Needs an in-line source geometry, exactly one line and at least eight tokens. A ninth
		/// and tenth token supply the blanketed lengths, which default to 0. Any parse failure
		/// returns before the geometry is modified.
		/// </summary>
		static void SetTendonGeometryInLine(ITendonGeometryItemFactory tendonGeomFactory, IPretensionedTendonGroup newTendon, string[] lines)
		{
			ITendonSourceGeometryPretensionedGroupInLine osg = newTendon.Geometry.SourceGeometry as ITendonSourceGeometryPretensionedGroupInLine;
			if (osg != null)
			{
				if (lines.Count() != 1)
					return;

				char[] sepCh = new char[] { ' ', ';', '\r', '\t', '\n' };
				string[] vals = lines[0].Split(sepCh, StringSplitOptions.RemoveEmptyEntries);

				// typical output is 0 0 10 0 -1E-16  -70.5577855023318  70.5577855023318 -3.05311331771918E-15
				if (vals.Length >= 8)
				{
					NumberStyles style = NumberStyles.Any;
					int numTend = 0;
					if (!Int32.TryParse(vals[0], style, CultureInfo.InvariantCulture, out numTend))
						return;
					int cssComp = 0;
					if (!Int32.TryParse(vals[1], style, CultureInfo.InvariantCulture, out cssComp))
						return;
					int beginPt = 0;
					if (!Int32.TryParse(vals[2], style, CultureInfo.InvariantCulture, out beginPt))
						return;

					int endPt = 0;
					if (!Int32.TryParse(vals[3], style, CultureInfo.InvariantCulture, out endPt))
						return;
					PLConverter straight = new PLConverter();
					double offsetX = 0, offsetY = 0;
					string strVal = vals[4].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out offsetX))
						return;
					strVal = vals[5].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out offsetY))
						return;

					// The begin offset is built as a vector right away so that offsetX and offsetY
					// can be reused for the end offset.
					Vector beginOffvVect = new Vector((Double)straight.ConvertBack(offsetX, typeof(Double), null, CultureInfo.InvariantCulture),
													  (Double)straight.ConvertBack(offsetY, typeof(Double), null, CultureInfo.InvariantCulture));

					offsetX = 0;
					offsetY = 0;
					strVal = vals[6].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out offsetX))
						return;
					strVal = vals[7].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out offsetY))
						return;

					Vector endOffvVect = new Vector((Double)straight.ConvertBack(offsetX, typeof(Double), null, CultureInfo.InvariantCulture),
													  (Double)straight.ConvertBack(offsetY, typeof(Double), null, CultureInfo.InvariantCulture));

					double blanketedLength = 0.0;
					double endBlanketedLength = 0.0;
					GLConverter st = new GLConverter();
					if (vals.Length >= 9)
					{
						strVal = vals[8].Replace(',', '.');
						if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out blanketedLength))
							return;
					}

					if (vals.Length >= 10)
					{
						strVal = vals[9].Replace(',', '.');
						if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out endBlanketedLength))
							return;
					}

					// Same detach, update and reattach sequence as the on-edge import, so the
					// tendon sees the geometry assigned again after all its fields are set.
					newTendon.Geometry.SourceGeometry = null;
					osg.InxCssComponent = cssComp;
					osg.NumberOfTendonInGroup = numTend;
					osg.BeginPoint = beginPt;
					osg.EndPoint = endPt;
					osg.BeginOffset = beginOffvVect;
					osg.EndOffset = endOffvVect;
					(osg as ITendonSourceGeometryBlanketedLength).BlanketedLengthBegin = (Double)st.ConvertBack(blanketedLength, typeof(Double), null, CultureInfo.InvariantCulture);  
					(osg as ITendonSourceGeometryBlanketedLength).BlanketedLengthEnd = (Double)st.ConvertBack(endBlanketedLength, typeof(Double), null, CultureInfo.InvariantCulture);  
					newTendon.Geometry.SourceGeometry = osg as ITendonSourceGeometry;
				}
			}
		}

		/// <summary>
		/// Needs exactly one line holding exactly two tokens. The position is stored before the
		/// flag is parsed, so an unparsable flag keeps the new position alongside the old relative
		/// setting.
		/// </summary>
		static void SetPreTendonCssPosition(ITendonSourceGeometryPretensionedGroupBase newTendon, string[] lines)
		{
			if (newTendon != null && lines != null && lines.Count() == 1)
			{
				char[] sepCh = new char[] { ' ', ';', '\r', '\t', '\n' };
				string[] vals = lines[0].Split(sepCh, StringSplitOptions.RemoveEmptyEntries);
				if (vals.Length == 2)
				{
					GLConverter straight = new GLConverter();
					double val = 0.0;
					NumberStyles style = NumberStyles.Any;
					string strVal = vals[0].Replace(',', '.');
					if (!Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out val))
						return;

					newTendon.PositionOfCss = (Double)straight.ConvertBack(val, typeof(Double), null, CultureInfo.InvariantCulture);
					int relPos = 0;
					if (!Int32.TryParse(vals[1], style, CultureInfo.InvariantCulture, out relPos))
						return;

					// Only the value 1 marks the position as relative. 0, 2 or any other integer
					// makes it absolute.
					newTendon.RelativePositionOfCss = (relPos == 1);
				}
			}
		}

		/// <summary>
		/// Each line describes one drape, and the factory creates a fresh drape object for every
		/// line. A drape is added only when the line has exactly five tokens and all three numbers
		/// parse. Malformed lines are skipped without stopping the loop. Drapes are appended to the
		/// existing collection, which is not cleared first.
		/// </summary>
		static void SetPreTendonDrapes(ITendonSourceGeometryPretensionedGroupBase newTendon, ITendonGeometryItemFactory tendonGeomFactory, string[] lines)
		{
			if (newTendon != null && lines != null)
			{
				GLConverter straight = new GLConverter();
				PLConverter straightPL = new PLConverter();
				
				NumberStyles style = NumberStyles.Any;
				foreach (var ln in lines)
				{
					ITendonSourceGeometryPretensionedDrape drape = tendonGeomFactory.CreateTendonSourceGeometryPretensionedDrape();

					char[] sepCh = new char[] { ' ', ';', '\r', '\t', '\n' };
					string[] vals = ln.Split(sepCh, StringSplitOptions.RemoveEmptyEntries);
					if (vals.Length == 5)
					{
						double val1 = 0.0;
						string strVal = vals[0].Replace(',', '.');
						if (Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out val1))
						{
							drape.Position = (Double)straight.ConvertBack(val1, typeof(Double), null, CultureInfo.InvariantCulture);
							strVal = vals[1].Replace(',', '.');
							// Only the literal token "1" makes the drape relative. The comma
							// replacement has no effect on this flag.
							drape.Relative = (strVal == "1") ? true : false;
							strVal = vals[2].Replace(',', '.');
							drape.Direction = ConvertDrapeDirectionBack(strVal);
							strVal = vals[3].Replace(',', '.');
							if (Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out val1))
							{
								double val2 = 0.0;
								strVal = vals[4].Replace(',', '.');
								if (Double.TryParse(strVal, style, CultureInfo.InvariantCulture, out val2))
								{
									// Both offset components are converted from PL units, matching
									// the PL converter used for offsets on export.
									drape.Offset = new Vector((Double)straightPL.ConvertBack(val1, typeof(Double), null, CultureInfo.InvariantCulture),
															   (Double)straightPL.ConvertBack(val2, typeof(Double), null, CultureInfo.InvariantCulture));
									newTendon.Drapes.Add(drape);
								}

							}
						}
					}
				}
			}
		}
	}
}
