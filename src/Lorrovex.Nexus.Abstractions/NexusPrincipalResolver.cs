using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Resolves the authenticated Nexus operator principal name from OIDC Bearer tokens, mTLS client certificate SANs,
/// or local bootstrap principal headers.
/// </summary>
public static class NexusPrincipalResolver
{
    /// <summary>ASP.NET Core HttpContext item key storing the resolved principal.</summary>
    public const string PrincipalItemKey = "nexus-principal";

    /// <summary>Header carrying the bootstrap operator principal.</summary>
    public const string PrincipalHeaderName = "x-nexus-principal";

    /// <summary>Edge proxy header carrying the mTLS client certificate Subject Alternative Name.</summary>
    public const string ClientCertSanHeaderName = "x-nexus-client-cert-san";

    /// <summary>
    /// Synchronously resolves the authenticated principal from the request headers.
    /// </summary>
    /// <param name="authorizationHeader">Raw Authorization header value (e.g. <c>Bearer &lt;jwt&gt;</c>).</param>
    /// <param name="principalHeader">Raw x-nexus-principal header value.</param>
    /// <param name="oidcValidator">The OIDC validator to use if a Bearer token is provided.</param>
    /// <param name="serviceAccountMap">Optional mTLS service account mapping service.</param>
    /// <param name="clientCertSan">SAN value from the edge proxy header.</param>
    /// <param name="allowBootstrapPrincipal">Whether to trust local-only bootstrap principal headers.</param>
    /// <returns>A Result indicating the resolved principal or an authentication error.</returns>
    public static Result<string> Resolve(
        string? authorizationHeader,
        string? principalHeader,
        IOidcValidator oidcValidator,
        IServiceAccountPrincipalMap? serviceAccountMap = null,
        string? clientCertSan = null,
        bool allowBootstrapPrincipal = false)
    {
        if (!string.IsNullOrWhiteSpace(authorizationHeader))
        {
            return oidcValidator.ValidateBearerToken(authorizationHeader);
        }

        return ResolveWithoutBearer(principalHeader, serviceAccountMap, clientCertSan, allowBootstrapPrincipal);
    }

    /// <summary>
    /// Asynchronously resolves the authenticated principal from the request headers.
    /// </summary>
    /// <param name="authorizationHeader">Raw Authorization header value (e.g. <c>Bearer &lt;jwt&gt;</c>).</param>
    /// <param name="principalHeader">Raw x-nexus-principal header value.</param>
    /// <param name="oidcValidator">The OIDC validator to use if a Bearer token is provided.</param>
    /// <param name="serviceAccountMap">Optional mTLS service account mapping service.</param>
    /// <param name="clientCertSan">SAN value from the edge proxy header.</param>
    /// <param name="allowBootstrapPrincipal">Whether to trust local-only bootstrap principal headers.</param>
    /// <param name="cancellationToken">Token that cancels the Bearer token validation.</param>
    /// <returns>A Result indicating the resolved principal or an authentication error.</returns>
    public static async ValueTask<Result<string>> ResolveAsync(
        string? authorizationHeader,
        string? principalHeader,
        IOidcValidator oidcValidator,
        IServiceAccountPrincipalMap? serviceAccountMap = null,
        string? clientCertSan = null,
        bool allowBootstrapPrincipal = false,
        CancellationToken cancellationToken = default)
    {
        if (!string.IsNullOrWhiteSpace(authorizationHeader))
        {
            return await oidcValidator.ValidateBearerTokenAsync(authorizationHeader, cancellationToken).ConfigureAwait(false);
        }

        return ResolveWithoutBearer(principalHeader, serviceAccountMap, clientCertSan, allowBootstrapPrincipal);
    }

