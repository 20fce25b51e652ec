// Stand-in for the host's CYLATRO.Framework.CQRS mediators and handler discovery.
using System.Reflection;
using System.Runtime.CompilerServices;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using FluentValidation;
using FluentValidation.Results;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace CYLATRO.Framework.CQRS;

public static class CqrsServiceCollectionExtensions
{
    private static readonly Type[] TransientTypes =
    {
        typeof(ICommandHandler<>), typeof(ICommandHandler<,>), typeof(IQueryHandler<,>),
        typeof(ICommandValidator<>), typeof(IQueryValidator<>)
    };

    private static readonly Type[] ScopedTypes = { typeof(ICommandContext<>), typeof(IQueryContext<>) };

    /// <summary>
    /// Registers the mediators and every handler, validator and context found in the calling assembly.
    /// Handlers and validators are transient; a context is scoped, so a validator and the handler of one
    /// dispatch share it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IServiceCollection AddCQRS(this IServiceCollection services)
    {
        return services.AddCQRS(Assembly.GetCallingAssembly());
    }

    public static IServiceCollection AddCQRS(this IServiceCollection services, Assembly assembly)
    {
        services.TryAddSingleton<ICommandsMediator, CommandsMediator>();
        services.TryAddSingleton<IQueriesMediator, QueriesMediator>();

        foreach (Type type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition))
        {
            foreach (Type contract in type.GetInterfaces().Where(i => i.IsGenericType))
            {
                Type definition = contract.GetGenericTypeDefinition();
                if (TransientTypes.Contains(definition))
                {
                    services.TryAddEnumerable(ServiceDescriptor.Transient(contract, type));
                }
                else if (ScopedTypes.Contains(definition))
                {
                    services.TryAddScoped(contract, type);
                }
            }
        }

        return services;
    }
}

internal static class Dispatch
{
    internal static async Task ValidateAsync<TRequest>(IServiceProvider provider, Type validatorDefinition, TRequest request, CancellationToken cancellationToken)
    {
        Type validatorType = validatorDefinition.MakeGenericType(request.GetType());
        var failures = new List<ValidationFailure>();
        foreach (object validator in provider.GetServices(validatorType))
        {
            var task = (Task<ValidationResult>)validatorType.GetMethod("ValidateAsync")!.Invoke(validator, new object[] { request, cancellationToken })!;
            ValidationResult result = await task.ConfigureAwait(false);
            failures.AddRange(result.Errors);
        }

        if (failures.Count > 0)
        {
            throw new ValidationException(failures);
        }
    }

    internal static Task Invoke(object handler, Type handlerType, object request, CancellationToken cancellationToken)
    {
        try
        {
            return (Task)handlerType.GetMethod("HandleAsync")!.Invoke(handler, new[] { request, cancellationToken })!;
        }
        catch (TargetInvocationException e) when (e.InnerException != null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }
    }
}

/// <summary>Each dispatch runs in its own container scope: validators first, then the one handler.</summary>
internal sealed class CommandsMediator : ICommandsMediator
{
    private readonly IServiceScopeFactory _scopeFactory;

    public CommandsMediator(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    public async Task SendAsync(ICommand command, CancellationToken cancellationToken = default)
    {
        using IServiceScope scope = _scopeFactory.CreateScope();
        await Dispatch.ValidateAsync(scope.ServiceProvider, typeof(ICommandValidator<>), command, cancellationToken).ConfigureAwait(false);
        Type handlerType = typeof(ICommandHandler<>).MakeGenericType(command.GetType());
        object handler = scope.ServiceProvider.GetRequiredService(handlerType);
        await Dispatch.Invoke(handler, handlerType, command, cancellationToken).ConfigureAwait(false);
    }

    public async Task<TResult> SendAsync<TResult>(ICommand<TResult> command, CancellationToken cancellationToken = default)
    {
        using IServiceScope scope = _scopeFactory.CreateScope();
        await Dispatch.ValidateAsync(scope.ServiceProvider, typeof(ICommandValidator<>), command, cancellationToken).ConfigureAwait(false);
        Type handlerType = typeof(ICommandHandler<,>).MakeGenericType(command.GetType(), typeof(TResult));
        object handler = scope.ServiceProvider.GetRequiredService(handlerType);
        return await ((Task<TResult>)Dispatch.Invoke(handler, handlerType, command, cancellationToken)).ConfigureAwait(false);
    }
}

internal sealed class QueriesMediator : IQueriesMediator
{
    private readonly IServiceScopeFactory _scopeFactory;

    public QueriesMediator(IServiceScopeFactory scopeFactory)
    {
        _scopeFactory = scopeFactory;
    }

    public async Task<TResult> QueryAsync<TResult>(IQuery<TResult> query, CancellationToken cancellationToken = default)
    {
        using IServiceScope scope = _scopeFactory.CreateScope();
        await Dispatch.ValidateAsync(scope.ServiceProvider, typeof(IQueryValidator<>), query, cancellationToken).ConfigureAwait(false);
        Type handlerType = typeof(IQueryHandler<,>).MakeGenericType(query.GetType(), typeof(TResult));
        object handler = scope.ServiceProvider.GetRequiredService(handlerType);
        return await ((Task<TResult>)Dispatch.Invoke(handler, handlerType, query, cancellationToken)).ConfigureAwait(false);
    }
}
