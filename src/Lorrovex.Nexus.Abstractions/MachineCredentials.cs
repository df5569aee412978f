using System.Collections.Generic;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Durable server-side record for workload machine identity (SPIFFE / X.509).
/// </summary>
public sealed record MachineCredentialRecord(
    string Id,
    string DisplayName,
    string PrincipalId,
    string Role,
    IReadOnlyList<MachineCertificateVersionRecord> Versions);

/// <summary>
/// Response when issuing or rotating a machine credential. Contains the one-time plaintext private key.
/// </summary>
public sealed record MachineCredentialIssueResult(
    MachineCredentialRecord Credential,
    MachineCertificateVersionRecord IssuedVersion,
    string PrivateKeyPem,
    string CaCertificatePem,
    string EnvSnippet,
    string? DocumentUri,
    string? RelationalUri);
