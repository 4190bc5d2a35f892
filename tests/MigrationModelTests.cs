/*
 * Checks the migration models without a server, covering a Newtonsoft.Json round trip and the
 * rules their computed properties follow. FieldMapping is the common piece: it appears in
 * MigrationOptions, in the standalone clone checks and inside PreUploadItem. Its derived flags
 * IsComplex, IsTableMapping and IncludeInOnshape change as its other properties are set.
 * MigrationItem derives its item type and cell colour from strings, and
 * PreUploadItem.ConfigurationClone copies only a chosen part of the item's object graph.
 */
using Monarch.Enums;
using Monarch.Models;
using Newtonsoft.Json;
using OnshapeApi.Enums;
using Xunit;

namespace Monarch.Tests
{
    // Migration settings, migration items and pre-upload items.
    public class MigrationModelTests
    {
        [Fact]
        public void MigrationOptionsRoundTripThroughJsonWithEveryMappingList()
        {
            var options = new MigrationOptions { CompanyID = "c1", RevisionPropertyCategory = SolidworksPropertyCategories_e.ConfigurationSpecific };
            options.FieldMappings.PartMappings.Add(new FieldMapping("p1", "Part number", "PartNo", SolidworksPropertyCategories_e.Custom, true, "", "0"));
            // The mapping table and the value-type string 5 come back as ENUM after the round
            // trip, as asserted below.
            options.FieldMappings.AssemblyMappings.Add(new FieldMapping("p2", "Category", "Type", SolidworksPropertyCategories_e.Custom, false, new Dictionary<string, string> { ["Bolt"] = "cat1" }, "5"));
            // A SolidWorks name built from braced tokens, as here, is reported as complex, while a
            // plain name such as PartNo is not.
            options.FieldMappings.DrawingMappings.Add(new FieldMapping("p3", "Title", "{Name} {Rev}", SolidworksPropertyCategories_e.ConfigurationSpecific, true));
            options.IgnoreProperties.Add(new MigrationOptionsIgnoreProperty { SWIgnoreFilePropertyName = "Status", Mode = "Exclude" });

            // Everything must survive one serialise-then-deserialise pass, including all three
            // mapping lists and the ignore list.
            var back = JsonConvert.DeserializeObject<MigrationOptions>(JsonConvert.SerializeObject(options));

            Assert.Equal("c1", back.CompanyID);
            Assert.Equal(SolidworksPropertyCategories_e.ConfigurationSpecific, back.RevisionPropertyCategory);
            Assert.Equal("PartNo", back.FieldMappings.PartMappings.Single().SolidworksPropertyName);
            Assert.Equal("cat1", back.FieldMappings.AssemblyMappings.Single().MappingTable["Bolt"]);
            Assert.Equal(OnshapeCustomPropertyValueTypes_e.ENUM, back.FieldMappings.AssemblyMappings.Single().ValueType);
            Assert.True(back.FieldMappings.DrawingMappings.Single().IsComplex);
            Assert.Equal("Exclude", back.IgnoreProperties.Single().Mode);
        }

        [Fact]
        public void FieldMappingRules()
        {
            var mapping = new FieldMapping("p1", "Part number", "PartNo", SolidworksPropertyCategories_e.Custom, true);
            Assert.False(mapping.IsComplex);
            Assert.False(mapping.IsTableMapping);
            Assert.True(mapping.IncludeInOnshape);

            // Setting ValueType updates ValueTypeString, so DOUBLE reads back as 3.
            mapping.ValueType = OnshapeCustomPropertyValueTypes_e.DOUBLE;
            Assert.Equal("3", mapping.ValueTypeString);
            // Marking the mapping as the uniqueness field turns IncludeInOnshape off even though
            // the constructor's flag was true.
            mapping.IsUniqueness = true;
            Assert.False(mapping.IncludeInOnshape);

            // A single table entry is enough to make it a table mapping.
            mapping.MappingTable["A"] = "1";
            Assert.True(mapping.IsTableMapping);

            // CloneMappings returns new objects with the same id, value type, uniqueness and table
            // state, and a null list gives an empty one.
            var clones = FieldMappings.CloneMappings(new List<FieldMapping> { mapping });
            Assert.NotSame(mapping, clones[0]);
            Assert.Equal((mapping.OnshapePropertyId, mapping.ValueTypeString, true, true), (clones[0].OnshapePropertyId, clones[0].ValueTypeString, clones[0].IsUniqueness, clones[0].IsTableMapping));
            Assert.Empty(FieldMappings.CloneMappings(null));
        }

