/*
 * Implements ITimeEngineWirePort in memory. RegisterEventTable records a schema per database, and
 * AppendEvent stores events under a database and table id. QueryEvents filters them back by
 * database, table and a half-open time range. Each implemented call first adds a
 * "database:Method(args)" line to Calls, so tests can check the order and arguments of what
 * reached the wire. The other port members throw NotSupportedException, so tests must use only
 * RegisterEventTable, AppendEvent, QueryEvents and AppendSample.
 */
using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions.Tests;

/// <summary>Small in-memory time wire: keeps event tables and events, and logs each call with its database.</summary>
internal sealed class InMemoryTimeWire : ITimeEngineWirePort
{
    /// <summary>
    /// Holds every appended event in append order, each tagged with its database and table id.
    /// </summary>
    private readonly List<(string Database, ulong TableId, TimeWideEventDto Event)> _events = [];

    public List<(string Database, TimeEventTableSchemaDto Schema)> Tables { get; } = [];

    public List<string> Calls { get; } = [];

    /// <summary>
    /// When set, RegisterEventTable still logs the call, but it then fails with this error and adds
    /// no table.
    /// </summary>
    public IError? RegisterEventTableError { get; set; }

    public Result<ulong> RegisterEventTable(string databaseName, TimeEventTableSchemaDto schema)
    {
        Calls.Add($"{databaseName}:RegisterEventTable({schema.TableName})");
        if (RegisterEventTableError is not null)
        {
            return Result.Error<ulong>(RegisterEventTableError);
        }

        Tables.Add((databaseName, schema));
        // Table ids are the 1-based count of registered tables across all databases, so the first
        // registration returns 1.
        return Result.Success((ulong)Tables.Count);
    }

    public Result<ulong> AppendEvent(string databaseName, ulong tableId, long timestampUnixNanos, IReadOnlyList<TimeCellDto> cells)
    {
        Calls.Add($"{databaseName}:AppendEvent({tableId},{timestampUnixNanos})");
        // Event ids start at 100 and grow by one per append: the first event gets 100, and the
        // second gets 101.
        var eventId = (ulong)_events.Count + 100;
        // The spread copies the cells into a new array, so later changes to the caller's list
        // don't reach the stored event.
        _events.Add((databaseName, tableId, new TimeWideEventDto(eventId, timestampUnixNanos, [.. cells])));
        return Result.Success(eventId);
    }

    public Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(string databaseName, ulong tableId, long fromInclusive, long toExclusive, int limit)
    {
        Calls.Add($"{databaseName}:QueryEvents({tableId},{fromInclusive},{toExclusive},{limit})");
        // Keeps events with fromInclusive ≤ timestamp < toExclusive, in append order, up to limit
        // of them.
        IReadOnlyList<TimeWideEventDto> found = _events
            .Where(e => e.Database == databaseName && e.TableId == tableId
                && e.Event.TimestampUnixNanos >= fromInclusive && e.Event.TimestampUnixNanos < toExclusive)
            .Select(e => e.Event)
            .Take(limit)
            .ToList();
        return Result.Success(found);
    }

    public Result AppendSample(string databaseName, ulong seriesId, long timestampUnixNanos, double value)
    {
        Calls.Add($"{databaseName}:AppendSample({seriesId},{timestampUnixNanos},{value})");
        // Samples are only logged and never stored, so nothing can read them back.
        return Result.Success();
    }

    public Result<TimeDoctorSnapshot> Doctor(string databaseName) => throw new NotSupportedException();

    public Result<IReadOnlyList<TimeSeriesCatalogEntryDto>> ListSeries(string databaseName, int limit) => throw new NotSupportedException();

    public Result<TimeCardinalitySnapshotDto> GetCardinality(string databaseName, int topN) => throw new NotSupportedException();

    public Result<long> ApplyRetention(string databaseName, long retainAfterExclusiveUnixNanos) => throw new NotSupportedException();

    public Result<ulong> RegisterSeries(string databaseName, TimeSeriesKeyDto key) => throw new NotSupportedException();

    public Result AppendSampleBatch(string databaseName, ulong seriesId, IReadOnlyList<TimeSampleDto> samples) => throw new NotSupportedException();

    public Result<IReadOnlyList<TimeSampleDto>> QueryRange(string databaseName, ulong seriesId, long fromInclusive, long toExclusive, int limit) => throw new NotSupportedException();

    public Result<TimeSampleDto> Last(string databaseName, ulong seriesId) => throw new NotSupportedException();

    public Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(string databaseName, ulong tableId, ushort fieldOrdinal, string exactValue, int limit) => throw new NotSupportedException();

    public Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(string databaseName, ulong tableId, ushort fieldOrdinal, string query, int limit) => throw new NotSupportedException();
}
