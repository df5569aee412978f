namespace Lorrovex.Nexus.Abstractions;

/// <summary>Addresses shown to clients for connecting to the server.</summary>
public sealed record ClientConnectionsSnapshot(
    string RelationalUri,
    string DocumentUri,
    string Host,
    int GrpcPort,
    IReadOnlyList<ProductWireUriEntry> ProductUris);
