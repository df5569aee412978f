/*
 * Appends one app-event row to a named TimeEngine database. TryAppend checks the database name and
 * re-sanitizes the draft's dimensions, so a hand-built draft is treated like a mapped one. It
 * registers the event table from NexusAppEventCatalog on every call. It then passes the table id,
 * a timestamp and nine text cells to AppendEvent and returns that call's result.
 */
using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Writes governed app-event rows through TimeEngine (ensure-or-register + append).</summary>
public static class NexusAppEventWriter
{
    public static Result<ulong> TryAppend(
        ITimeEngineWirePort timeWire,
        string databaseName,
        NexusAppEventDraft draft,
        bool requireIntentionalDimensions = true,
        string defaultHost = "unknown")
    {
        ArgumentNullException.ThrowIfNull(timeWire);
        ArgumentNullException.ThrowIfNull(draft);

        if (string.IsNullOrWhiteSpace(databaseName))
        {
            return Result.Error<ulong>(new SimpleError(
                "databaseName is required.",
                "NXS_VALIDATION",
                ErrorSeverity.Error));
        }

        var client = NexusAppEventDimensions.SanitizeSlug(draft.Client);
        var product = NexusAppEventDimensions.SanitizeSlug(draft.Product);
        var module = NexusAppEventDimensions.SanitizeSlug(draft.Module);
        var cls = NexusAppEventDimensions.SanitizeSlug(draft.Class);

        // When requireIntentionalDimensions is false, the sanitized values are written as they
        // are, even if they fail IsIntentionalSlug.
        if (requireIntentionalDimensions
            && (!NexusAppEventDimensions.IsIntentionalSlug(client)
                || !NexusAppEventDimensions.IsIntentionalSlug(product)
                || !NexusAppEventDimensions.IsIntentionalSlug(module)
                || !NexusAppEventDimensions.IsIntentionalSlug(cls)))
        {
            return Result.Error<ulong>(new SimpleError(
                "client, product, module, and class are required intentional slugs (not blank/unknown).",
                "NXS_VALIDATION",
                ErrorSeverity.Error));
        }

        var tableResult = timeWire.RegisterEventTable(databaseName, NexusAppEventCatalog.CreateSchema());
        if (!tableResult.IsSuccess(out var tableId, out var tableError))
        {
            return Result.Error<ulong>(tableError!);
        }

        // A zero or negative timestamp is replaced by the current UTC time in milliseconds scaled
        // to nanoseconds, so the fallback has only millisecond resolution: 5 ms becomes 5 ×
        // 1,000,000 = 5,000,000 ns.
        var ts = draft.TimestampUnixNanos > 0
            ? draft.TimestampUnixNanos
            : DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1_000_000L;

        var host = string.IsNullOrWhiteSpace(draft.Host)
            ? NexusAppEventDimensions.SanitizeSlug(defaultHost)
            : NexusAppEventDimensions.SanitizeSlug(draft.Host);

        // The cells carry no column names, so this order alone (level, client, product, module,
        // class, code, message, category, host) decides where each value lands in the row.
        IReadOnlyList<TimeCellDto> cells = [
            Utf8(NexusAppEventDimensions.NormalizeLevel(draft.Level)),
            Utf8(client),
            Utf8(product),
            Utf8(module),
            Utf8(cls),
            Utf8(NexusAppEventDimensions.SanitizeSlug(draft.Code, string.Empty)),
            Utf8(NexusAppEventDimensions.ClipMessage(draft.Message)),
            Utf8(draft.Category?.Trim() ?? string.Empty),
            Utf8(host)
        ];

        return timeWire.AppendEvent(databaseName, tableId, ts, cells);
    }

    /// <summary>
    /// Every cell is non-null UTF-8 text, and a null value is written as an empty string.
    /// </summary>
    private static TimeCellDto Utf8(string value) =>
        new(WireTypeName: NexusAppEventCatalog.WireUtf8, IsNull: false, Utf8: value ?? string.Empty);
}
