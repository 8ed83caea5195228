/*
 * Turns the detailing errors recorded for a bolt, anchor or weld check into an HTML block of
 * numbered messages. GenerateDetailingMessage reads the error collection from the context that
 * matches the connector type and returns an empty string when the collection holds no errors.
 * Otherwise it writes a blank line, a Detailing header with the code reference for the connector
 * type, and one span per error. Lengths in the messages go through the shared length converter and
 * are followed by its HTML unit sign.
 */
using PrideZa.ConnectionPlugIn;
using PrideZa.ReportTools;
using SyneLin.Connections.Data;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;
using PrideZa.ConnectionBasicTypes.Check.Formulas;
using ConModeler.Report.HtmlReport.Resources;
using SyneLin.WsLibCssService;
using System.Collections.Generic;

namespace ConModeler.Report.HtmlReport
{
	public static class DetailingMessageFactory
	{
		public static string GenerateDetailingMessage(IBaseCheckResData ctx, ConnectorType connectorType, CodeType codetype)
		{
			DetailingErrorsInfo detailingErrorsInfo = null;

			// Bolts and anchors share the bolt formulas context, while welds read the weld
			// formulas context.
			switch(connectorType)
			{
				case ConnectorType.Bolt:
				case ConnectorType.Anchor:
					detailingErrorsInfo = (ctx as IBoltFormulasContext).DetailingErrorsInfo;
					break;
				case ConnectorType.Weld:
					detailingErrorsInfo = (ctx as IWeldFormulasContext).DetailingErrorsInfo;
					break;
			}

			// Only anchors get anchor wording and the letter A; every other connector type, welds
			// included, gets bolt wording and B, which only the connector-to-connector and edge
			// messages use.
			string connectorName = connectorType == ConnectorType.Anchor ? Explanations.Anchor : Explanations.Bolt;

			string connectorLetter = connectorType == ConnectorType.Anchor ? "A" : "B";

			string connector2connector = connectorType == ConnectorType.Anchor ? Explanations.DetailErrAnchor2AnchorTooSmall : Explanations.DetailErrBolt2BoltTooSmall;

			string constrain = connectorType == ConnectorType.Anchor ? Explanations.DetailErrAnchor2AnchorTooSmallConstrain : Explanations.DetailErrBolt2BoltTooSmallConstrain;

			if (detailingErrorsInfo.DetailingErrors.Count == 0)
			{
				return string.Empty;
			}

			// The source element id is taken once from the whole error collection, so every
			// message names the same source connector.
			int sourceId = detailingErrorsInfo.SourceElementId;

			// Converting 1.0 with the "htmlSign" parameter is used only for its unit sign text,
			// formatted with the culture of the application's UI thread.
			string sign = FormulasGenerator.UnitConverterWrapper.LengthConverter.Convert(1.0, typeof(string), "htmlSign", System.Windows.Application.Current.Dispatcher.Thread.CurrentCulture).ToString();

			FormulasBlock block = new FormulasBlock();

			block.NewBlankLine(1);

			block.NewHeader(Explanations.Detailing, new CodeObjFactory(codetype).GetDetailingCodeReference(connectorType));

			// Each entry's key is the message number. For example, a ConnectorTooCloseToConnector
			// entry with key 2 on bolt 5 near bolt 7 reads: the DetailErrNo text, 2, the bolt
			// name, B5, the too-small text, B7, then the constraint text, the converted
			// ConstraintValue and the sign.
			foreach (KeyValuePair<int, DetailingErrorInfo> keyValue in detailingErrorsInfo.DetailingErrors)
			{
				switch (keyValue.Value.DetailingError)
				{
					case DetailingError.ConnectorTooCloseToConnector:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {connectorName} {connectorLetter}{sourceId} {connector2connector} {connectorLetter}{keyValue.Value.TargetElementId}. {constrain} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.ConnectorTooCloseToPlateEdge:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {connectorName} {connectorLetter}{sourceId} {Explanations.DetailErrBolt2EdgeTooSmall} {keyValue.Value.TargetElementName}. {Explanations.DetailErrBolt2EdgeTooSmallConstrain} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.ConnectorTooCloseToPlateEdge2:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {connectorName} {connectorLetter}{sourceId} {Explanations.DetailErrBolt2EgdeTooBig} {keyValue.Value.TargetElementName}. {Explanations.DetailErrBolt2EgdeTooBigConstrain} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.IncorrectWeldGap:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {Explanations.DetailErrWld2Small} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.IncorrectWeldGap2:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {Explanations.DetailErrWld2Big} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.IncorrectWeldGap3:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {Explanations.DetailErrWld2Short} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.GripTooBig:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {Explanations.DetailErrBoltGripLength2Big} {LengthConverter((double)keyValue.Value.ConstraintValue)} {sign}.", true, EquationPart.Unknown, "span");
						break;
					case DetailingError.CannotBeExecuted:
						block.NewPlainHtml($"{Explanations.DetailErrNo}{keyValue.Key}: {Explanations.DetailErrWldNotExecuted}", true, EquationPart.Unknown, "span");
						break;
					default:
						// Unknown error kinds get a fixed text without the entry number.
						block.NewPlainHtml(Explanations.DetailErrUnknown, true, EquationPart.Unknown, "span");
						break;
				}
			}

			return block.GetFormulasBlock();
		}

		/// <summary>
		/// Formats a length in the report's length units through
		/// FormulasGenerator.ResultsConverter.
		/// </summary>
		private static string LengthConverter(double value)
		{
			return FormulasGenerator.ResultsConverter(FormulasGenerator.UnitConverterWrapper.LengthConverter, value);
		}
	}
}
