namespace Lorrovex.Nexus.Abstractions;

/// <summary>Time wire operations of one session, bound to one logical time database.</summary>
public interface ISessionCore
{
    Robotico.Result.Result<TimeDoctorSnapshot> Doctor();

    Robotico.Result.Result<ulong> RegisterSeries(TimeSeriesKeyDto key);

    Robotico.Result.Result AppendSample(ulong seriesId, long timestampUnixNanos, double value);

    Robotico.Result.Result AppendSampleBatch(ulong seriesId, IReadOnlyList<TimeSampleDto> samples);

    Robotico.Result.Result<IReadOnlyList<TimeSampleDto>> QueryRange(ulong seriesId, long fromInclusive, long toExclusive, int limit);

    Robotico.Result.Result<TimeSampleDto> Last(ulong seriesId);

    Robotico.Result.Result<ulong> RegisterEventTable(TimeEventTableSchemaDto schema);

    Robotico.Result.Result<ulong> AppendEvent(ulong tableId, long timestampUnixNanos, IReadOnlyList<TimeCellDto> cells);

    Robotico.Result.Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(ulong tableId, long fromInclusive, long toExclusive, int limit);

    Robotico.Result.Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(ulong tableId, ushort fieldOrdinal, string exactValue, int limit);

    Robotico.Result.Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(ulong tableId, ushort fieldOrdinal, string query, int limit);
}

/// <summary>Wire operations bound to one logical time database.</summary>
public sealed class BoundTimeEngineSession : ISessionCore
{
    private readonly ITimeEngineWirePort _wire;
    private readonly string _databaseName;

    public BoundTimeEngineSession(ITimeEngineWirePort wire, string databaseName)
    {
        ArgumentNullException.ThrowIfNull(wire);
        if (string.IsNullOrWhiteSpace(databaseName))
        {
            throw new ArgumentException("databaseName is required.", nameof(databaseName));
        }

        _wire = wire;
        _databaseName = databaseName.Trim();
    }

    public string DatabaseName => _databaseName;

    public Robotico.Result.Result<TimeDoctorSnapshot> Doctor() =>
        _wire.Doctor(_databaseName);

    public Robotico.Result.Result<IReadOnlyList<TimeSeriesCatalogEntryDto>> ListSeries(int limit) =>
        _wire.ListSeries(_databaseName, limit);

    public Robotico.Result.Result<TimeCardinalitySnapshotDto> GetCardinality(int topN) =>
        _wire.GetCardinality(_databaseName, topN);

    public Robotico.Result.Result<long> ApplyRetention(long retainAfterExclusiveUnixNanos) =>
        _wire.ApplyRetention(_databaseName, retainAfterExclusiveUnixNanos);

    public Robotico.Result.Result<ulong> RegisterSeries(TimeSeriesKeyDto key) =>
        _wire.RegisterSeries(_databaseName, key);

    public Robotico.Result.Result AppendSample(ulong seriesId, long timestampUnixNanos, double value) =>
        _wire.AppendSample(_databaseName, seriesId, timestampUnixNanos, value);

    public Robotico.Result.Result AppendSampleBatch(
        ulong seriesId,
        IReadOnlyList<TimeSampleDto> samples) =>
        _wire.AppendSampleBatch(_databaseName, seriesId, samples);

    public Robotico.Result.Result<IReadOnlyList<TimeSampleDto>> QueryRange(
        ulong seriesId,
        long fromInclusive,
        long toExclusive,
        int limit) =>
        _wire.QueryRange(_databaseName, seriesId, fromInclusive, toExclusive, limit);

    public Robotico.Result.Result<TimeSampleDto> Last(ulong seriesId) =>
        _wire.Last(_databaseName, seriesId);

    public Robotico.Result.Result<ulong> RegisterEventTable(TimeEventTableSchemaDto schema) =>
        _wire.RegisterEventTable(_databaseName, schema);

    public Robotico.Result.Result<ulong> AppendEvent(
        ulong tableId,
        long timestampUnixNanos,
        IReadOnlyList<TimeCellDto> cells) =>
        _wire.AppendEvent(_databaseName, tableId, timestampUnixNanos, cells);

    public Robotico.Result.Result<IReadOnlyList<TimeWideEventDto>> QueryEvents(
        ulong tableId,
        long fromInclusive,
        long toExclusive,
        int limit) =>
        _wire.QueryEvents(_databaseName, tableId, fromInclusive, toExclusive, limit);

    public Robotico.Result.Result<IReadOnlyList<TimeWideEventDto>> LookupInverted(
        ulong tableId,
        ushort fieldOrdinal,
        string exactValue,
        int limit) =>
        _wire.LookupInverted(_databaseName, tableId, fieldOrdinal, exactValue, limit);

    public Robotico.Result.Result<IReadOnlyList<TimeSearchHitDto>> SearchFullText(
        ulong tableId,
        ushort fieldOrdinal,
        string query,
        int limit) =>
        _wire.SearchFullText(_databaseName, tableId, fieldOrdinal, query, limit);
}
