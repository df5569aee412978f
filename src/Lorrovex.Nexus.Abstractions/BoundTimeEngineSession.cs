/*
 * Binds a time-engine wire port to one database name, so callers of ISessionCore never pass the
 * database themselves. Each method forwards its arguments unchanged to the matching port method,
 * with the stored name added as the first argument, and returns the port's result as is. The
 * concrete session has three more operations than ISessionCore: series listing, cardinality and
 * retention.
 */
using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Time wire operations of one session, bound to one logical time database.</summary>
public interface ISessionCore
{
    Result<TimeDoctorSnapshot> Doctor();

    /// <summary>
    /// The returned id is the seriesId that the sample append, range and last-sample calls take.
    /// </summary>
    Result<ulong> RegisterSeries(TimeSeriesKeyDto key);

    Result AppendSample(ulong seriesId, long timestampUnixNanos, double value);

    Result AppendSampleBatch(ulong seriesId, IReadOnlyList<TimeSampleDto> samples);

    Result<IReadOnlyList<TimeSampleDto>> QueryRange(ulong seriesId, long fromInclusive, long toExclusive, int limit);

    Result<TimeSampleDto> Last(ulong seriesId);

    /// <summary>
    /// The returned id is the tableId that the event append, query, inverted lookup and full-text
    /// search calls take.
    /// </summary>
    Result<ulong> RegisterEventTable(TimeEventTableSchemaDto schema);

    Result<ulong> AppendEvent(ulong tableId, long timestampUnixNanos, IReadOnlyList<TimeCellDto> cells);

    Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(ulong tableId, long fromInclusive, long toExclusive, int limit);

    Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(ulong tableId, ushort fieldOrdinal, string exactValue, int limit);

    Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(ulong tableId, ushort fieldOrdinal, string query, int limit);
}

/// <summary>Wire operations bound to one logical time database.</summary>
public sealed class BoundTimeEngineSession : ISessionCore
{
    /// <summary>
    /// Set once in the constructor and never replaced; every call goes through this port.
    /// </summary>
    private readonly ITimeEngineWirePort _wire;
    /// <summary>
    /// Holds the trimmed name, so it is never null, empty or whitespace-only.
    /// </summary>
    private readonly string _databaseName;

    public BoundTimeEngineSession(ITimeEngineWirePort wire, string databaseName)
    {
        ArgumentNullException.ThrowIfNull(wire);
        // Rejects null, "" and whitespace-only names such as "   " before any port call can
        // happen.
        if (string.IsNullOrWhiteSpace(databaseName))
        {
            throw new ArgumentException("databaseName is required.", nameof(databaseName));
        }

        _wire = wire;
        // Trimming means " metrics " is stored and sent to the port as "metrics".
        _databaseName = databaseName.Trim();
    }

    public string DatabaseName => _databaseName;

    public Result<TimeDoctorSnapshot> Doctor() =>
        _wire.Doctor(_databaseName);

    /// <summary>
    /// This method and the next two are not part of ISessionCore, so they are reachable only
    /// through the concrete session type.
    /// </summary>
    public Result<IReadOnlyList<TimeSeriesCatalogEntryDto>> ListSeries(int limit) =>
        _wire.ListSeries(_databaseName, limit);

    public Result<TimeCardinalitySnapshotDto> GetCardinality(int topN) =>
        _wire.GetCardinality(_databaseName, topN);

    /// <summary>
    /// The cutoff is forwarded without range checks, and the long result is whatever the port
    /// reports.
    /// </summary>
    public Result<long> ApplyRetention(long retainAfterExclusiveUnixNanos) =>
        _wire.ApplyRetention(_databaseName, retainAfterExclusiveUnixNanos);

    public Result<ulong> RegisterSeries(TimeSeriesKeyDto key) =>
        _wire.RegisterSeries(_databaseName, key);

    public Result AppendSample(ulong seriesId, long timestampUnixNanos, double value) =>
        _wire.AppendSample(_databaseName, seriesId, timestampUnixNanos, value);

    /// <summary>
    /// The samples list is forwarded without a null or empty check; any validation is left to the
    /// port.
    /// </summary>
    public Result AppendSampleBatch(
        ulong seriesId,
        IReadOnlyList<TimeSampleDto> samples) =>
        _wire.AppendSampleBatch(_databaseName, seriesId, samples);

    public Result<IReadOnlyList<TimeSampleDto>> QueryRange(
        ulong seriesId,
        long fromInclusive,
        long toExclusive,
        int limit) =>
        _wire.QueryRange(_databaseName, seriesId, fromInclusive, toExclusive, limit);

    public Result<TimeSampleDto> Last(ulong seriesId) =>
        _wire.Last(_databaseName, seriesId);

    public Result<ulong> RegisterEventTable(TimeEventTableSchemaDto schema) =>
        _wire.RegisterEventTable(_databaseName, schema);

    public Result<ulong> AppendEvent(
        ulong tableId,
        long timestampUnixNanos,
        IReadOnlyList<TimeCellDto> cells) =>
        _wire.AppendEvent(_databaseName, tableId, timestampUnixNanos, cells);

    public Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(
        ulong tableId,
        long fromInclusive,
        long toExclusive,
        int limit) =>
        _wire.QueryEvents(_databaseName, tableId, fromInclusive, toExclusive, limit);

    public Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(
        ulong tableId,
        ushort fieldOrdinal,
        string exactValue,
        int limit) =>
        _wire.LookupInverted(_databaseName, tableId, fieldOrdinal, exactValue, limit);

    public Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(
        ulong tableId,
        ushort fieldOrdinal,
        string query,
        int limit) =>
        _wire.SearchFullText(_databaseName, tableId, fieldOrdinal, query, limit);
}
