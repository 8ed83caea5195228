/*
 * Records the actual and previous project back-up folders and reports a project switch when the
 * two differ.
 */
using System;
using Newtonsoft.Json;

namespace DraneNia.ThirdParty.SDK.Models.Infrastructure {
    public sealed class ProjectSwitchContext {

        public ProjectSwitchContext(string projectBackUpFolderActual, string projectBackUpFolderPrevious) {
            ProjectBackUpFolderActual = projectBackUpFolderActual;
            ProjectBackUpFolderPrevious = projectBackUpFolderPrevious;
        }

        private ProjectSwitchContext() : this(Environment.CurrentDirectory, Environment.CurrentDirectory) {
            //Parameterless constructor required by json serializer
        }

        internal static ProjectSwitchContext CreateDefault() {
            return new ProjectSwitchContext();
        }

        [JsonProperty("project-back-up-folder-actual")]
        public string ProjectBackUpFolderActual { get; private set; }

        [JsonProperty("project-back-up-folder-previous")]
        public string ProjectBackUpFolderPrevious { get; private set; }

        /// <summary>
        /// Uses C#'s ordinal, case-sensitive string inequality, so C:\Proj and c:\proj count as a
        /// switch; the defaults set both to the current directory, which gives false.
        /// </summary>
        [JsonIgnore]
        public bool IsProjectSwitch => ProjectBackUpFolderActual != ProjectBackUpFolderPrevious;
    }
}
