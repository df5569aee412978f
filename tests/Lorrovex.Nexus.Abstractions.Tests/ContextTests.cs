/*
 * Covers the static helpers that name and pick per-client databases and identities. These include
 * database-name rules, per-plane storage-key aliases, lab identity modes and read-replica
 * resolution. They also include the five-plane active database set from one wire database, and
 * cutting a machine principal out of a SPIFFE URI. NexusReadReplicaContext and NexusActiveDatabase
 * hold state that these tests set and then read back.
 */
namespace Lorrovex.Nexus.Abstractions.Tests;

public class ContextTests
{
    [Theory]
    [InlineData("ledger", true)]
    [InlineData("a1-b_c", true)]
    [InlineData("1ledger", false)]
    [InlineData("Ledger", false)]
    [InlineData("led ger", false)]
    [InlineData("", false)]
    public void Database_names_follow_the_naming_rules(string name, bool valid)
    {
        // A valid name starts with a lowercase letter, followed by lowercase letters, digits, '-'
        // or '_'. A leading digit, capitals, a space, empty text and any name longer than
        // MaxLength are all refused.
        Assert.Equal(valid, ClientDatabaseNaming.IsValidName(name));
        Assert.False(ClientDatabaseNaming.IsValidName(new string('a', ClientDatabaseNaming.MaxLength + 1)));
    }

    [Theory]
    [InlineData("document", ClientDatabaseNaming.CanonicalDocument)]
    [InlineData("relational", ClientDatabaseNaming.CanonicalRelational)]
    [InlineData("graph", ClientDatabaseNaming.CanonicalGraph)]
    [InlineData("time", ClientDatabaseNaming.CanonicalTime)]
    [InlineData("vector", ClientDatabaseNaming.CanonicalVector)]
    public void Plane_aliases_give_the_primary_storage_key(string plane, string canonical)
    {
        // Picks the storage-key function for the plane under test.
        Func<string, string> storageKey = plane switch
        {
            "document" => ClientDatabaseNaming.DocumentStorageKey,
            "relational" => ClientDatabaseNaming.RelationalStorageKey,
            "graph" => ClientDatabaseNaming.GraphStorageKey,
            "time" => ClientDatabaseNaming.TimeStorageKey,
            _ => ClientDatabaseNaming.VectorStorageKey,
        };

        // The plane's canonical name, its upper-cased plane name, "default" and "Primary" all map
        // to "primary". Any other name is trimmed and lower-cased, so " Sales " gives "sales".
        Assert.All([canonical, plane.ToUpperInvariant(), "default", "Primary"], alias => Assert.Equal("primary", storageKey(alias)));
        Assert.Equal("sales", storageKey(" Sales "));
        // Another plane's name is not an alias: it passes through unchanged. The time plane is
        // probed with "graph", and every other plane with "time".
        Assert.Equal(plane == "time" ? "graph" : "time", storageKey(plane == "time" ? "graph" : "time"));
    }

    [Theory]
    [InlineData("lab-bootstrap", true, true)]
    [InlineData("BOOTSTRAP", true, true)]
    [InlineData(" ", false, true)]
    [InlineData("oidc", false, false)]
    public void Lab_identity_modes_are_recognised(string mode, bool bootstrap, bool bootstrapOrUnset)
    {
        // "lab-bootstrap" and "BOOTSTRAP" both count as bootstrap mode. Blank text counts only as
        // unset, and "oidc" counts as neither.
        Assert.Equal(bootstrap, NexusLabIdentityModes.IsLabBootstrap(mode));
        Assert.Equal(bootstrapOrUnset, NexusLabIdentityModes.IsLabBootstrapOrUnset(mode));
    }

    [Fact]
    public void Read_replica_is_none_trimmed_or_refused()
    {
        // Blank input means no replica (null), and a value is trimmed. The limit is 128
        // characters, so 129 fails with NXS_CLUSTER.
        Assert.Null(ResultAssert.Ok(NexusReadReplicaResolver.Resolve("  ")));
        Assert.Equal("r1", ResultAssert.Ok(NexusReadReplicaResolver.Resolve(" r1 ")));
        Assert.Equal(128, ResultAssert.Ok(NexusReadReplicaResolver.Resolve(new string('r', 128)))!.Length);
        ResultAssert.Failed(NexusReadReplicaResolver.Resolve(new string('r', 129)), "NXS_CLUSTER");

        // The context setter trims too, and a blank value reads back as null.
        NexusReadReplicaContext.CurrentReplicaId = " r2 ";
        Assert.Equal("r2", NexusReadReplicaContext.CurrentReplicaId);
        NexusReadReplicaContext.CurrentReplicaId = " ";
        Assert.Null(NexusReadReplicaContext.CurrentReplicaId);
    }

    [Fact]
    public void One_wire_database_sets_all_five_planes_and_blank_clears_them()
    {
        // Planes is a local function, so each call reads the current values after the latest set.
        string?[] Planes() =>
        [
            NexusActiveDatabase.CurrentDocument,
            NexusActiveDatabase.CurrentRelational,
            NexusActiveDatabase.CurrentGraph,
            NexusActiveDatabase.CurrentTime,
            NexusActiveDatabase.CurrentVector,
        ];

        // One trimmed name fills all five plane slots, and a blank name clears all of them to
        // null.
        NexusActiveDatabase.SetFromWireDatabase(" sales ");
        Assert.All(Planes(), name => Assert.Equal("sales", name));

        NexusActiveDatabase.SetFromWireDatabase(" ");
        Assert.All(Planes(), Assert.Null);
    }

    /// <summary>
    /// The scheme, the trust domain "nexus" and the "machine" segment match in any case, after the
    /// input is trimmed. Only the next segment is kept, lower-cased, so "Build-Agent/extra" gives
    /// "build-agent". Another trust domain, a segment starting with a digit, or null each give
    /// null.
    /// </summary>
    [Theory]
    [InlineData("spiffe://nexus/machine/Build-Agent/extra", "build-agent")]
    [InlineData(" SPIFFE://NEXUS/MACHINE/ci ", "ci")]
    [InlineData("spiffe://other/machine/ci", null)]
    [InlineData("spiffe://nexus/machine/9agent", null)]
    [InlineData(null, null)]
    public void Spiffe_principal_is_cut_and_lowercased(string? uri, string? principal)
    {
        Assert.Equal(principal, MachineSpiffePrincipal.TryGetPrincipalId(uri));
    }

    [Fact]
    public void Spiffe_list_gives_the_first_valid_principal()
    {
        // The list overload skips non-SPIFFE entries and invalid segments such as "_bad", then
        // returns the first valid principal: "ci", ahead of "cd".
        Assert.Equal("ci", MachineSpiffePrincipal.TryGetPrincipalId(["dns:host", "spiffe://nexus/machine/_bad", "spiffe://nexus/machine/ci", "spiffe://nexus/machine/cd"]));
        Assert.Null(MachineSpiffePrincipal.TryGetPrincipalId(["dns:host"]));
    }
}
