namespace Lorrovex.Nexus.Abstractions;

/// <summary>Global settings for the factory/owner plane — persisted security and routing defaults.</summary>
/// <param name="KeycloakRealm">Default Keycloak realm for owner-plane authentication.</param>
/// <param name="OidcIssuerUrl">Default OIDC issuer URL.</param>
/// <param name="TokenAlgorithm">Owner-plane JWT signing algorithm name.</param>
/// <param name="TlsMode">TLS mode name.</param>
/// <param name="AdminPort">Owner REST listen port.</param>
/// <param name="GrpcPort">Owner gRPC listen port.</param>
/// <param name="DefaultClientPlan">Plan assigned to new nexus clients.</param>
/// <param name="MaxClientsPerOwner">Ceiling on nexus clients per owner.</param>
/// <param name="SqlCompatEnabled">Whether SQL relational wire compatibility is enabled.</param>
public sealed record OwnerPlatformSettings(
    string KeycloakRealm,
    string OidcIssuerUrl,
    string TokenAlgorithm,
    string TlsMode,
    int AdminPort,
    int GrpcPort,
    string DefaultClientPlan,
    int MaxClientsPerOwner,
    bool SqlCompatEnabled);
