namespace Lorrovex.Nexus.Abstractions;

/// <summary>Administrative client organization summary for Nexus-NWC.</summary>
/// <param name="ClientId">Stable client identifier.</param>
/// <param name="Name">Organization display name.</param>
/// <param name="Slug">URL-safe slug.</param>
/// <param name="Plan">Subscription plan token.</param>
/// <param name="RelationalEnabled">Whether the relational layer is enabled for this organization.</param>
/// <param name="DocumentEnabled">Whether the document layer is enabled for this organization.</param>
/// <param name="GraphEnabled">Whether the graph layer is enabled for this organization.</param>
/// <param name="TimeEnabled">Whether the time-series layer is enabled for this organization.</param>
/// <param name="VectorEnabled">Whether the vector layer is enabled for this organization.</param>
/// <param name="StorageUsedBytes">Persisted data bytes attributed to this client.</param>
/// <param name="StorageQuotaBytes">Configured storage quota in bytes.</param>
/// <param name="Status">Account lifecycle status.</param>
/// <param name="CreatedUtc">Creation timestamp.</param>
public sealed record OwnerClientOrganization(
    string ClientId,
    string Name,
    string Slug,
    string Plan,
    bool RelationalEnabled,
    bool DocumentEnabled,
    bool GraphEnabled,
    bool TimeEnabled,
    bool VectorEnabled,
    long StorageUsedBytes,
    long StorageQuotaBytes,
    string Status,
    DateTimeOffset CreatedUtc);

/// <summary>Administrative user access row for Nexus-NWC.</summary>
/// <param name="Email">Registered email account.</param>
/// <param name="DisplayName">Display label.</param>
/// <param name="Role">Role name.</param>
/// <param name="InvitedUtc">Invitation timestamp when available.</param>
public sealed record OwnerClientAdmin(
    string Email,
    string DisplayName,
    string Role,
    DateTimeOffset? InvitedUtc);
