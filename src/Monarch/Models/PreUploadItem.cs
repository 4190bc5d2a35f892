/*
 * Describes a file, or one configuration of a file, ready for upload: paths, target folder and
 * name, version, material, type, field mappings, assembly children, related files and appearance.
 * ConfigurationClone builds an independent copy for a single configuration. It copies a fixed
 * depth of nesting and leaves the children out.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi.Enums;
using Serilog;
using System;
using System.Collections.Generic;

namespace Monarch.Models
{
    public class PreUploadItem
    {
        [JsonProperty("configurationNames")]
        public string[] ConfigurationNames { get; set; }

        [JsonProperty("configurations")]
        public List<PreUploadItem> Configurations { get; set; }

        [JsonProperty("uniquenessValue")]
        public string UniquenessValue { get; set; }

        [JsonProperty("localPath")]
        public string LocalPath { get; set; }

        [JsonProperty("onshapeFolder")]
        public string OnshapeFolder { get; set; }

        [JsonProperty("documentName")]
        public string DocumentName { get; set; }

        [JsonProperty("version")]
        public string Version { get; set; }

        [JsonProperty("sWmaterialId")]
        public string SwxMaterialId { get; set; }

        [JsonProperty("sWmaterialDensity")]
        public double SwxMaterialDensity { get; set; }

        [JsonProperty("isVirtual")]
        public bool IsVirtual { get; set; }

        [JsonProperty("itemType")]
        public ItemTypes_e ItemType { get; set; }

        [JsonProperty("fieldMappings")]
        public List<FieldMapping> FieldMappings { get; set; }

        [JsonProperty("children")]
        public List<AssemblyChild> Children { get; set; }

        [JsonProperty("relatedFiles")]
        public List<PreUploadItem> RelatedFiles { get; set; }

        [JsonProperty("appearance")]
        public OnshapeAppearance Appearance { get; set; }

        [JsonProperty("isToolbox")]
        public bool IsToolbox { get; set; }

        /// <summary>
        /// Four lists are created up front so callers can add to them directly. ConfigurationNames
        /// and Appearance stay null.
        /// </summary>
        public PreUploadItem()
        {
            Configurations = new List<PreUploadItem>();
            FieldMappings = new List<FieldMapping>();
            Children = new List<AssemblyChild>();
            RelatedFiles = new List<PreUploadItem>();
        }

        /// <summary>
        /// With recursive true, each configuration is copied one level deep. Those copies get empty
        /// Configurations lists, because they are cloned with recursive false. For example, an item
        /// with two configurations, each holding its own configurations, gives a clone with two
        /// configurations and nothing below them.
        /// </summary>
        public PreUploadItem ConfigurationClone(bool recursive = true)
        {
            PreUploadItem output = new PreUploadItem() {Configurations = new List<PreUploadItem>() };
            if (recursive)
            {
                foreach (PreUploadItem cfg in Configurations)
                {
                    output.Configurations.Add(cfg.ConfigurationClone(recursive: false));
                }
            }
            
            output.UniquenessValue = UniquenessValue;
            output.LocalPath = LocalPath;
            // The names array is assigned, not copied, so the clone and the original share the
            // same array.
            output.ConfigurationNames = ConfigurationNames;
            // Children are never copied, so every clone starts with an empty child list.
            output.Children = new List<AssemblyChild>();
            output.Version = Version;
            output.ItemType = ItemType;
            output.DocumentName = DocumentName;
            output.OnshapeFolder = OnshapeFolder;
            output.IsVirtual = IsVirtual;
            output.SwxMaterialDensity = SwxMaterialDensity;
            output.SwxMaterialId = SwxMaterialId;
            output.FieldMappings = new List<FieldMapping>();
            // The appearance is cloned only when present; a null appearance stays null.
            output.Appearance = Appearance?.Clone();
            output.IsToolbox = IsToolbox;
            // Each mapping is cloned, but the clone still shares that mapping's table with the
            // source.
            foreach (var item in FieldMappings)
            {
                output.FieldMappings.Add(item.Clone());
            }
            // Related files are cloned with recursive false, so their own configurations are not
            // carried over.
            foreach (PreUploadItem item in this.RelatedFiles)
            {
                output.RelatedFiles.Add(item.ConfigurationClone(recursive: false)); //doesn't have anymore nested
            }
            return output;
        }
    }
}
