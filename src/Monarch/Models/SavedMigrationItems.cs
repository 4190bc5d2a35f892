/*
 * Wraps the list of migration items in a JSON object under the "migrationItems" key. The
 * constructor starts the list empty.
 */
using Monarch.Enums;
using Newtonsoft.Json;
using OnshapeApi;
using System.Collections.Generic;

namespace Monarch.Models
{
    public class SavedMigrationItems
    {
        [JsonProperty("migrationItems")]
        public List<MigrationItem> MigrationItems { get; set; }

        public SavedMigrationItems()
        {
            this.MigrationItems = new List<MigrationItem>();
        }
    }
}
