/*
 * Checks that NexusConnectionUri.TryParse splits a nexus+ URI into its scheme, host, port,
 * optional database and optional read replica. Bad input is refused with NXS_URI and a message
 * giving the reason.
 */
namespace Lorrovex.Nexus.Abstractions.Tests;

public class ConnectionUriTests
{
    [Fact]
    public void Parses_a_full_uri()
    {
        var parsed = ResultAssert.Ok(NexusConnectionUri.TryParse("nexus+relational://db.example:5432/ledger?mode=x&replica=r%201"));

        Assert.Equal(new NexusConnectionUri.Parsed("nexus+relational", "db.example", 5432, "ledger", "r 1"), parsed);
    }

    /// <summary>
    /// The query is split on '&amp;' and '=' before each value is percent-decoded, and decoding
    /// happens once. So %26 and %3D become literal '&amp;' and '=', and "%2541" ends as "%41" with
    /// no second decoding.
    /// </summary>
    [Fact]
    public void Replica_value_is_decoded_once_after_the_query_is_split()
    {
        var parsed = ResultAssert.Ok(NexusConnectionUri.TryParse("nexus+relational://db.example:5432/ledger?replica=a%26b%3Dc%2541"));

        Assert.Equal("a&b=c%41", parsed.ReadReplica);
    }

    [Fact]
    public void Database_and_replica_are_optional()
    {
        var parsed = ResultAssert.Ok(NexusConnectionUri.TryParse("nexus+vector://host:6334/"));

        Assert.Null(parsed.Database);
        Assert.Null(parsed.ReadReplica);
    }

    /// <summary>
    /// A missing port and port 0 both count as lacking an explicit port, and https is refused as an
    /// unsupported scheme.
    /// </summary>
    [Theory]
    [InlineData(null, "is required")]
    [InlineData("  ", "is required")]
    [InlineData("not a uri", "malformed")]
    [InlineData("https://host:443/db", "unsupported scheme")]
    [InlineData("nexus+graph://host/db", "explicit port")]
    [InlineData("nexus+graph://host:0/db", "explicit port")]
    public void Refuses_with_NXS_URI(string? uri, string reason)
    {
        var error = ResultAssert.Failed(NexusConnectionUri.TryParse(uri), "NXS_URI");

        Assert.Contains(reason, error.Message);
    }
}
