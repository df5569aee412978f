/*
 * Turns a logger's loose property bag into a NexusAppEventDraft, or into a filtered-drop error
 * when the event lacks proper routing dimensions. TryMap reads the four required dimensions
 * through ReadSlug and checks them with NexusAppEventDimensions. Only then does it build the
 * draft. Optional Code and Host fall back to an empty string rather than "unknown", and Category
 * is only trimmed, not slug-sanitized.
 */
using Robotico.Result;
using Robotico.Result.Errors;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Maps host structured logger property dictionaries to NexusAppEventDraft.</summary>
public static class NexusAppEventPropertyMapper
{
    public const string ClientKey = "Client";
    public const string ProductKey = "Product";
    public const string ModuleKey = "Module";
    public const string ClassKey = "Class";
    public const string CodeKey = "Code";
    public const string CategoryKey = "Category";
    public const string HostKey = "Host";

    public static Result<NexusAppEventDraft> TryMap(
        string level,
        string message,
        IReadOnlyDictionary<string, object?> properties,
        long timestampUnixNanos = 0)
    {
        // A missing key or null value gives an empty raw value, which ReadSlug hands to
        // SanitizeSlug with "unknown" as the fallback.
        var client = ReadSlug(properties, ClientKey);
        var product = ReadSlug(properties, ProductKey);
        var module = ReadSlug(properties, ModuleKey);
        var cls = ReadSlug(properties, ClassKey);

        if (!NexusAppEventDimensions.IsIntentionalSlug(client)
            || !NexusAppEventDimensions.IsIntentionalSlug(product)
            || !NexusAppEventDimensions.IsIntentionalSlug(module)
            || !NexusAppEventDimensions.IsIntentionalSlug(cls))
        {
            // This uses NXS_APP_EVENT_FILTERED rather than the writer's NXS_VALIDATION, so a
            // filtered drop and a rejected write can be told apart by error code.
            return Result.Error<NexusAppEventDraft>(new SimpleError(
                "Filtered drop: client, product, module, and class must be intentional slugs (not blank/unknown).",
                "NXS_APP_EVENT_FILTERED",
                ErrorSeverity.Error));
        }

        return Result.Success(new NexusAppEventDraft(
            Level: NexusAppEventDimensions.NormalizeLevel(level),
            Client: client,
            Product: product,
            Module: module,
            Class: cls,
            Message: NexusAppEventDimensions.ClipMessage(message),
            Code: ReadSlug(properties, CodeKey, fallback: string.Empty),
            Category: ReadRaw(properties, CategoryKey),
            Host: ReadSlug(properties, HostKey, fallback: string.Empty),
            TimestampUnixNanos: timestampUnixNanos));
    }

    private static string ReadSlug(
        IReadOnlyDictionary<string, object?> properties,
        string key,
        string fallback = "unknown")
    {
        return NexusAppEventDimensions.SanitizeSlug(ReadRaw(properties, key), fallback);
    }

    /// <summary>
    /// Looks up the key with a case-insensitive linear scan, so "client" matches ClientKey; if two
    /// keys differ only by case, whichever the dictionary enumerates first wins. A null or empty
    /// dictionary and a null value both give an empty string; any other value is converted with
    /// ToString and trimmed.
    /// </summary>
    private static string ReadRaw(IReadOnlyDictionary<string, object?> properties, string key)
    {
        if (properties is null || properties.Count == 0)
        {
            return string.Empty;
        }

        foreach (var pair in properties)
        {
            if (string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase))
            {
                return pair.Value?.ToString()?.Trim() ?? string.Empty;
            }
        }

        return string.Empty;
    }
}
