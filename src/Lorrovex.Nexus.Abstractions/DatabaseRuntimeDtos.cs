/*
 * Immutable records carrying time-series keys and catalog entries, wide events and vector
 * collection settings; they hold data only, with no logic linking them.
 */
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Record equality compares Labels by dictionary reference, not by contents.
/// </summary>
public sealed record TimeSeriesKeyDto(
    string MetricName,
    IReadOnlyDictionary<string, string> Labels);

public sealed record TimeSeriesCatalogEntryDto(
    ulong SeriesId,
    string MetricName,
    IReadOnlyDictionary<string, string> Labels,
    int SampleCount);

/// <summary>
/// Equality on Cells compares the underlying array reference, not its elements.
/// </summary>
public sealed record TimeWideEventDto(
    ulong EventId,
    long TimestampUnixNanos,
    ImmutableArray<TimeCellDto> Cells);

public sealed record VectorCollectionSnapshot(
    uint CollectionId,
    string Name,
    uint Dimensions,
    string Metric);

public sealed record VectorDatabaseCatalogSnapshot(
    IReadOnlyList<VectorCollectionSnapshot> Collections);

public sealed record VectorIvfConfig(
    uint Nlist,
    uint Nprobe);

public sealed record VectorHnswConfig(
    uint M,
    uint EfConstruction,
    uint EfSearch);
