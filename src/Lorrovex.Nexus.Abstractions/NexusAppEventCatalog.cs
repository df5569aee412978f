/*
 * Defines the fixed layout of the reserved app-event time table: its name, the position of each
 * field, and a factory for the schema DTO that describes it. Every field uses the Utf8String wire
 * type, and the ushort constants are the zero-based positions of the matching entries in
 * CreateSchema.
 */
namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Introspectable schema for the reserved <c>nexus_app_events</c> time table (app-event logging).
/// </summary>
public static class NexusAppEventCatalog
{
    public const string TableName = "nexus_app_events";

    /// <summary>
    /// These indexes must stay aligned with the field order in CreateSchema; e.g. Message is 6
    /// because message is the seventh entry.
    /// </summary>
    public const ushort Level = 0;
    public const ushort Client = 1;
    public const ushort Product = 2;
    public const ushort Module = 3;
    public const ushort Class = 4;
    public const ushort Code = 5;
    public const ushort Message = 6;
    public const ushort Category = 7;
    public const ushort Host = 8;

    public const string WireUtf8 = "Utf8String";

    /// <summary>
    /// Only message gets Text indexing; the other eight fields use String indexing.
    /// </summary>
    public static TimeEventTableSchemaDto CreateSchema() => new(
        TableName,
        [
            new TimeEventFieldDto("level", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("client", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("product", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("module", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("class", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("code", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("message", WireUtf8, TimeEventFieldIndexKindDto.Text),
            new TimeEventFieldDto("category", WireUtf8, TimeEventFieldIndexKindDto.String),
            new TimeEventFieldDto("host", WireUtf8, TimeEventFieldIndexKindDto.String),
        ]);
}
