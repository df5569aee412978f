using System;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>One row in the owner dashboard activity feed.</summary>
/// <param name="TimestampUtc">Event timestamp in UTC.</param>
/// <param name="ClientName">Nexus client name.</param>
/// <param name="Event">Event description.</param>
public sealed record OwnerRecentActivity(
    DateTimeOffset TimestampUtc,
    string ClientName,
    string Event);
