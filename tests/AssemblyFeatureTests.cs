/*
 * Each test signs in, then uses the OnshapeApi wrapper to create documents or address sample ones,
 * changes them, and checks what later reads return. Assemblies get instances, transforms and
 * deletions; part studios and assemblies get features added, renamed and removed. Every test signs
 * in on its own, so none depends on another's state.
 */
using Newtonsoft.Json.Linq;
using OnshapeApi;
using Xunit;

namespace Monarch.Tests
{
    // The workspace of a version address, assemblies and features.
    public class AssemblyFeatureTests
    {
        /// <summary>
        /// A 4x4 row-major transform: the identity with x at index 3, the x translation. For
        /// example, Move(0.1) moves by 0.1 along x, and index 7 holds the y translation.
        /// </summary>
        private static double[] Move(double x) => [1, 0, 0, x, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1];

        [Fact]
        public async Task VersionAddressFindsItsWorkspace()
        {
            var api = StandIn.SignIn();
            // A v/ address carries a version id, not a workspace id, so the workspace must be
            // looked up from the document.
            var doc = new OnshapeDoc($"{StandIn.Url}/documents/{StandIn.SampleDocument}/v/5e1f0000000000000000aaaa/e/{StandIn.SamplePartStudio}");
            await doc.GetWorkspaceByMicroversionAsync(api);
            Assert.Equal(StandIn.SampleWorkspace, doc.WorkspaceId);

            // An unknown document leaves WorkspaceId null; the lookup does not throw.
            var unknown = new OnshapeDoc("nope", "v1", null, false);
            await unknown.GetWorkspaceByMicroversionAsync(api);
            Assert.Null(unknown.WorkspaceId);
        }

        [Fact]
        public async Task AssemblyInstancesTransformsAndNamedViews()
        {
            var api = StandIn.SignIn();
            OnshapeDoc doc = await StandIn.NewDocumentAsync(api, "Assembled");
            doc.ElementId = (await api.GetElementsAsync(doc)).Single(e => e.Name == "Assembly 1").Id;
            var bracket = new OnshapeNewInstance { DocumentId = StandIn.SampleDocument, ElementId = StandIn.SamplePartStudio, PartId = "JHD" };

            // The same bracket object names the instance that the transform group below moves.
            await api.AddInstanceToAssemblyAsync(doc, bracket);
            await api.TransformAssemblyInstanceAsync(doc, new OnshapeAssemblyInstanceTransform { TransformGroups = [new OnshapeAssemblyTransformGroup { Instances = [bracket], Transform = Move(0.1) }] });
            OnshapeAssembly assembly = await api.GetAssemblyAsync(doc);
            // Reading back shows two bracket instances, and the second occurrence's x translation
            // equals the 0.1 move.
            Assert.Equal(["Bracket <1>", "Bracket <2>"], assembly.RootAssembly.Instances.Select(i => i.Name));
            Assert.Equal(0.1, assembly.RootAssembly.Occurrences[1].Transform[3]);
            Assert.All(assembly.Parts, p => Assert.Equal("Bracket", p.Name));

            // Relative: a quarter turn about z applied after the move carries x over to y.
            string[] second = assembly.RootAssembly.Occurrences[1].Path;
            await api.TransformAssemblyOccurenceAsync(doc, new OnshapeAssemblyTransform { IsRelative = true, Occurrences = [new(second)], Transform = [0, -1, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1] });
            double[] turned = (await api.GetAssemblyAsync(doc)).RootAssembly.Occurrences[1].Transform;
            // The turned values come from floating-point products, so they are compared within
            // 1e-12, not exactly.
            Assert.Equal((0, 0.1), (turned[3], turned[7]), (a, b) => Math.Abs(a.Item1 - b.Item1) < 1e-12 && Math.Abs(a.Item2 - b.Item2) < 1e-12);
            // Without IsRelative the matrix replaces the occurrence's transform, so the earlier
            // move and turn are dropped.
            await api.TransformAssemblyOccurenceAsync(doc, new OnshapeAssemblyTransform { Occurrences = [new(second)], Transform = Move(0.5) });

            // Setting the microversion lets the next read use the m/ address of that state, not
            // the workspace.
            doc.MicroVersionId = (await api.GetAssemblyAsync(doc)).RootAssembly.DocumentMicroversion;
            // An exact Move(0.5) shows that the absolute transform replaced the turned one.
            Assert.Equal(Move(0.5), (await api.GetAssemblyByMAsync(doc)).RootAssembly.Occurrences[1].Transform);
            // The occurrence's path starts with its instance id, which both removal calls take;
            // after both, no occurrence remains.
            await api.DeleteAssemblyInstanceAsync(doc, second[0]);
            await api.RemoveAssemblyInstanceAsync(doc, assembly.RootAssembly.Instances[0].Id);
            Assert.Empty((await api.GetAssemblyAsync(doc)).RootAssembly.Occurrences);

            Assert.NotNull(((JObject)await api.GetNamedViewsAsync(StandIn.Sample(StandIn.SampleAssembly)))["namedViews"]["Front"]);
        }

