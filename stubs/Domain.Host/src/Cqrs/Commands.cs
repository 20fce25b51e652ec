// Stand-in for the host's CYLATRO.Framework.CQRS command abstractions (only what CYLATRO.WMS.Domain uses).
using FluentValidation;
using FluentValidation.Results;

namespace CYLATRO.Framework.CQRS.Commands.Abstractions;

/// <summary>A command without a result.</summary>
public interface ICommand
{
}

/// <summary>A command whose handler returns a <typeparamref name="TResult"/>.</summary>
public interface ICommand<TResult>
{
}

public interface ICommandHandler<in TCommand>
{
    Task HandleAsync(TCommand command, CancellationToken cancellationToken = default);
}

public interface ICommandHandler<in TCommand, TResult>
{
    Task<TResult> HandleAsync(TCommand command, CancellationToken cancellationToken = default);
}

/// <summary>Per-dispatch state shared by a command's validators and its handler (one instance per dispatch scope).</summary>
public interface ICommandContext<TCommand>
{
}

/// <summary>Runs before the handler; an invalid result stops the dispatch.</summary>
public interface ICommandValidator<TCommand>
{
    Task<ValidationResult> ValidateAsync(TCommand command, CancellationToken cancellation = default);
}

/// <summary>FluentValidation-based command validator.</summary>
public abstract class FluentValidationCommandValidator<TCommand> : AbstractValidator<TCommand>, ICommandValidator<TCommand>
{
}

/// <summary>Dispatches commands to their handler through the container, validators first.</summary>
public interface ICommandsMediator
{
    Task SendAsync(ICommand command, CancellationToken cancellationToken = default);

    Task<TResult> SendAsync<TResult>(ICommand<TResult> command, CancellationToken cancellationToken = default);
}
