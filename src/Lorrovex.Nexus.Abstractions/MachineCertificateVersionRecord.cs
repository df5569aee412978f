namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Metadata for a single machine certificate version within a property assertion.
/// </summary>
/// <param name="Version">Monotonically increasing certificate version number.</param>
/// <param name="Status">
/// Lifecycle stage: <c>pending</c> (issued, not yet ACKed), <c>current</c> (active),
/// or <c>retired</c> (superseded, within grace window).
/// </param>
/// <param name="SpiffeSan">SPIFFE URI SAN embedded in the X.509 leaf certificate.</param>
/// <param name="Thumbprint">SHA-1 hex thumbprint of the DER-encoded leaf certificate.</param>
/// <param name="CreatedUtc">When this version's private key was generated.</param>
/// <param name="LastUsedUtc">When the New API last used this version to authenticate the machine.</param>
/// <param name="GraceEndsUtc">End of grace window for a retired version; after this time the version is expired.</param>
/// <param name="PublicCertificatePem">PEM-encoded DER of the X.509 leaf certificate (public only; never includes the private key).</param>
public sealed record MachineCertificateVersionRecord(
    int Version,
    string Status,
    string SpiffeSan,
    string Thumbprint,
    DateTimeOffset CreatedUtc,
    DateTimeOffset? LastUsedUtc,
    DateTimeOffset? GraceEndsUtc,
    string PublicCertificatePem);
