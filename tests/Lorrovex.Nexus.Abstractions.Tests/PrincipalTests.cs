/*
 * Checks the order in which NexusPrincipalResolver picks a principal from a request's credentials.
 * A Bearer header goes to the IOidcValidator. Without one, a client-certificate SAN goes to the
 * IServiceAccountPrincipalMap, and after that a bootstrap header is accepted only when allowed.
 * Two small in-file implementations record validator calls and map SANs through
 * MachineSpiffePrincipal. NexusDeploymentProfile decides from config and environment variables
 * whether the deployment is production, and so whether the bootstrap header is allowed.
 */
using Lorrovex.Nexus.Config.FSharp;
using Robotico.Result;

namespace Lorrovex.Nexus.Abstractions.Tests;

public class PrincipalTests
{
    /// <summary>
    /// Records every header it sees and accepts only "Bearer good", returning principal "alice".
    /// </summary>
    private sealed class FakeOidcValidator : IOidcValidator
    {
        public List<string> Seen { get; } = [];

        public Result<string> ValidateBearerToken(string authorizationHeader)
        {
            Seen.Add(authorizationHeader);
            return authorizationHeader == "Bearer good"
                ? Result.Success("alice")
                : NexusResult.Fail<string>("NXS_AUTH_DENIED: invalid token", "NXS_AUTH");
        }

        public ValueTask<Result<string>> ValidateBearerTokenAsync(string authorizationHeader, CancellationToken cancellationToken) =>
            ValueTask.FromResult(ValidateBearerToken(authorizationHeader));
    }

    private sealed class FakeServiceAccountMap : IServiceAccountPrincipalMap
    {
        /// <summary>
        /// Maps a SAN through MachineSpiffePrincipal and fails with NXS_MAP when no principal comes
        /// out.
        /// </summary>
        public Result<string> TryResolvePrincipal(string clientCertSan) =>
            MachineSpiffePrincipal.TryGetPrincipalId(clientCertSan) is { } principal
                ? Result.Success(principal)
                : NexusResult.Fail<string>("unknown certificate", "NXS_MAP");
    }

    private readonly FakeOidcValidator _validator = new();
    private readonly FakeServiceAccountMap _map = new();

    [Fact]
    public async Task Bearer_goes_to_the_validator_before_any_other_credential()
    {
        // A valid Bearer decides the principal even though a bootstrap header, a map and a SPIFFE
        // SAN are also present.
        var principal = ResultAssert.Ok(NexusPrincipalResolver.Resolve(
            "Bearer good", "admin", _validator, _map, "spiffe://nexus/machine/ci", allowBootstrapPrincipal: true));
        var asyncPrincipal = ResultAssert.Ok(await NexusPrincipalResolver.ResolveAsync("Bearer good", null, _validator));
        ResultAssert.Failed(NexusPrincipalResolver.Resolve("Bearer bad", null, _validator), "NXS_AUTH");

        Assert.Equal("alice", principal);
        Assert.Equal("alice", asyncPrincipal);
        // Seen shows that all three calls, sync and async, reached the validator in order.
        Assert.Equal(["Bearer good", "Bearer good", "Bearer bad"], _validator.Seen);
    }

    [Fact]
    public async Task Client_certificate_goes_to_the_map_and_is_denied_when_it_refuses()
    {
        // Without a Bearer, the SAN is mapped, and the upper-case segment "CI" comes back as "ci".
        var principal = ResultAssert.Ok(await NexusPrincipalResolver.ResolveAsync(
            null, "admin", _validator, _map, "spiffe://nexus/machine/CI", allowBootstrapPrincipal: true));
        // A SAN that the map refuses fails with NXS_AUTH and a "not recognized" message, not with
        // the map's NXS_MAP code. The allowed bootstrap header "admin" does not rescue the
        // request.
        var error = ResultAssert.Failed(
            NexusPrincipalResolver.Resolve(null, "admin", _validator, _map, "spiffe://other/ci", allowBootstrapPrincipal: true),
            "NXS_AUTH");

        Assert.Equal("ci", principal);
        Assert.Contains("not recognized", error.Message);
        // Neither call consults the validator, because no Bearer header was given.
        Assert.Empty(_validator.Seen);
    }

