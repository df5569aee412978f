/*
 * Immutable records for time-series results: a cardinality summary and a single cell value.
 */
using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

public sealed record TimeCardinalitySnapshotDto(
    long ActiveSeriesCount,
    long TotalSampleCount,
    IReadOnlyList<TimeMetricCardinalityDto> TopMetricsBySeriesCount);

/// <summary>
/// Each typed value slot defaults to null when omitted, and IsNull is a separate flag.
/// </summary>
public sealed record TimeCellDto(
    string WireTypeName,
    bool IsNull,
    long? I64 = null,
    ulong? U64 = null,
    string? Utf8 = null,
    double? F64 = null,
    bool? Boolean = null);
