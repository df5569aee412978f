/*
 * Decides whether the process runs in production, first from a config's DeploymentProfile and
 * otherwise from environment variables. Bootstrap principals are allowed exactly when it is not
 * production.
 */
using System;
using Lorrovex.Nexus.Config.FSharp;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>Resolves Nexus deployment profile from config and environment.</summary>
public static class NexusDeploymentProfile
{
    public const string EnvironmentVariableName = "NEXUS_DEPLOYMENT_PROFILE";
    public const string LorrovexEnvironmentVariableName = "LORROVEX_DEPLOYMENT_PROFILE";

    public static bool IsProduction(NexusConfig? config = null)
    {
        if (config?.DeploymentProfile is not null
            && config.DeploymentProfile.Equals(DeploymentProfile.Production))
        {
            return true;
        }

        // The Lorrovex variable is read only when the Nexus one is unset, so a Nexus variable that
        // is set but empty does not fall back to it. A non-production config profile still lets
        // either variable force production.
        var env = Environment.GetEnvironmentVariable(EnvironmentVariableName)
                  ?? Environment.GetEnvironmentVariable(LorrovexEnvironmentVariableName);
        return string.Equals(env, "production", StringComparison.OrdinalIgnoreCase)
               || string.Equals(env, "prod", StringComparison.OrdinalIgnoreCase);
    }

    public static bool AllowBootstrapPrincipal(NexusConfig? config = null) => !IsProduction(config);
}
