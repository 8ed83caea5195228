/*
 * A plain data holder that the commands return: the outcome status, an optional message, the
 * service input parameter built when a model loads, and any non-conformity issues an import
 * reported.
 */
using CI.ProjectData;
using GALVENO.Services.Common;
using GALVENO.Services.ModelEntities;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel;
using System.Collections.Generic;
using PrideZa.Diagnostics;

namespace Singletons
{
    class CommandResult
    {
        internal GALVENO.Services.Common.IServiceInputParam ServiceInputParam
        {
            get; set;
        }

        /// <summary>
        /// Unknown through Pending have explicit values 0 to 5; Success, None, NoResult and Loaded
        /// count on from Pending and take 6, 7, 8 and 9.
        /// </summary>
        internal enum ResultStatus
        {
            Unknown = 0,
            Opened = 1,
            Imported = 2,
            Cancelled = 3,
            Failed = 4,
            Pending = 5,
            // Values that the commands of another version (EpwImportTask, ImportMembersCommand,
            // ModelLoadTask, StructModelCommand) read, after the enum's own.
            Success,
            None,
            NoResult,
            Loaded,
        }

        internal ResultStatus OpenningResult
        {
            get; set;
        }

        internal string IssueDescription
        {
            get; set;
        }

        internal IList<INonConformityIssue> NonConfEntities
        {
            get; set;
        }
    }
}
