/*
 * Holds BIM load sync issues as a list and reduces them to a pass flag, an overall severity and a
 * user message built from localized texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.OpenModel.Message;

namespace PrideZa.Validators
{
	internal sealed class BimLoadSyncValidatorResult : List<IBimLoadSyncIssue>, Store.Validators.IBimEntitySyncValidatorResult
	{
		/// <summary>
		/// True only for an empty list; any issue, whatever its severity, makes it false.
		/// </summary>
		public bool Result => this.Count == 0;

		public NonConformitySeverity Severity 
        {
            get
            {
                // Issues that are not errors still yield Ok.
                if (this.Any(i => i.Severity == NonConformitySeverity.Error)) return NonConformitySeverity.Error;

                return NonConformitySeverity.Ok;
                
            }
        }

        public string GetMessage()
        {
            if (this.Severity == NonConformitySeverity.Error)
            {
                // Error output omits the individual issue messages.
                return string.Concat(Texts.Get("BimLoadsIssues_CannotBeSynchronized_Error"), 
                    Environment.NewLine, 
                    Environment.NewLine);
            }

            var issueMessages = string.Concat(Environment.NewLine,
                string.Join(Environment.NewLine, this.Select(i => i.Message)),
                Environment.NewLine);

            // The joined messages, one per line, fill the template's first placeholder.
            return string.Concat(string.Format(Texts.Get("BimLoadsIssues_CouldBeSynchronized"), issueMessages),
                Environment.NewLine,
                Environment.NewLine);
            
        }

    }
}