    [Theory]
    [InlineData(" Graph-Writer ", true, null, "writer")]
    [InlineData("admin", false, "forbidden", null)]
    [InlineData("root", true, "must be admin", null)]
    [InlineData(null, true, "authentication required", null)]
    public void Bootstrap_header_is_allowed_forbidden_or_refused(string? header, bool allow, string? reason, string? expected)
    {
        // The authorization is blank and no map is passed, so the SAN plays no part here and the
        // bootstrap header decides the outcome.
        var result = NexusPrincipalResolver.Resolve(" ", header, _validator, serviceAccountMap: null, clientCertSan: "spiffe://nexus/machine/ci", allowBootstrapPrincipal: allow);

        // " Graph-Writer " normalizes to "writer" when bootstrap is allowed, and "admin" is
        // forbidden when it isn't. "root" fails with "must be admin", and a missing header gives
        // "authentication required".
        if (expected is not null)
        {
            Assert.Equal(expected, ResultAssert.Ok(result));
        }
        else
        {
            Assert.Contains(reason!, ResultAssert.Failed(result, "NXS_AUTH").Message);
        }
    }

    [Theory]
    [InlineData("client-admin", "admin")]
    [InlineData("TIME-WRITER", "writer")]
    [InlineData("vector-reader", "reader")]
    [InlineData("graph-owner", "")]
    public void Bootstrap_names_normalize_to_coarse_roles(string principal, string role)
    {
        // Names reduce to their role suffix, ignoring case, and the method returns true.
        // "graph-owner" has no known role, so the method returns false and the normalized value is
        // empty.
        Assert.Equal(role.Length > 0, NexusPrincipalResolver.TryNormalizeBootstrapPrincipal(principal, out var normalized));
        Assert.Equal(role, normalized);
    }

    /// <summary>
    /// Traced cases: "production" or "PROD" in either variable means production, and so does a
    /// config profile of Production. An environment value of "prod" still means production when the
    /// config says Development. A Nexus value of "staging" outweighs a Lorrovex value of "prod". In
    /// each case AllowBootstrapPrincipal is the negation of IsProduction.
    /// </summary>
    [Theory]
    [InlineData(null, null, null, false)]
    [InlineData("production", null, null, true)]
    [InlineData(null, "PROD", null, true)]
    [InlineData("staging", "prod", null, false)]
    [InlineData(null, null, "production", true)]
    [InlineData("prod", null, "development", true)]
    public void Deployment_profile_comes_from_config_then_environment(
        string? nexusVariable, string? lorrovexVariable, string? configProfile, bool production)
    {
        // Both variables are process-wide, so they are saved here and restored in finally to keep
        // other tests unaffected.
        var saved = (Environment.GetEnvironmentVariable(NexusDeploymentProfile.EnvironmentVariableName),
            Environment.GetEnvironmentVariable(NexusDeploymentProfile.LorrovexEnvironmentVariableName));
        try
        {
            Environment.SetEnvironmentVariable(NexusDeploymentProfile.EnvironmentVariableName, nexusVariable);
            Environment.SetEnvironmentVariable(NexusDeploymentProfile.LorrovexEnvironmentVariableName, lorrovexVariable);
            var config = configProfile switch
            {
                "production" => new NexusConfig(DeploymentProfile.Production),
                "development" => new NexusConfig(DeploymentProfile.Development),
                _ => null,
            };

            Assert.Equal(production, NexusDeploymentProfile.IsProduction(config));
            Assert.Equal(!production, NexusDeploymentProfile.AllowBootstrapPrincipal(config));
        }
        finally
        {
            Environment.SetEnvironmentVariable(NexusDeploymentProfile.EnvironmentVariableName, saved.Item1);
            Environment.SetEnvironmentVariable(NexusDeploymentProfile.LorrovexEnvironmentVariableName, saved.Item2);
        }
    }
}
