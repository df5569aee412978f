namespace Lorrovex.Nexus.Config.FSharp

/// Where a Nexus deployment runs; Production forbids the bootstrap principal.
type DeploymentProfile =
    | Development
    | Production

/// Nexus configuration read by the C# services.
type NexusConfig = { DeploymentProfile: DeploymentProfile }
