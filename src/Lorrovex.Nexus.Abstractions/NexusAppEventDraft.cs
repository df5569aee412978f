namespace Lorrovex.Nexus.Abstractions;

/// <summary>Local application event before wire encoding (slugs intentional).</summary>
public sealed record NexusAppEventDraft(
    string Level,
    string Client,
    string Product,
    string Module,
    string Class,
    string Message,
    string Code = "",
    string Category = "",
    string Host = "",
    long TimestampUnixNanos = 0L);
