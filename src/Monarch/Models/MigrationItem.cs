/*
 * Holds one row of the migration item list, with selection state, configuration, Onshape URL,
 * uniqueness key, validation status and item type. Two members are derived for display and
 * serialization. CellColour follows ValidationStatus, and ItemTypeString reads and writes the enum
 * through its name.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi;
using OnshapeApi.Enums;
using Serilog;
using System;
using System.ComponentModel;
using System.Linq;
using System.Timers;

namespace Monarch.Models
{
    public class MigrationItem
    {
        [JsonProperty("isSelected")]
        public bool IsSelected { get; set; }

        [JsonProperty("swConfiguration")]
        public string SwxConfigurationName { get; set; }

        [JsonProperty("onshapeURL")]
        public string OnshapeUrl { get; set; }

        [JsonProperty("uniquenessValue")]
        public string UniquenessValue { get; set; }

        [JsonProperty("validationStatus")]
        public string ValidationStatus { get; set; }

        [JsonProperty("cellColour")]
        public string CellColour 
        {
            get 
            {
                // The status is matched exactly and is case-sensitive. "MISSING" gives
                // PaleVioletRed and "OUTDATED" gives Orange. "EXISTS" gives an empty string. Any
                // other value, null included, falls to Transparent.
                switch (ValidationStatus)
                {
                    case "MISSING":
                        return "PaleVioletRed";
                    case "OUTDATED":
                        return "Orange";
                    case "EXISTS":
                        return "";
                    default:
                        return "Transparent";
                }
            }
        }

        /// <summary>
        /// Populate makes Json.NET fill in "V1" when the saved JSON has no version key.
        /// </summary>
        [JsonProperty("version", DefaultValueHandling = DefaultValueHandling.Populate), DefaultValue("V1")]
        public string Version { get; set; }

        [JsonProperty("itemType")]
        public ItemTypes_e itemType { get; set; }

        [JsonProperty("itemTypeString")]
        public string ItemTypeString 
        {
            get
            {
                return itemType.ToString();
            }
            set 
            {
                // A value containing "System" is parsed from its second space-separated word, so
                // "System X" parses "X". Such a value with no space throws on the index. Any other
                // value must be an exact member name, or Enum.Parse throws. The getter writes the
                // bare name, so a round trip drops the prefix.
                if (value.Contains("System"))
                {
                    itemType = Enum.Parse<ItemTypes_e>(value.Split(" ")[1]);
                    return;
                }
                itemType = Enum.Parse<ItemTypes_e>(value); 
            }
        }

        public MigrationItem()
        {
        }
    }
}
