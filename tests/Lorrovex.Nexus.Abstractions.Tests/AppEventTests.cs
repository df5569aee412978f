/*
 * Checks the app-event path from raw input to stored cells. NexusAppEventPropertyMapper turns a
 * level, a message and a loose property bag into a NexusAppEventDraft, and NexusAppEventDimensions
 * normalizes levels, slugs and messages. NexusAppEventWriter registers the catalog schema on an
 * ITimeEngineWirePort and appends the draft as one wide event. Writer tests run against
 * InMemoryTimeWire and read the event back through its QueryEvents, or inspect its Calls log, so
 * each assertion sees what reached the wire. Refusals are checked by error code through
 * ResultAssert.
 */
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions.Tests;

public class AppEventTests
{
    /// <summary>
    /// Its level "WARN", code "E 1" and category " ops " all need normalizing, which the writer
    /// tests check. Its nonzero timestamp 42 is kept as given.
    /// </summary>
    private static readonly NexusAppEventDraft Draft = new(
        Level: "WARN",
        Client: "acme",
        Product: "billing",
        Module: "invoices",
        Class: "InvoiceService",
        Message: "paid",
        Code: "E 1",
        Category: " ops ",
        TimestampUnixNanos: 42);

    [Fact]
    public void Mapper_reads_keys_case_insensitively_and_normalizes_them()
    {
        // Keys come in mixed case ("client", "PRODUCT", "CLASS"), and values carry spaces or '#'.
        // This shows that lookup ignores key case and that values become slugs.
        var properties = new Dictionary<string, object?>
        {
            ["client"] = " Acme Corp ",
            ["PRODUCT"] = "billing",
            ["module"] = "invoices",
            ["CLASS"] = "Svc",
            ["code"] = "E#1",
            ["category"] = " ops ",
            ["host"] = "web 1",
        };

        // Traced: level " Fatal " maps to "critical". " Acme Corp " becomes "Acme_Corp": it is
        // trimmed, the inner space becomes an underscore, and case is kept. "E#1" becomes "E_1",
        // and "host" fills the host slot. The 3000-character message is clipped to 2048, and the
        // last argument 7 becomes the timestamp.
        var draft = ResultAssert.Ok(NexusAppEventPropertyMapper.TryMap(" Fatal ", new string('m', 3000), properties, 7));

        Assert.Equal(
            new NexusAppEventDraft("critical", "Acme_Corp", "billing", "invoices", "Svc", new string('m', 2048), "E_1", "ops", "web_1", 7),
            draft);
    }

    /// <summary>
    /// A null module, or the literal "unknown", counts as missing, and the mapper refuses the whole
    /// event with NXS_APP_EVENT_FILTERED.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("unknown")]
    public void Mapper_drops_an_event_with_a_missing_dimension(string? module)
    {
        var properties = new Dictionary<string, object?>
        {
            ["Client"] = "acme",
            ["Product"] = "billing",
            ["Module"] = module,
            ["Class"] = "Svc",
        };

        ResultAssert.Failed(NexusAppEventPropertyMapper.TryMap("info", "hello", properties), "NXS_APP_EVENT_FILTERED");
    }

    /// <summary>
    /// Levels are lower-cased onto a fixed set, and "info" widens to "information". An unlisted
    /// level such as "verbose" falls back to "information", and so does null.
    /// </summary>
    [Theory]
    [InlineData("trace", "trace")]
    [InlineData("info", "information")]
    [InlineData("Warning", "warning")]
    [InlineData("error", "error")]
    [InlineData("verbose", "information")]
    [InlineData(null, "information")]
    public void Levels_are_normalized(string? level, string expected)
    {
        Assert.Equal(expected, NexusAppEventDimensions.NormalizeLevel(level));
    }

    [Fact]
    public void Slugs_are_clipped_and_messages_keep_a_floor_of_64()
    {
        // Slugs are capped at 128 characters, so 200 'a's come back as 128.
        Assert.Equal(new string('a', 128), NexusAppEventDimensions.SanitizeSlug(new string('a', 200)));
        // A blank value takes the fallback, and the fallback itself is trimmed.
        Assert.Equal("fallback", NexusAppEventDimensions.SanitizeSlug("  ", " fallback "));
        // A requested clip of 10 characters still yields 64, so the message limit has a floor of
        // 64.
        Assert.Equal(64, NexusAppEventDimensions.ClipMessage(new string('m', 100), 10).Length);
    }

