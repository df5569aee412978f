using System.Reflection;

namespace Lorrovex.Nexus.Abstractions;

/// <summary>
/// Runtime version (build metadata after '+' stripped from assembly <see cref="System.Reflection.AssemblyInformationalVersionAttribute"/>).
/// </summary>
public static class NexusRuntimeVersion
{
    /// <summary>Current release version of the running assembly.</summary>
    public static string Current { get; } = Read();

    private static string Read()
    {
        var assembly = typeof(NexusRuntimeVersion).Assembly;
        var info = assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        if (!string.IsNullOrWhiteSpace(info))
        {
            var plus = info.IndexOf('+', StringComparison.Ordinal);
            return plus > 0 ? info[..plus] : info;
        }

        var version = assembly.GetName().Version;
        return version is null
            ? "0.0.0"
            : $"{version.Major}.{version.Minor}.{version.Build}";
    }
}
