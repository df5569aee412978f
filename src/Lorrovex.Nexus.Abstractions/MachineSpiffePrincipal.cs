using System;
using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// SPIFFE URI convention for workload machine principals: <c>spiffe://nexus/machine/&lt;principalId&gt;</c>.
/// </summary>
public static class MachineSpiffePrincipal
{
    private const string Prefix = "spiffe://nexus/machine/";

    /// <summary>
    /// Extracts a normalized principal id from a SPIFFE URI or returns <c>null</c> when the URI does not match the convention.
    /// </summary>
    public static string? TryGetPrincipalId(string? spiffeOrCandidate)
    {
        if (string.IsNullOrWhiteSpace(spiffeOrCandidate))
        {
            return null;
        }

        var trimmed = spiffeOrCandidate.Trim();
        // The prefix match ignores case. Any other URI shape returns null.
        if (!trimmed.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var rest = trimmed[Prefix.Length..];
        var slash = rest.IndexOf('/');
        var principal = slash >= 0 ? rest[..slash] : rest;
        principal = principal.Trim().ToLowerInvariant();

        // The id is lowercased before validation, so the check sees the normalized form.
        return ClientDatabaseNaming.IsValidName(principal) ? principal : null;
    }

    /// <summary>
    /// Resolves the first machine principal id from a list of URI SAN candidates.
    /// </summary>
    public static string? TryGetPrincipalId(IReadOnlyList<string>? candidates)
    {
        if (candidates is null || candidates.Count == 0)
        {
            return null;
        }

        // Candidates that don't match are skipped, and the first valid one wins.
        foreach (var candidate in candidates)
        {
            var principal = TryGetPrincipalId(candidate);
            if (principal is not null)
            {
                return principal;
            }
        }

        return null;
    }
}