    /// <summary>
    /// The schema goes to the named database with the catalog's table name and field list, and the
    /// message field is indexed for full text. The one stored event carries the id that TryAppend
    /// returned and the draft's timestamp 42.
    /// </summary>
    [Fact]
    public void Writer_registers_the_schema_and_appends_nine_cells_in_catalog_order()
    {
        var wire = new InMemoryTimeWire();

        var eventId = ResultAssert.Ok(NexusAppEventWriter.TryAppend(wire, "telemetry", Draft, defaultHost: "web 1"));

        var (database, schema) = Assert.Single(wire.Tables);
        Assert.Equal("telemetry", database);
        Assert.Equal(NexusAppEventCatalog.TableName, schema.TableName);
        Assert.Equal(NexusAppEventCatalog.CreateSchema().Fields, schema.Fields);
        Assert.Equal(TimeEventFieldIndexKindDto.Text, schema.Fields[NexusAppEventCatalog.Message].IndexKind);

        // Table id 1 is what InMemoryTimeWire hands out for the first registered table. The range
        // 0 to long.MaxValue includes timestamp 42.
        var stored = Assert.Single(ResultAssert.Ok(wire.QueryEvents("telemetry", 1, 0, long.MaxValue, 10)));
        Assert.Equal(eventId, stored.EventId);
        Assert.Equal(42, stored.TimestampUnixNanos);
        Assert.All(stored.Cells, cell => Assert.Equal(NexusAppEventCatalog.WireUtf8, cell.WireTypeName));
        // Expected values are placed by the catalog's ordinals, so the check holds for whatever
        // order the catalog defines. "WARN" is stored as "warning" and " ops " as "ops". Because
        // the draft has no host, the defaultHost "web 1" is stored as "web_1".
        var values = new string?[9];
        values[NexusAppEventCatalog.Level] = "warning";
        values[NexusAppEventCatalog.Client] = "acme";
        values[NexusAppEventCatalog.Product] = "billing";
        values[NexusAppEventCatalog.Module] = "invoices";
        values[NexusAppEventCatalog.Class] = "InvoiceService";
        values[NexusAppEventCatalog.Code] = "E_1";
        values[NexusAppEventCatalog.Message] = "paid";
        values[NexusAppEventCatalog.Category] = "ops";
        values[NexusAppEventCatalog.Host] = "web_1";
        Assert.Equal(values, stored.Cells.Select(cell => cell.Utf8));
    }

    [Fact]
    public void Writer_uses_the_drafts_host_and_stamps_a_missing_timestamp()
    {
        var wire = new InMemoryTimeWire();
        // This nanosecond lower bound is taken before the append. With timestamp 0 the writer
        // stamps the current time, so the event is found only if its stamp is at or after this
        // bound.
        var before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1_000_000L;

        ResultAssert.Ok(NexusAppEventWriter.TryAppend(wire, "telemetry", Draft with { Host = "api", TimestampUnixNanos = 0 }));

        var stored = Assert.Single(ResultAssert.Ok(wire.QueryEvents("telemetry", 1, before, long.MaxValue, 10)));
        // The draft's own host "api" is stored as given.
        Assert.Equal("api", stored.Cells[NexusAppEventCatalog.Host].Utf8);
    }

    /// <summary>
    /// Two inputs are refused with NXS_VALIDATION: a blank database name, and a client of
    /// "unknown". The empty Calls log shows that no wire call was made first.
    /// </summary>
    [Theory]
    [InlineData(" ", "acme")]
    [InlineData("telemetry", "unknown")]
    public void Writer_refuses_with_NXS_VALIDATION(string database, string client)
    {
        var wire = new InMemoryTimeWire();

        ResultAssert.Failed(NexusAppEventWriter.TryAppend(wire, database, Draft with { Client = client }), "NXS_VALIDATION");
        Assert.Empty(wire.Calls);
    }

    [Fact]
    public void Writer_accepts_unknown_slugs_when_not_required()
    {
        var wire = new InMemoryTimeWire();

        // With requireIntentionalDimensions set to false, an empty client no longer blocks the
        // append.
        ResultAssert.Ok(NexusAppEventWriter.TryAppend(wire, "telemetry", Draft with { Client = "" }, requireIntentionalDimensions: false));
    }

    [Fact]
    public void Writer_passes_a_failing_register_through()
    {
        var failure = new SimpleError("time engine down", "NXS_TIME", ErrorSeverity.Error);
        var wire = new InMemoryTimeWire { RegisterEventTableError = failure };

        var error = ResultAssert.Failed(NexusAppEventWriter.TryAppend(wire, "telemetry", Draft), "NXS_TIME");

        // The writer returns the very error instance from RegisterEventTable, and it never
        // attempts AppendEvent afterward.
        Assert.Same(failure, error);
        Assert.DoesNotContain(wire.Calls, call => call.Contains("AppendEvent"));
    }
}
