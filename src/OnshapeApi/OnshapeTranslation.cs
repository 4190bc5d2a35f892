/*
 * One translation record. It holds the export and conversion options together with the request
 * state, result document, workspace, element and external data ids, and the failure reason. All
 * property names serve as the JSON keys.
 */
using Newtonsoft.Json;

namespace OnshapeApi
{
    public class OnshapeTranslation
    {
        /// <summary>
        /// requestState and failureReason are plain strings, so callers compare text to learn how a
        /// translation stands.
        /// </summary>
        public string requestState { get; set; }

        public string resultDocumentId { get; set; }

        public string resultWorkspaceId { get; set; }

        public string failureReason { get; set; }

        public string workspaceId { get; set; }

        public string documentId { get; set; }

        public string versionId { get; set; }

        public string requestElementId { get; set; }

        public string[] resultExternalDataIds { get; set; }

        public string[] resultElementIds { get; set; }

        public string name { get; set; }

        public string href { get; set; }

        public string id { get; set; }

        public string formatName { get; set; }

        /// <summary>
        /// The bool, int and double fields are value types: they are always sent and default to
        /// false or 0 when a payload omits them.
        /// </summary>
        public bool storeInDocument { get; set; }

        public string resolution { get; set; }

        public string destinationName { get; set; }

        public string elementId { get; set; }

        public bool yAxisIsUp { get; set; }

        public bool includeExportIds { get; set; }

        public bool emailLink { get; set; }

        public bool grouping { get; set; }

        public string linkDocumentWorkspaceId { get; set; }

        /// <summary>
        /// The tolerance fields differ in type: distanceTolerance is a double, angularTolerance is
        /// a string, and maximumChordLength is an int.
        /// </summary>
        public double distanceTolerance { get; set; }

        public string angularTolerance { get; set; }

        public int maximumChordLength { get; set; }

        public bool triggerAutoDownload { get; set; }

        public bool flatten { get; set; }

        public bool sheetMetalFlat { get; set; }

        public string linkDocumentId { get; set; }

        /// <summary>
        /// partIds is a single string rather than an array, so any list of ids travels as one
        /// string.
        /// </summary>
        public string partIds { get; set; }

        public bool notifyUser { get; set; }

        public string format { get; set; }

        public string microversion { get; set; }

        public string view { get; set; }

        public string version { get; set; }

        public bool includeBendCenterLines { get; set; }

        public bool includeSketches { get; set; }

        public string configuration { get; set; }

        public bool onePartPerDoc { get; set; }
    }
}
