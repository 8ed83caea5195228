/*
 * Gathers geometry sync issues as a list that passes only while it is empty; its message is the
 * fixed resource title and text, whatever issues it holds.
 */
using System.Collections.Generic;
using ValroTra.Properties;
using PrideZa.Diagnostics;
using PrideZa.Store.States;
using PrideZa.Store.Validators;

namespace PrideZa.Validators
{
	internal sealed class BimGeometrySyncValidatorResult : List<IBimGeometrySyncIssue>, IBimEntitySyncValidatorResult
	{
		public bool Result => this.Count == 0;

		public string GetMessage()
		{
			return Resources.GeometrySyncIssueTitle + System.Environment.NewLine + Resources.GeometrySyncIssueMessage;
		}
	}
}
