/*
 * Defines the JSON message model exchanged through the folders: an ApiCommand bundles
 * identification, element selection, file info, result settings and export settings, and an
 * ApiResponse carries an ApiResponseInfo plus the command it answers. Each class pairs a value
 * constructor with a private [JsonConstructor] parameterless one that chains to it with defaults,
 * and CreateDefault exposes that one internally. Json.NET builds the defaulted object and then
 * sets each property found in the JSON through its private setter, so a key missing from a file
 * keeps its default. JsonProperty fixes the JSON keys, so renaming a C# property does not change
 * the format.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace DraneNia.ThirdParty.SDK.Models.Commands {
    public sealed class ApiCommand: ApiBase {
        [JsonIgnore]
        public const string FileStart = "api_command_";
        /// <summary>
        /// Stores the given objects as they are; nothing here checks for null.
        /// </summary>
        public ApiCommand(ApiCommandIdentification identification,  ApiSelection selection, ApiFileInfo fileInfo, ApiResultSetting resultSetting, ApiExportSetting exportSetting) {
            Identification = identification;
            Selection = selection;
            FileInfo = fileInfo;
            ResultSetting = resultSetting;
            ExportSetting = exportSetting;
        }

        /// <summary>
        /// Used by Json.NET and CreateDefault: every part starts from its own CreateDefault, so a
        /// JSON command lacking, say, selection gets three empty id lists.
        /// </summary>
        [JsonConstructor]
        private ApiCommand() :
            this(
                ApiCommandIdentification.CreateDefault(),
                ApiSelection.CreateDefault(),
                ApiFileInfo.CreateDefault(),
                ApiResultSetting.CreateDefault(),
                ApiExportSetting.CreateDefault()) {
        }

        internal static ApiCommand CreateDefault() {
            return new ApiCommand();
        }

        [JsonProperty("identification")]
        public ApiCommandIdentification Identification { get; private set; }

        [JsonProperty("selection")]
        public ApiSelection Selection { get; private set; }

        [JsonProperty("file-info")]
        public ApiFileInfo FileInfo { get; private set; }

        [JsonProperty("result-setting")]
        public ApiResultSetting ResultSetting { get; private set; }

        [JsonProperty("export-setting")]
        public ApiExportSetting ExportSetting { get; private set; }
    }

    public sealed class ApiCommandIdentification : ApiCommandIdentificationBase {
        public ApiCommandIdentification(ApiCommandType type, string id, string projectBackUpFolder) : base(id, projectBackUpFolder) {
            Type = type;
        }

        /// <summary>
        /// Copies Id and ProjectBackUpFolder from an existing identification while taking the new
        /// type; the passed object is only read, not kept.
        /// </summary>
        public ApiCommandIdentification(ApiCommandType type, ApiCommandIdentificationBase identification) : this(type, identification.Id, identification.ProjectBackUpFolder) {
            Type = type;
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiCommandIdentification() : this(
            ApiCommandType.ReadSafEndPointSelection, Guid.NewGuid().ToString(),
            System.IO.Path.Combine(System.Environment.CurrentDirectory, "ProjectBackUpFolder")) {
        }

        /// <summary>
        /// Each default carries a fresh random GUID id, type ReadSafEndPointSelection and a
        /// ProjectBackUpFolder under the process's current directory as read at construction time,
        /// so two defaults differ in id.
        /// </summary>
        internal static ApiCommandIdentification CreateDefault() {
            return new ApiCommandIdentification();
        }


        [JsonProperty("type")]
        public ApiCommandType Type { get; private set; }


        /// <summary>
        /// Returns the same fixed id on every call, in Guid.ToString's lowercase hyphenated form; a
        /// string compared with it must match that form or be compared ignoring case.
        /// </summary>
        internal static string ThirdPartyReadyId() {
            return new Guid("9262D1B9-AD14-4A14-A9E2-2B7425D930EE").ToString();
        }
    }

    /// <summary>
    /// Holds the id and back-up folder shared by command identifications; it is not sealed, so
    /// ApiCommandIdentification extends it with Type.
    /// </summary>
    public class ApiCommandIdentificationBase {
        public ApiCommandIdentificationBase(string id, string projectBackUpFolder) {
            Id = id;
            ProjectBackUpFolder = projectBackUpFolder;
        }

        /// <summary>
        /// These defaults mirror ApiCommandIdentification's: a fresh GUID and a ProjectBackUpFolder
        /// subfolder of the current directory.
        /// </summary>
        [JsonConstructor]
        private ApiCommandIdentificationBase() : this(
            Guid.NewGuid().ToString(),
            System.IO.Path.Combine(System.Environment.CurrentDirectory, "ProjectBackUpFolder")) {
        }


        [JsonProperty("id")]
        public string Id { get; private set; }

        [JsonProperty("project-back-up-folder")]
        public string ProjectBackUpFolder { get; private set; }
    }

    public sealed class ApiExportSetting {
        public ApiExportSetting(bool oneBeamNeighborhoodStrategy) {
            IsOneBeamNeighborhoodStrategy = oneBeamNeighborhoodStrategy;
        }
        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiExportSetting() : this(false) {

        }

        /// <summary>
        /// The default export setting turns the one-beam neighborhood strategy off.
        /// </summary>
        internal static ApiExportSetting CreateDefault() {
            return new ApiExportSetting();
        }

        [JsonProperty("one-beam-neighborhood-strategy")]
        public bool IsOneBeamNeighborhoodStrategy { get; private set; }
    }

    public sealed class ApiFileInfo {
        /// <summary>
        /// Parameters are directory first and file name second; swapping the two strings still
        /// compiles.
        /// </summary>
        public ApiFileInfo(string directoryFullPath, string safFileName) {
            SafFileName = safFileName;
            DirectoryFullPath = directoryFullPath;
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiFileInfo() : this(Environment.CurrentDirectory, "SAF.xlsx") {
        }

        /// <summary>
        /// Defaults to a file named SAF.xlsx in the current directory as read when the object is
        /// built.
        /// </summary>
        internal static ApiFileInfo CreateDefault() {
            return new ApiFileInfo();
        }

        [JsonProperty("saf-file-name")]
        public string SafFileName { get; private set; }

        [JsonProperty("directory-full-path")]
        public string DirectoryFullPath { get; private set; }
    }

    public sealed class ApiResponse : ApiBase {
        [JsonIgnore]
        public const string FileStart = "api_response_";
        /// <summary>
        /// Internal, so code outside the assembly gets responses only by deserializing them; Source
        /// holds the command this response belongs to.
        /// </summary>
        internal ApiResponse(ApiResponseInfo info, ApiCommand source) {
            Info = info;
            Source = source;
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiResponse() : this(
            ApiResponseInfo.CreateDefault(), 
            ApiCommand.CreateDefault()) {
        }
        /// <summary>
        /// A default response nests a default command, which carries its own fresh GUID id.
        /// </summary>
        internal static ApiResponse CreateDefault() {
            return new ApiResponse();
        }


        [JsonProperty("info")]
        public ApiResponseInfo Info { get; private set; }

        [JsonProperty("command-source")]
        public ApiCommand Source { get; private set; }

        /// <summary>
        /// These three shortcuts read through Info and are ignored by JSON, so the values appear
        /// once, under info; they assume Info is not null.
        /// </summary>
        [JsonIgnore]
        public string ProjectBackUpFolder => Info.ProjectBackUpFolder;

        [JsonIgnore]
        public ApiResponseStatus Status => Info.Status;

        [JsonIgnore]
        public string Message => Info.Message;
    }

    public sealed class ApiResponseInfo {

        /// <summary>
        /// ElementsSelected and Message have public setters, unlike the constructor-set fields, so
        /// they can be filled after construction; Message starts empty rather than null.
        /// </summary>
        [JsonProperty("elements-selection")]
        public IList<string> ElementsSelected { get; set; } = new List<string>();

        [JsonProperty("message")]
        public string Message { get; set; } = string.Empty;

        public ApiResponseInfo(ApiResponseType type, string projectBackUpFolder, string endPointFileFullPath) {
            Type = type;
            ProjectBackUpFolder = projectBackUpFolder;
            EndPointFileFullPath = endPointFileFullPath;
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiResponseInfo() : this(ApiResponseType.ApiCommand, Environment.CurrentDirectory, Environment.CurrentDirectory) {
        }

        /// <summary>
        /// Default response info has type ApiCommand, with both folder paths set to the current
        /// directory.
        /// </summary>
        internal static ApiResponseInfo CreateDefault() {
            return new ApiResponseInfo();
        }

        [JsonProperty("end-point-file-full-path")]
        public string EndPointFileFullPath { get; private set; }

        [JsonProperty("project-back-up-folder")]
        public string ProjectBackUpFolder { get; private set; }

        [JsonProperty("type")]
        public ApiResponseType Type { get; private set; }

        /// <summary>
        /// The constructor leaves Status unset, so it starts at NotDone, the enum's zero value,
        /// until it is assigned.
        /// </summary>
        [JsonProperty("response-status")]
        public ApiResponseStatus Status { get; set; }
    }

    public sealed class ApiResultSetting {
        /// <summary>
        /// The argument order (export results, dangerous combinations, internal forces) differs
        /// from the assignment order below, so match arguments by position with care.
        /// </summary>
        public ApiResultSetting(bool isExportResults, bool isReadDangerousCombinations, bool isExportInternalForces1D, 
            IList<string> loadElements, IList<string> elements1DIds) {
            IsExportInternalForces1D = isExportInternalForces1D;
            IsReadDangerousCombinations = isReadDangerousCombinations;
            IsExportResults = isExportResults;
            // ToList copies the caller's lists, so later changes to them do not reach this object;
            // a null list throws ArgumentNullException.
            LoadElements = System.Linq.Enumerable.ToList(loadElements);
            Elements1DIds = System.Linq.Enumerable.ToList(elements1DIds);
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiResultSetting() : this(false, true, true, new List<string>(), new List<string>()) {

        }

        /// <summary>
        /// Tracing the defaults through the constructor gives IsExportResults false,
        /// IsReadDangerousCombinations true, IsExportInternalForces1D true and both id lists empty.
        /// </summary>
        internal static ApiResultSetting CreateDefault() {
            return new ApiResultSetting();
        }

        [JsonProperty("is-result-export")]
        public bool IsExportResults { get; private set; }

        [JsonProperty("is-export-internal-forces-oneD")]
        public bool IsExportInternalForces1D { get; private set; }

        [JsonProperty("elements-load-ids")]
        public IReadOnlyList<string> LoadElements { get; private set; }

        [JsonProperty("elements-oneD-ids")]
        public IReadOnlyList<string> Elements1DIds { get; private set; }

        [JsonProperty("read-dangerous-combinations")]
        public bool IsReadDangerousCombinations { get; private set; }
    }

    public sealed class ApiSelection {
        public ApiSelection(IList<string> structuralElements0DIds, IList<string> structuralElements1DIds, IList<string> structuralElements2DIds) {
            //Defensive copy
            Elements0DIds = System.Linq.Enumerable.ToList(structuralElements0DIds);
            // Like the 0D ids, each list is copied, and a null argument throws
            // ArgumentNullException.
            Elements1DIds = System.Linq.Enumerable.ToList(structuralElements1DIds);
            Elements2DIds = System.Linq.Enumerable.ToList(structuralElements2DIds);
        }

        //Default constructor required by json serializer
        [JsonConstructor]
        private ApiSelection() : this(new List<string>(), new List<string>(), new List<string>()) {

        }

        internal static ApiSelection CreateDefault() {
            return new ApiSelection();
        }

        [JsonProperty("elements-zeroD-ids")]
        public IReadOnlyList<string> Elements0DIds { get; private set; }

        [JsonProperty("elements-oneD-ids")]
        public IReadOnlyList<string> Elements1DIds { get; private set; }

        [JsonProperty("elements-twoD-ids")]
        public IReadOnlyList<string> Elements2DIds { get; private set; }

        /// <summary>
        /// Builds a new list on every read, 0D ids then 1D then 2D, keeping duplicates: 0D [a], 1D
        /// [b, a] and 2D [] give [a, b, a].
        /// </summary>
        [JsonIgnore]
        public IReadOnlyList<string> All => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(Elements0DIds, Elements1DIds), Elements2DIds));
    }

    /// <summary>
    /// Json.NET writes enums as numbers unless a string converter is configured, so
    /// RequestBackUpFolder is 0 through WriteSafSelection at 5, and reordering members changes what
    /// stored files mean.
    /// </summary>
    public enum ApiCommandType {
        RequestBackUpFolder,
        ReadSafAll,
        ReadSafEndPointSelection,
        ReadSaf3RdPartySelection,
        WriteSafAll,
        WriteSafSelection
    }

    /// <summary>
    /// NotDone is 0, which ApiResponseInfo.Status holds until it is assigned.
    /// </summary>
    public enum ApiResponseStatus {
        NotDone,
        Ok,
        CommandNotSupported,
        Error
    }


    public enum ApiResponseType {
        ApiCommand
    }
}
