namespace Lorrovex.Nexus.Domain.MVP;

/// <summary>Outcome of a vector service call: a <typeparamref name="TValue"/> or a <typeparamref name="TError"/>.</summary>
public sealed record Result<TValue, TError>;

/// <summary>Error of a vector service call.</summary>
public sealed record NexusError;

/// <summary>Success without a value.</summary>
public readonly record struct UnitResult;

/// <summary>An actor that answers each <typeparamref name="TRequest"/> with a <typeparamref name="TResponse"/>.</summary>
public interface IActor<TRequest, TResponse>;
