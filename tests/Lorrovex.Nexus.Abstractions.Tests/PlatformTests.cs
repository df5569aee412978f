/*
 * Tests four separate pieces. The first is EngineDataPathPreflight's checks of a data directory
 * and of an existing primary file. The others are the runtime version taken from the assembly,
 * JSON round-tripping of the vector payload filter tree, and the null persistence-problem
 * registry. The preflight test works in its own temp directory and deletes it in finally, even
 * when an assertion fails.
 */
using System.Reflection;
using System.Text.Json;

namespace Lorrovex.Nexus.Abstractions.Tests;

public class PlatformTests
{
    [Fact]
    public void Data_path_preflight_passes_a_writable_folder_and_fails_broken_paths()
    {
        var root = Directory.CreateTempSubdirectory("nexus-preflight-").FullName;
        try
        {
            var data = Path.Combine(root, "data");
            // The data directory doesn't exist beforehand. After validation succeeds it exists and
            // is empty, so the check leaves no files behind in it.
            Assert.True(EngineDataPathPreflight.ValidateWritableDirectory(data).IsSuccess());
            Assert.Empty(Directory.EnumerateFileSystemEntries(data));

            var file = Path.Combine(root, "file");
            File.WriteAllText(file, "x");
            // A path below a regular file can't be a directory, so validation fails with NXS_FSCK.
            ResultAssert.Failed(EngineDataPathPreflight.ValidateWritableDirectory(Path.Combine(file, "data")), "NXS_FSCK");
            // A non-empty file passes the primary check, and so does an absent path. Of the three
            // paths checked, only the zero-byte file fails.
            Assert.True(EngineDataPathPreflight.ValidateExistingPrimaryReadable(file).IsSuccess());
            Assert.True(EngineDataPathPreflight.ValidateExistingPrimaryReadable(Path.Combine(root, "absent")).IsSuccess());

            var empty = Path.Combine(root, "empty");
            File.WriteAllBytes(empty, []);
            ResultAssert.Failed(EngineDataPathPreflight.ValidateExistingPrimaryReadable(empty), "NXS_FSCK");
        }
        finally
        {
            Directory.Delete(root, recursive: true);
        }
    }

    [Fact]
    public void Runtime_version_drops_build_metadata()
    {
        // Current must equal everything before the first '+' of the informational version. The
        // test also requires that a '+' is present.
        var informational = typeof(NexusRuntimeVersion).Assembly
            .GetCustomAttribute<AssemblyInformationalVersionAttribute>()!.InformationalVersion;

        Assert.Contains('+', informational);
        Assert.Equal(informational[..informational.IndexOf('+')], NexusRuntimeVersion.Current);
    }

    [Fact]
    public void Payload_filter_tree_round_trips_with_kind_discriminators()
    {
        // Nests and, or, in and not nodes so that every filter kind appears. Each
        // VectorPayloadValue names its type and fills the matching slot: "en" as text, 2024 as
        // I64, true as Boolean.
        VectorPayloadFilter filter = new VectorPayloadAndFilter(
        [
            new VectorPayloadEqFilter("lang", new VectorPayloadValue("Utf8String", "en", 0, 0, false)),
            new VectorPayloadOrFilter(
            [
                new VectorPayloadInFilter("year", [new VectorPayloadValue("I64", null, 2024, 0, false)]),
                new VectorPayloadNotFilter(new VectorPayloadEqFilter("draft", new VectorPayloadValue("Boolean", null, 0, 0, true))),
            ]),
        ]);

        var json = JsonSerializer.Serialize(filter);
        var back = JsonSerializer.Deserialize<VectorPayloadFilter>(json);

        // Each node serializes with its "kind" discriminator written first, which lets
        // deserialization through the base type rebuild the right subtype.
        Assert.StartsWith("""{"kind":"and","Children":[{"kind":"eq","Field":"lang",""", json);
        Assert.Contains("""{"kind":"or","Children":[{"kind":"in","Field":"year",""", json);
        Assert.Contains("""{"kind":"not","Child":{"kind":"eq","Field":"draft",""", json);
        var and = Assert.IsType<VectorPayloadAndFilter>(back);
        Assert.Equal("en", Assert.IsType<VectorPayloadEqFilter>(and.Children[0]).Value.Utf8String);
        var or = Assert.IsType<VectorPayloadOrFilter>(and.Children[1]);
        Assert.Equal(2024, Assert.Single(Assert.IsType<VectorPayloadInFilter>(or.Children[0]).Values).I64);
        Assert.True(Assert.IsType<VectorPayloadEqFilter>(Assert.IsType<VectorPayloadNotFilter>(or.Children[1]).Child).Value.Boolean);
        // Re-serializing the deserialized tree gives identical JSON.
        Assert.Equal(json, JsonSerializer.Serialize(back));
    }

    [Fact]
    public void Null_persistence_registry_lists_nothing_and_refuses_null()
    {
        // Report accepts a critical problem without throwing, yet List stays empty and
        // HasCriticalProblems stays false. A null problem is rejected with ArgumentNullException.
        var registry = NullNexusPersistenceProblemRegistry.Instance;
        registry.Report(new NexusPersistenceProblem(
            "graph", "/data/graph.db", "/data/quarantine", "NXS_FSCK", "corrupt page", DateTimeOffset.UtcNow, "restore", NexusPersistenceProblemSeverity.Critical));

        Assert.Empty(registry.List());
        Assert.False(registry.HasCriticalProblems);
        Assert.Throws<ArgumentNullException>(() => registry.Report(null!));
    }
}
