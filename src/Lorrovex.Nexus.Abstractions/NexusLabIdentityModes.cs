/*
 * Recognises lab-local operator identity mode strings: "lab-bootstrap" and its alias "bootstrap"
 * match case-insensitively, and a null, empty or whitespace mode counts as unset.
 */
using System;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Lab-local operator identity mode literals (ADR-109).</summary>
public static class NexusLabIdentityModes
{
    public const string LabBootstrap = "lab-bootstrap";
    public const string BootstrapAlias = "bootstrap";

    public static bool IsLabBootstrap(string mode)
        => string.Equals(mode, LabBootstrap, StringComparison.OrdinalIgnoreCase)
           || string.Equals(mode, BootstrapAlias, StringComparison.OrdinalIgnoreCase);

    public static bool IsUnset(string mode) => string.IsNullOrWhiteSpace(mode);

    /// <summary>
    /// A null mode counts as unset here rather than as a mismatch.
    /// </summary>
    public static bool IsLabBootstrapOrUnset(string mode) => IsUnset(mode) || IsLabBootstrap(mode);
}
