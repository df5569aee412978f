/*
 * Declares the record and enum shapes that carry time-series and event data across the session
 * boundary, plus a static class of name lists that ties those shapes together. TimeSchemaParity
 * builds its lists with nameof, so renaming a member of these records or of ISessionCore changes
 * the listed strings when the code is compiled. HasPublicInstanceProperty lets a caller check any
 * listed name against a type at run time. The index-kind enum takes its byte values from the same
 * constants the parity class exposes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Lorrovex.Nexus.Abstractions;

public sealed record TimeDoctorSnapshot(
    string PrimaryPath,
    string WalPath,
    long ActiveSeriesCount,
    long TotalSampleCount,
    long ActiveEventTableCount,
    long TotalEventCount,
    long PrimaryBytes,
    long WalBytes,
    int MaxActiveSeries,
    ushort PrimaryFormatVersion,
    ushort WalFormatVersion);

public sealed record TimeSampleDto(
    long TimestampUnixNanos,
    double Value);

public sealed record TimeEventFieldDto(
    string Name,
    string WireTypeName,
    TimeEventFieldIndexKindDto IndexKind);

/// <summary>
/// Backed by byte so each member equals its TimeSchemaParity constant (0, 1, 2). String is the
/// inverted-index kind and Text the full-text kind.
/// </summary>
public enum TimeEventFieldIndexKindDto : byte
{
    None = TimeSchemaParity.IndexKindNone,
    String = TimeSchemaParity.IndexKindInverted,
    Text = TimeSchemaParity.IndexKindFullText
}

public sealed record TimeEventTableSchemaDto(
    string TableName,
    IReadOnlyList<TimeEventFieldDto> Fields);

public sealed record TimeMetricCardinalityDto(
    string MetricName,
    long SeriesCount);

public sealed record TimeSearchHitDto(
    ulong EventId,
    long TimestampUnixNanos,
    double Score);

public static class TimeSchemaParity
{
    public const byte IndexKindNone = 0;
    public const byte IndexKindInverted = 1;
    public const byte IndexKindFullText = 2;
    /// <summary>
    /// Describes a half-open range: with a from of 100 and a to of 200, a timestamp of 100 is
    /// inside and 200 is not.
    /// </summary>
    public const string RangeSemantics = "[fromInclusive, toExclusive) unix nanos";

    /// <summary>
    /// Keys are doctor-report field names and values are snapshot property names. Ordinal
    /// comparison makes key lookups case-sensitive. Only two entries differ by name:
    /// PrimaryLengthBytes maps to PrimaryBytes and WalLengthBytes maps to WalBytes.
    /// </summary>
    public static IReadOnlyDictionary<string, string> DoctorReportToSnapshot { get; } = new Dictionary<string, string>(StringComparer.Ordinal)
    {
        ["PrimaryPath"] = nameof(TimeDoctorSnapshot.PrimaryPath),
        ["WalPath"] = nameof(TimeDoctorSnapshot.WalPath),
        ["ActiveSeriesCount"] = nameof(TimeDoctorSnapshot.ActiveSeriesCount),
        ["TotalSampleCount"] = nameof(TimeDoctorSnapshot.TotalSampleCount),
        ["ActiveEventTableCount"] = nameof(TimeDoctorSnapshot.ActiveEventTableCount),
        ["TotalEventCount"] = nameof(TimeDoctorSnapshot.TotalEventCount),
        ["PrimaryLengthBytes"] = nameof(TimeDoctorSnapshot.PrimaryBytes),
        ["WalLengthBytes"] = nameof(TimeDoctorSnapshot.WalBytes),
        ["MaxActiveSeries"] = nameof(TimeDoctorSnapshot.MaxActiveSeries),
        ["PrimaryFormatVersion"] = nameof(TimeDoctorSnapshot.PrimaryFormatVersion),
        ["WalFormatVersion"] = nameof(TimeDoctorSnapshot.WalFormatVersion)
    };

    public static IReadOnlyList<string> SeriesKeyProperties { get; } =
        [nameof(TimeSeriesKeyDto.MetricName), nameof(TimeSeriesKeyDto.Labels)];

    public static IReadOnlyList<string> SampleProperties { get; } =
        [nameof(TimeSampleDto.TimestampUnixNanos), nameof(TimeSampleDto.Value)];

    public static IReadOnlyList<string> CellProperties { get; } =
    [
        nameof(TimeCellDto.WireTypeName),
        nameof(TimeCellDto.IsNull),
        nameof(TimeCellDto.I64),
        nameof(TimeCellDto.U64),
        nameof(TimeCellDto.Utf8),
        nameof(TimeCellDto.F64),
        nameof(TimeCellDto.Boolean)
    ];

    public static IReadOnlyList<string> EventFieldProperties { get; } =
        [nameof(TimeEventFieldDto.Name), nameof(TimeEventFieldDto.WireTypeName), nameof(TimeEventFieldDto.IndexKind)];

    public static IReadOnlyList<string> EventTableSchemaProperties { get; } =
        [nameof(TimeEventTableSchemaDto.TableName), nameof(TimeEventTableSchemaDto.Fields)];

    /// <summary>
    /// Holds eleven method names, in this order, starting with Doctor and ending with
    /// SearchFullText.
    /// </summary>
    public static IReadOnlyList<string> SessionCoreMethodNames { get; } =
    [
        nameof(ISessionCore.Doctor),
        nameof(ISessionCore.RegisterSeries),
        nameof(ISessionCore.AppendSample),
        nameof(ISessionCore.AppendSampleBatch),
        nameof(ISessionCore.QueryRange),
        nameof(ISessionCore.Last),
        nameof(ISessionCore.RegisterEventTable),
        nameof(ISessionCore.AppendEvent),
        nameof(ISessionCore.QueryEvents),
        nameof(ISessionCore.LookupInverted),
        nameof(ISessionCore.SearchFullText)
    ];

    /// <summary>
    /// Only public instance properties count, so a static or non-public property of the same name
    /// yields false.
    /// </summary>
    public static bool HasPublicInstanceProperty(Type type, string propertyName)
        => type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public) is not null;
}