        [Fact]
        public void SavedMigrationItemsRoundTripWithTypeColourAndDefaultVersion()
        {
            var saved = new SavedMigrationItems();
            // The type string may carry a combo-box item prefix; only the part after the colon
            // decides itemType, here Drawing.
            saved.MigrationItems.Add(new MigrationItem { ItemTypeString = "System.Windows.Controls.ComboBoxItem: Drawing", ValidationStatus = "MISSING", Version = "V3" });
            saved.MigrationItems.Add(new MigrationItem { ItemTypeString = "Assembly", ValidationStatus = "OUTDATED" });

            var back = JsonConvert.DeserializeObject<SavedMigrationItems>(JsonConvert.SerializeObject(saved));

            Assert.Equal(ItemTypes_e.Drawing, back.MigrationItems[0].itemType);
            // The status sets the colour: MISSING gives PaleVioletRed, OUTDATED gives Orange,
            // EXISTS gives an empty string and no status gives Transparent.
            Assert.Equal(("PaleVioletRed", "V3"), (back.MigrationItems[0].CellColour, back.MigrationItems[0].Version));
            // ItemTypeString keeps the exact text it was given.
            Assert.Equal(("Assembly", "Orange"), (back.MigrationItems[1].ItemTypeString, back.MigrationItems[1].CellColour));
            Assert.Equal("", new MigrationItem { ValidationStatus = "EXISTS" }.CellColour);
            Assert.Equal("Transparent", new MigrationItem().CellColour);
            // JSON with no version reads back as V1.
            Assert.Equal("V1", JsonConvert.DeserializeObject<MigrationItem>("{\"itemTypeString\":\"Part\"}").Version);
        }

        [Fact]
        public void ConfigurationCloneCopiesOneLevelOfConfigurationsAndRelatedFiles()
        {
            // Each item gets its own appearance with colour 1, 2, 3 and opacity 255, so the
            // clone's copy can be told apart by reference.
            PreUploadItem Item(string name) => new() { DocumentName = name, ItemType = ItemTypes_e.Part, Appearance = new OnshapeAppearance { Color = new OnshapeColor(1, 2, 3), Opacity = 255 } };
            var nested = Item("nested");
            var config = Item("Default");
            config.Configurations.Add(nested);
            var item = Item("bracket");
            item.ConfigurationNames = ["Default"];
            item.Configurations.Add(config);
            item.RelatedFiles.Add(Item("bracket.slddrw"));
            item.FieldMappings.Add(new FieldMapping("p1", "Part number", "PartNo", SolidworksPropertyCategories_e.Custom, true));
            item.Children.Add(new AssemblyChild("c:\\a.sldprt", [1, 0, 0], "Default", false));

            // The clone keeps configurations and related files one level deep and drops Children.
            // It copies field mappings and the appearance colour as new objects.
            var clone = item.ConfigurationClone();

            Assert.Equal("Default", clone.Configurations.Single().DocumentName);
            // The configuration's own nested configuration is not carried over.
            Assert.Empty(clone.Configurations.Single().Configurations);
            Assert.Equal("bracket.slddrw", clone.RelatedFiles.Single().DocumentName);
            Assert.Empty(clone.Children);
            Assert.NotSame(item.FieldMappings[0], clone.FieldMappings.Single());
            Assert.NotSame(item.Appearance.Color, clone.Appearance.Color);
            Assert.Equal((1, 2, 3, 255), (clone.Appearance.Color.Red, clone.Appearance.Color.Green, clone.Appearance.Color.Blue, clone.Appearance.Opacity));
            // An item loaded from JSON with no appearance still clones, leaving Appearance null.
            Assert.Null(JsonConvert.DeserializeObject<PreUploadItem>("{\"documentName\":\"saved\"}").ConfigurationClone().Appearance);
        }

        [Fact]
        public void ErrorLogRoundTripsWithItsDateString()
        {
            var log = new ErrorLog();
            log.ErrorLogEntries.Add(new ErrorLogEntry { ErrorMessage = "boom", Date = new DateTime(2026, 1, 2, 3, 4, 5) });
            var back = JsonConvert.DeserializeObject<ErrorLog>(JsonConvert.SerializeObject(log));
            // DateString renders Date as year-month-day plus 24-hour time with seconds, every part
            // zero-padded.
            Assert.Equal(("boom", "2026-01-02 03:04:05"), (back.ErrorLogEntries.Single().ErrorMessage, back.ErrorLogEntries.Single().DateString));
        }
    }
}
