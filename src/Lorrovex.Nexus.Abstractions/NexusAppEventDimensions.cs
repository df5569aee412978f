/*
 * Normalizes values written into the app-event dimension columns: slugs are reduced to a limited
 * character set and length, log levels are mapped to six names, and messages are clipped. Blank
 * slugs become a fallback, by default unknown, and IsIntentionalSlug treats that unknown marker as
 * not set.
 */
using System;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Rules for app-event dimension columns. Missing identity segments fall back to <c>unknown</c>.
/// </summary>
public static class NexusAppEventDimensions
{
    public const int MaxSlugLength = 128;
    public const int MaxMessageLength = 2048;

    public static string SanitizeSlug(string? value, string? fallback = "unknown")
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            // A blank fallback also collapses to unknown, so a blank value always yields a
            // non-empty slug.
            return string.IsNullOrWhiteSpace(fallback) ? "unknown" : fallback.Trim();
        }

        var chars = value.Trim().ToCharArray();
        for (var index = 0; index < chars.Length; index++)
        {
            var ch = chars[index];
            // Any other character, including inner spaces, becomes an underscore, e.g. "My App!"
            // gives My_App_; char.IsLetterOrDigit also accepts non-ASCII letters and digits.
            var ok = char.IsLetterOrDigit(ch) || ch is '-' or '.' or '/' or '_';
            if (!ok)
            {
                chars[index] = '_';
            }
        }

        var sanitized = new string(chars);
        if (sanitized.Length == 0)
        {
            return string.IsNullOrWhiteSpace(fallback) ? "unknown" : fallback.Trim();
        }

        // Truncation to 128 characters happens after replacement, so the length of the result
        // never exceeds MaxSlugLength.
        return sanitized.Length <= MaxSlugLength ? sanitized : sanitized[..MaxSlugLength];
    }

    public static bool IsIntentionalSlug(string? value) =>
        !string.IsNullOrWhiteSpace(value) && !value.Trim().Equals("unknown", StringComparison.OrdinalIgnoreCase);

    public static string NormalizeLevel(string? level)
    {
        if (string.IsNullOrWhiteSpace(level))
        {
            return "information";
        }

        // Aliases collapse to one name each (info to information, warn to warning, fatal to
        // critical), and unrecognized levels fall back to information just like blank ones.
        return level.Trim().ToLowerInvariant() switch
        {
            "trace" => "trace",
            "debug" => "debug",
            "information" or "info" => "information",
            "warn" or "warning" => "warning",
            "error" => "error",
            "fatal" or "critical" => "critical",
            _ => "information",
        };
    }

    public static string ClipMessage(string? message, int maxChars = MaxMessageLength)
    {
        // Limits below 64 are raised to 64, so ClipMessage(text, 10) still keeps up to 64
        // characters; a null message becomes an empty string.
        var limit = maxChars < 64 ? 64 : maxChars;
        var text = message ?? string.Empty;
        return text.Length <= limit ? text : text[..limit];
    }
}
