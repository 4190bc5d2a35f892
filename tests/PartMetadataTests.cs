/*
 * Reads and writes part and metadata information on the sample document and on a new one. The
 * metadata test chains its steps. It looks up the Part number property id in the company's
 * property list and writes it at the default and at one configuration. It then records the
 * element's microversion on the doc before reading both values back. The other tests cover part
 * lists, mass, bend tables, material libraries and configuration encoding, and most also assert
 * the error raised for an unknown part or parameter.
 */
using Newtonsoft.Json.Linq;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // Parts, metadata, materials and configurations.
    public class PartMetadataTests
    {
        /// <summary>
        /// Company id passed to the category and property queries.
        /// </summary>
        private const string Company = "5e1f0000000000000000c001";

        [Fact]
        public async Task PartsFlatPartsMassAndBendTable()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = StandIn.Sample();

            Assert.Equal(["Bracket", "Cover"], (await api.GetPartsAsync(doc)).Select(p => p.Name));
            // includeFlatParts adds a third entry, JKD, to the two ordinary parts.
            Assert.Equal(["JHD", "JID", "JKD"], (await api.GetPartStudioPartsAsync(doc, includeFlatParts: true)).Select(p => p.PartId));
            Assert.Equal(2, (await api.GetPartStudioPartsAsync(doc)).Length);
            OnshapeMassProperties mass = await api.GetMassPropertiesAsync(doc, "JHD");
            // Mass is an array, and only its first entry is checked.
            Assert.Equal((true, 0.785), (mass.bodies["JHD"].hasMass, mass.bodies["JHD"].mass[0]));
            Assert.Contains("Bend 1", (await api.GetBendTableAsync(doc, "JID")).ToString());
            // Asking for a bend table on JHD fails with HttpRequestException.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.GetBendTableAsync(doc, "JHD"));
        }

        [Fact]
        public async Task MetadataCategoriesPropertiesAndValues()
        {
            var api = StandIn.SignIn();

            Assert.Equal(["Fasteners", "Sheet metal", "Purchased", "Standard content"], (await api.GetMetadataCategoriesAsync(Company)).Select(c => c.name));
            OnshapeCustomProperty[] properties = await api.GetPropertiesAsync(Company);
            Assert.Equal(8, properties.Length);
            Assert.Equal(OnshapeApi.Enums.OnshapeCustomPropertyValueTypes_e.DOUBLE, properties.Single(p => p.Name == "Mass").ValueType);
            // A blank company id returns an empty array rather than throwing.
            Assert.Empty(await api.GetPropertiesAsync(" "));
            // The raw properties listing carries a next field for further pages.
            Assert.NotNull(((JObject)await api.GetMetadataPropertiesAsync())["next"]);

            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Metadata");
            string partNumber = properties.Single(p => p.Name == "Part number").Id;
            OnshapeMetadata Values(string value) => new() { Properties = [new OnshapeMetadataProperty { PropertyId = partNumber, Value = value }] };
            Assert.Equal("PS-1", (await api.UpdateMetadataAsync(doc, Values("PS-1"))).Properties.Single().Value);
            await api.UpdateMetadataAsync(doc, Values("PS-1-L"), "List_1=Large");
            // Copying the element's microversion makes the read below address the state after both
            // updates.
            doc.MicroVersionId = (await api.GetElementAsync(doc)).MicroversionId;
            var read = (JObject)await api.GetMetadataAsync(doc);
            Assert.Equal("PS-1", (string)read["properties"][0]["value"]);
            // Configured values sit under configurations, keyed by the unencoded configuration
            // string.
            Assert.Equal("PS-1-L", (string)read["configurations"]["List_1=Large"][0]["value"]);

            // A property id the server does not know is rejected.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.UpdateMetadataAsync(doc, new OnshapeMetadata { Properties = [new OnshapeMetadataProperty { PropertyId = "unknown", Value = 1 }] }));
            await Assert.ThrowsAsync<HttpRequestException>(() => api.UpdatePartMetadataAsync(doc, Values("X"), "NOPART"));
            OnshapeDoc sample = StandIn.Sample();
            Assert.Equal("BR-100-A", (await api.UpdatePartMetadataAsync(sample, Values("BR-100-A"), "JHD")).Properties.Single().Value);
        }

        [Fact]
        public async Task MaterialLibrariesAndPartMaterial()
        {
            var api = StandIn.SignIn();
            OnshapeMaterialLibraries libraries = await api.GetMaterialLibrariesAsync();
            Assert.Equal(2, libraries.Libraries.Length);
            OnshapeMaterialLibraryResponse company = libraries.Libraries[1];
            // The false flag makes the second id a version, so the library is read at that
            // version.
            Assert.Equal("Company materials", (await api.GetMaterialLibraryAsync(new OnshapeDoc(company.DocumentId, company.VersionId, company.ElementId, false))).LibraryName);

            OnshapeDoc doc = StandIn.Sample();
            var aluminium = new OnshapeMaterialInformation { Id = "Aluminum - 6061", DisplayName = "Aluminum - 6061", LibraryReference = libraries.Libraries[0] };
            await api.SetMaterialAsync(doc, new SetMaterial { material = aluminium }, "JID");
            OnshapePartMetadata metadata = await api.GetPartMetadataAsync(doc, "JID");
            // The material set on JID reads back with the same display name and library element.
            Assert.Equal(("Aluminum - 6061", libraries.Libraries[0].ElementId), (metadata.Material.DisplayName, metadata.Material.LibraryReference.ElementId));
        }

        [Fact]
        public async Task ConfigurationIsReadAndEncoded()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = StandIn.Sample();

            OnshapeConfiguration configuration = await api.GetConfigurationAsync(doc);
            Assert.Equal(["List_1", "Length"], configuration.configurationParameters.Select(p => p.message.parameterId));
            // Expressions come back as text that includes units.
            Assert.Equal("25 mm", configuration.currentConfiguration[1].message.expression);

            var encoded = await api.EncodeConfigurationAsync(doc, new OnshapeConfiguration { parameters = [new("List_1", "Large"), new("Length", "50 mm")] });
            // Each name=value pair is joined with semicolons and then percent-encoded: = becomes
            // %3D, ; becomes %3B and the space becomes %20.
            Assert.Equal("configuration=List_1%3DLarge%3BLength%3D50%20mm", encoded.queryParam);
            // Width is not a parameter of this studio, so encoding fails.
            await Assert.ThrowsAsync<HttpRequestException>(() => api.EncodeConfigurationAsync(doc, new OnshapeConfiguration { parameters = [new("Width", "1 mm")] }));
        }
    }
}
