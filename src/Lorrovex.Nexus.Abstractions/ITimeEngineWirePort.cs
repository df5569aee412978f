using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Wire contract for the time-engine surface. Default implementation is the lifecycle-gated placeholder; real bridge swaps in via the same shape.
/// </summary>
public interface ITimeEngineWirePort
{
    /// <summary>Gets a value indicating whether the wire is started; default placeholder always reports the safe-empty doctor snapshot when <c>false</c>.</summary>
    bool IsStarted => false;
    /// <summary>Gets the placeholder-or-engine version string used in responses and audit logs.</summary>
    string WireEngineVersion => "not-started";

    /// <summary>Pulls a doctor snapshot for a named time database under the engine.</summary>
    Result<TimeDoctorSnapshot> Doctor(string databaseName);

    /// <summary>Lists registered time series with key bindings and latest-sample anchors, capped at <paramref name="limit"/> entries.</summary>
    Result<IReadOnlyList<TimeSeriesCatalogEntryDto>> ListSeries(string databaseName, int limit);

    /// <summary>Returns the per-tag cardinality snapshot (total series, per-tag cardinalities, top-N heaviest hitters).</summary>
    Result<TimeCardinalitySnapshotDto> GetCardinality(string databaseName, int topN);

    /// <summary>Drops on-disk columnar segments with <c>end_timestamp_exclusive ≤ retainAfterExclusiveUnixNanos</c>; returns the count actually removed (0 for an idempotent re-run).</summary>
    Result<long> ApplyRetention(string databaseName, long retainAfterExclusiveUnixNanos);

    /// <summary>Registers a series and returns its id; bridge caller is responsible for tag stability across calls.</summary>
    Result<ulong> RegisterSeries(string databaseName, TimeSeriesKeyDto key);

    /// <summary>Appends one sample to a registered series.</summary>
    Result AppendSample(string databaseName, ulong seriesId, long timestampUnixNanos, double value);

    /// <summary>Appends a batch of samples to a registered series; the engine takes its append lock once per call and walks samples in input order.</summary>
    Result AppendSampleBatch(string databaseName, ulong seriesId, IReadOnlyList<TimeSampleDto> samples);

    /// <summary>Returns samples in <c>[fromInclusive, toExclusive)</c>, capped at <paramref name="limit"/>.</summary>
    Result<IReadOnlyList<TimeSampleDto>> QueryRange(string databaseName, ulong seriesId, long fromInclusive, long toExclusive, int limit);

    /// <summary>Returns the newest sample across the padded ring + columnar segments.</summary>
    Result<TimeSampleDto> Last(string databaseName, ulong seriesId);

    /// <summary>Registers a wide-event-table schema and returns its id.</summary>
    Result<ulong> RegisterEventTable(string databaseName, TimeEventTableSchemaDto schema);

    /// <summary>Appends a wide event row (field cells + inverted-index binding + FTS column) and returns its engine-assigned event id.</summary>
    Result<ulong> AppendEvent(string databaseName, ulong tableId, long timestampUnixNanos, IReadOnlyList<TimeCellDto> cells);

    /// <summary>Range-scans wide events in <c>[fromInclusive, toExclusive)</c>, capped at <paramref name="limit"/>.</summary>
    Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(string databaseName, ulong tableId, long fromInclusive, long toExclusive, int limit);

    /// <summary>Inverted-index exact-value lookup; rides the engine's <c>ringbuffer_append_wide_event_to_table_with_index</c> / <c>nexus_timedb_wide_table_ringbuffer_lookup_by_key_cu32</c> pair.</summary>
    Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(string databaseName, ulong tableId, ushort fieldOrdinal, string exactValue, int limit);

    /// <summary>Full-text substring search; rides the engine's <c>ringbuffer_append_indexed_bytes_with_id</c> so the FTS surface is the canonical source of truth for substring queries.</summary>
    Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(string databaseName, ulong tableId, ushort fieldOrdinal, string query, int limit);
}
