namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Stable client-facing projection of the current single-node read policy.
/// </summary>
/// <param name="DeploymentMode">
/// Normalized topology mode: <c>single-node</c> or <c>replicated</c>.
/// </param>
/// <param name="DefaultReadTarget">
/// Whether ordinary read-heavy queries prefer the <c>primary</c> or a bounded <c>replica</c>.
/// </param>
/// <param name="RoutedReplicaId">
/// Chosen replica id for local routing, or an empty string when only primary routing applies.
/// </param>
/// <param name="ClusterRoutingAvailable">
/// <c>true</c> only when the bounded single-node policy includes eligible replicas.
/// </param>
/// <param name="StaleReadPolicy">
/// Normalized stale-read policy: <c>primary-critical-fallback</c> or <c>read-preference-with-lag-cap</c>.
/// </param>
public sealed record ClientReadPreferenceSnapshot(
    string DeploymentMode,
    string DefaultReadTarget,
    string RoutedReplicaId,
    bool ClusterRoutingAvailable,
    string StaleReadPolicy);
