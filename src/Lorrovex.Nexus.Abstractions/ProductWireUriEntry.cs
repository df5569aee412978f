namespace Lorrovex.Nexus.Abstractions;

/// <summary>Named product listen URI — feeds admin and wire bootstrap contracts.</summary>
/// <param name="Name">Product name segment.</param>
/// <param name="Plane">Semantic plane label.</param>
/// <param name="Uri">Resolved listen URI.</param>
public sealed record ProductWireUriEntry(
    string Name,
    string Plane,
    string Uri);
