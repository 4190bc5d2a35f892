/*
 * Holds the user's migration settings: which components and files to include, how to derive
 * revision, uniqueness and document name, filename matching rules, drawing handling, Onshape
 * targets, SolidWorks launch choice and the field mappings. Json.NET reads and writes it by the
 * attribute keys, several of which differ from the property names. Because of that, renaming a key
 * breaks existing saved settings, while renaming a property does not.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi;
using System.Collections.Generic;

namespace Monarch.Models
{
    public class MigrationOptions
    {
        /// <summary>
        /// The JSON key is "unsuppressAllComponents", not the property name, so saved settings use
        /// that key.
        /// </summary>
        [JsonProperty("unsuppressAllComponents")]
        public bool ShouldIncludeSuppressedComponents { get; set; }

        [JsonProperty("ignoreToolbox")]
        public bool IgnoreToolbox { get; set; }

        /// <summary>
        /// Density units default to "kg/m^3" when no setting is loaded.
        /// </summary>
        [JsonProperty("materialDensityUnits")]
        public string MaterialDensityUnits { get; set; } = "kg/m^3";

        [JsonProperty("backupDatabaseToOnshape")]
        public bool BackupDatabaseToOnshape { get; set; }

        [JsonProperty("backupSettingsToOnshape")]
        public bool BackupSettingsToOnshape { get; set; }

        [JsonProperty("createRelease")]
        public bool CreateRelease { get; set; }

        [JsonProperty("yAxisUp")]
        public bool YAxisUp { get; set; }

        /// <summary>
        /// The key is spelled "assemblyyAxisUp". Saved settings depend on that exact spelling.
        /// </summary>
        [JsonProperty("assemblyyAxisUp")]
        public bool AssemblyYAxisUp { get; set; }

        [JsonProperty("allowMissingAssemblyComponents")]
        public bool AllowMissingAssemblyComponents { get; set; }

        [JsonProperty("ignoreDBItems")]
        public bool IgnoreDBItems { get; set; }

        [JsonProperty("solidworksLaunchVersion")]
        public string SolidworksLaunchVersion { get; set; } = "";

        /// <summary>
        /// This defaults to true, and SolidworksLaunchVersion starts empty.
        /// </summary>
        [JsonProperty("useLatestSolidworksVersion")]
        public bool UseLatestSolidworksVersion { get; set; } = true;

        [JsonProperty("onshapeDatabaseDocument")]
        public string OnshapeDatabaseDocument { get; set; } = "";

        [JsonProperty("defaultFolderId")]
        public string DefaultFolderId { get; set; } = "";

        [JsonProperty("defaultFolderName")]
        public string DefaultFolderName { get; set; } = "";

        [JsonProperty("reportLocation")]
        public string ReportLocation { get; set; } = "";

        [JsonProperty("companyID")]
        public string CompanyID { get; set; } = "";

        /// <summary>
        /// Revision settings start as: use the default value "V1" under the property "Revision".
        /// </summary>
        [JsonProperty("revisionUseDefault")]
        public bool RevisionUseDefault { get; set; } = true;

        [JsonProperty("revisionPropertyName")]
        public string RevisionPropertyName { get; set; } = "Revision";

        [JsonProperty("revisionDefaultValue")]
        public string RevisionDefaultValue { get; set; } = "V1";

        [JsonProperty("revisionPropertyCategory")]
        public SolidworksPropertyCategories_e RevisionPropertyCategory { get; set; }

        /// <summary>
        /// Uniqueness and document-name settings have no initializers. The property names stay null
        /// and the categories take the enum's zero value unless they are loaded.
        /// </summary>
        [JsonProperty("uniquenessUseFilePath")]
        public bool UniquenessUseFilePath { get; set; }

        [JsonProperty("uniquenessPropertyName")]
        public string UniquenessPropertyName { get; set; }

        [JsonProperty("uniquenessPropertyCategory")]
        public SolidworksPropertyCategories_e UniquenessPropertyCategory { get; set; }

        [JsonProperty("dNUseFilename")]
        public bool ShouldUseDocumentNameAsFileName { get; set; }

        [JsonProperty("dNPropertyName")]
        public string DocumentNameFromProperty { get; set; }

        [JsonProperty("dNPropertyCategory")]
        public SolidworksPropertyCategories_e DocumentNamePropertyCategory { get; set; }

        [JsonProperty("groupAssemblyItems")]
        public bool ShouldGroupAssemblyItems { get; set; }

        [JsonProperty("nonCADSeparate")]
        public bool NonCADSeparate { get; set; }

        [JsonProperty("matchPartialFilename")]
        public bool MatchPartialFilename { get; set; }

        [JsonProperty("matchWholeFilename")]
        public bool MatchWholeFilename { get; set; }

        /// <summary>
        /// This defaults to 0 when not set.
        /// </summary>
        [JsonProperty("matchCharacters")]
        public int MatchCharacters { get; set; }

        /// <summary>
        /// A fresh instance starts with an empty ignore list, an empty extension list and an empty
        /// mapping set.
        /// </summary>
        [JsonProperty("ignoreProperties")]
        public List<MigrationOptionsIgnoreProperty> IgnoreProperties { get; set; } = new List<MigrationOptionsIgnoreProperty>();

        [JsonProperty("uploadDrawings")]
        public bool ShouldUploadDrawings { get; set; }

        [JsonProperty("associateDrawings")]
        public bool ShouldAssociateDrawings { get; set; }

        [JsonProperty("createFolders")]
        public bool ShouldCreateFolders { get; set; }

        [JsonProperty("shouldShowSolidWorksDuringProcessing")]
        public bool ShouldShowSolidWorksDuringProcessing { get; set; }

        [JsonProperty("fileExtensions")]
        public List<string> FileExtensions { get; set; } = new List<string>();

        [JsonProperty("fieldMappings")]
        public FieldMappings FieldMappings { get; set; } = new FieldMappings();
    }

    /// <summary>
    /// This class has no JsonProperty attributes, so Json.NET uses the C# property names as keys.
    /// Category and mode are kept as plain strings.
    /// </summary>
    public class MigrationOptionsIgnoreProperty
    {
        public string SWIgnoreFilePropertyName { get; set; }
        public string SWIgnoreFilePropertyValue { get; set; }
        public string SWIgnoreFilePropertyCategory { get; set; }
        public string Mode { get; set; }
        public bool IsSelected { get; set; }
    }
}