    private static Result<string> ResolveWithoutBearer(
        string? principalHeader,
        IServiceAccountPrincipalMap? serviceAccountMap,
        string? clientCertSan,
        bool allowBootstrapPrincipal)
    {
        if (!string.IsNullOrWhiteSpace(clientCertSan) && serviceAccountMap is not null)
        {
            var certResult = serviceAccountMap.TryResolvePrincipal(clientCertSan);
            if (certResult.IsSuccess())
            {
                return certResult;
            }

            return NexusResult.Fail<string>(
                "NXS_AUTH_DENIED: machine certificate not recognized or revoked",
                "NXS_AUTH");
        }

        if (!string.IsNullOrWhiteSpace(principalHeader))
        {
            if (!allowBootstrapPrincipal)
            {
                return NexusResult.Fail<string>(
                    "NXS_AUTH_DENIED: bootstrap principal header is forbidden in production",
                    "NXS_AUTH");
            }

            var normalized = principalHeader.Trim().ToLowerInvariant();
            if (!TryNormalizeBootstrapPrincipal(normalized, out var bootstrapPrincipal))
            {
                return NexusResult.Fail<string>(
                    "NXS_AUTH_DENIED: bootstrap principal must be admin, writer, reader, or plane alias (graph-writer, …)",
                    "NXS_AUTH");
            }

            return Result.Success(bootstrapPrincipal);
        }

        return NexusResult.Fail<string>("NXS_AUTH_DENIED: authentication required", "NXS_AUTH");
    }

    /// <summary>Returns true when the normalized principal is an allowed local bootstrap RBAC name.</summary>
    public static bool IsAllowedBootstrapPrincipal(string principal)
    {
        return TryNormalizeBootstrapPrincipal(principal, out _);
    }

    /// <summary>
    /// Maps bootstrap principal names and plane aliases (graph-writer, …)
    /// to the coarse admin|writer|reader roles.
    /// </summary>
    public static bool TryNormalizeBootstrapPrincipal(string principal, out string normalized)
    {
        normalized = principal.Trim().ToLowerInvariant() switch
        {
            "admin" or "client-admin" or "vector-admin" or "graph-admin"
                or "document-admin" or "relational-admin" or "time-admin" => "admin",
            "graph-writer" or "time-writer" or "writer" or "document-writer"
                or "relational-writer" or "vector-writer" => "writer",
            "graph-reader" or "time-reader" or "reader" or "document-reader"
                or "relational-reader" or "vector-reader" => "reader",
            _ => string.Empty
        };

        return normalized.Length > 0;
    }
}

/// <summary>
/// Validates OIDC Bearer tokens and yields the operator principal they name. The server hands in its token validator.
/// </summary>
public interface IOidcValidator
{
    /// <summary>Validates the Bearer token of an Authorization header.</summary>
    /// <param name="authorizationHeader">Raw Authorization header value (e.g. <c>Bearer &lt;jwt&gt;</c>).</param>
    /// <returns>The principal named by a valid token, or an authentication error.</returns>
    Result<string> ValidateBearerToken(string authorizationHeader);

    /// <summary>Asynchronously validates the Bearer token of an Authorization header.</summary>
    /// <param name="authorizationHeader">Raw Authorization header value (e.g. <c>Bearer &lt;jwt&gt;</c>).</param>
    /// <param name="cancellationToken">Token that cancels the validation.</param>
    /// <returns>The principal named by a valid token, or an authentication error.</returns>
    ValueTask<Result<string>> ValidateBearerTokenAsync(string authorizationHeader, CancellationToken cancellationToken);
}

/// <summary>
/// Maps mTLS client certificate SANs to machine service-account principals. The server hands in its machine-credential map.
/// </summary>
public interface IServiceAccountPrincipalMap
{
    /// <summary>Resolves the principal of a machine certificate.</summary>
    /// <param name="clientCertSan">SAN value from the edge proxy header.</param>
    /// <returns>The mapped principal, or an error when the certificate is not recognized or is revoked.</returns>
    Result<string> TryResolvePrincipal(string clientCertSan);
}
