namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// A tenant team member.
/// </summary>
public sealed record ClientTenantUser(
    string Email,
    string DisplayName,
    string Role,
    DateTimeOffset? LastActiveUtc);