        [Fact]
        public async Task FeaturesAreAddedUpdatedListedAndRemoved()
        {
            var api = StandIn.SignIn();
            OnshapeDoc studio = await StandIn.NewDocumentAsync(api, "Features");
            OnshapeDoc assembly = new(studio.DocumentId, studio.WorkspaceId, (await api.GetElementsAsync(studio)).Single(e => e.Name == "Assembly 1").Id, true);

            // The variable's expression stays text here; its value is not evaluated by this test.
            OnshapeNewFeature added = await api.AddNewPartStudioFeatureAsync(studio, new OnshapeNewFeature { Feature = new OnshapeVariable("width", "2 * 3", "ANY") });
            string variableId = added.Feature.Message.FeatureId;
            OnshapeFeatureList list = await api.GetPartStudioFeatureListAsync(studio, variableId);
            Assert.Equal("assignVariable", list.Features.Single().Message.FeatureType);
            Assert.Equal("width", list.Features[0].Message.Parameters.Single(p => p.Message.ParameterId == "name").Message.Value);
            // The call returns the rollback bar it set, so index 0 comes back.
            Assert.Equal(0, (await api.SetRollbackBarAsync(studio, new OnshapePartStudioRollbackBar { rollbackIndex = 0 })).rollbackIndex);

            // The assembly routes refuse a part studio, so these fall back to the part studio's.
            studio.MicroVersionId = list.SourceMicroversion;
            Assert.Equal(variableId, (await api.GetFeatureListByMAsync(studio)).Features.Single().Message.FeatureId);
            Assert.Contains((await api.GetFeatureSpecAsync(studio)).featureSpecs, s => s.ToString().Contains("assignVariable"));
            Assert.NotEmpty((await api.GetPartStudioFeatureSpecAsync(studio)).featureSpecs);
            // This sample feature studio is expected to define a bracketHoles feature.
            Assert.Contains("bracketHoles", (await api.GetFeatureStudioFeatureSpecAsync(StandIn.Sample("5e1f0000000000000000e004"))).featureSpecs[0].ToString());
            Assert.Contains("JHD", (await api.GetBodyDetailsAsync(StandIn.Sample())).ToString());
            // Removing the only feature leaves an empty list, which shows the add and the removal
            // hit the same feature.
            await api.RemoveFeaturePartStudioAsync(studio, variableId);
            Assert.Empty((await api.GetPartStudioFeatureListAsync(studio)).Features);

            var mate = new OnshapeFeature { Type = 64, TypeName = "BTMMate", Message = new OnshapeFeatureMessage { FeatureType = "mate", Name = "Fastened 1" } };
            string mateId = (await api.AddNewAssemblyFeatureAsync(assembly, new OnshapeNewFeature { Feature = mate })).Feature.Message.FeatureId;
            // The same mate object is renamed and sent as an update under its id, so the list must
            // still hold one feature, now "Fastened 2".
            mate.Message.Name = "Fastened 2";
            await api.UpdateFeatureAsync(assembly, new OnshapeNewFeature { Feature = mate }, mateId);
            Assert.Equal(("Fastened 2", mateId), ((await api.GetFeatureListAsync(assembly)).Features.Single().Message.Name, (await api.GetFeatureListAsync(assembly)).Features[0].Message.FeatureId));
            await api.RemoveFeatureAsync(assembly, mateId);
            // After removal, the assembly's feature list is empty.
            Assert.Empty((await api.GetFeatureListAsync(assembly)).Features);
        }
    }
}
