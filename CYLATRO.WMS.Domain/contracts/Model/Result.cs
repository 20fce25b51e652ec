namespace CYLATRO.WMS.Domain.Model;

/// <summary>
/// Outcome of an aggregate rule: success, or the error code and message of the rule that failed.
/// </summary>
public class Result
{
    protected Result(bool isSuccess, string? errorCode, string? errorMessage)
    {
        IsSuccess = isSuccess;
        ErrorCode = errorCode;
        ErrorMessage = errorMessage;
    }

    public bool IsSuccess { get; }

    public string? ErrorCode { get; }

    public string? ErrorMessage { get; }

    public static Result Success() => new Result(true, null, null);

    public static Result Failure(string errorCode, string errorMessage) => new Result(false, errorCode, errorMessage);
}

/// <summary>
/// Outcome that carries a value when it succeeded.
/// </summary>
public sealed class Result<T> : Result
{
    private Result(bool isSuccess, T? value, string? errorCode, string? errorMessage)
        : base(isSuccess, errorCode, errorMessage)
    {
        Value = value;
    }

    public T? Value { get; }

    public static Result<T> Success(T value) => new Result<T>(true, value, null, null);

    public static new Result<T> Failure(string errorCode, string errorMessage) => new Result<T>(false, default, errorCode, errorMessage);

    public static Result<T> From(Result failed) => new Result<T>(false, default, failed.ErrorCode, failed.ErrorMessage);
}

/// <summary>
/// Base of the aggregates: collects the domain events their rules raise until the caller has stored
/// the change and clears them.
/// </summary>
public abstract class AggregateRoot
{
    private readonly List<object> _domainEvents = new List<object>();

    public IReadOnlyCollection<object> DomainEvents => _domainEvents.AsReadOnly();

    protected void AddDomainEvent(object domainEvent) => _domainEvents.Add(domainEvent);

    public void ClearDomainEvents() => _domainEvents.Clear();
}
