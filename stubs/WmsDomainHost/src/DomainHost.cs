// Example server host for CYLATRO.WMS.Domain: does the host's part and no more. It registers the host framework
// stand-in and the in-memory data layer, configures the module, builds the container, starts the module and
// sends requests through the mediators.
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Domain.Host;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain;
using CYLATRO.WMS.Domain.Contracts.Exceptions;
using CYLATRO.WMS.Domain.Data.InMemory;
using FluentValidation;
using Microsoft.Extensions.DependencyInjection;

namespace WmsDomainHost;

public sealed class DomainHost
{
    public const int WarehouseId = 1;

    public const string Refused = "refused: ";

    public const string Failed = "failed: ";

    /// <summary>Keys are written as their number, enums by name, and property names match without regard to case.</summary>
    private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
    {
        PropertyNameCaseInsensitive = true,
        Converters = { new KeyConverterFactory(), new MayConverterFactory(), new JsonStringEnumConverter() }
    };

    private readonly IServiceProvider _provider;

    /// <summary>Starts the module on a data set holding one warehouse and the master data the examples use.</summary>
    public DomainHost()
    {
        Data.AddWarehouse(WarehouseId);
        Data.AddBinLocationType(1, "Standard");
        Data.AddZoneType(1, "Kommissionierung");
        Data.AddShippingBoxType(1, "Karton");
        Data.SetSsccNumberConfiguration(1, WarehouseId, new SsccNumberConfiguration { IsValid = true, ExtensionDigit = 3, GlnBaseNumber = "4012345" });
        Data.AddPicklist(new PicklistRecord { kPickliste = 1, cPicklisteNr = "PL-1001", kAuftrag = 5001, AnzahlAuftraege = 1, WarehouseId = WarehouseId, PickingTrolley = "WAGEN-01" });

        var registrar = new TypeRegistrar();
        registrar.AddHostFramework();
        registrar.AddInMemoryDataLayer(Data);

        var module = new WmsDomainModule();
        module.Configure(registrar);
        _provider = registrar.BuildServiceProvider();
        DiContainer.Initialize(_provider);
        module.Startup(new InstanceResolver(_provider));
    }

    public InMemoryWarehouseData Data { get; } = new InMemoryWarehouseData();

    /// <summary>Reads a command or query of the module, named by its type name, from its JSON arguments.</summary>
    public static object ReadRequest(string typeName, string json)
    {
        Type type = typeof(WmsDomainModule).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && ResultContract(t) != null)
                    ?? throw new ArgumentException($"The module has no command or query named '{typeName}'.");
        return JsonSerializer.Deserialize(json, type, JsonOptions) ?? throw new ArgumentException($"No arguments given for '{typeName}'.");
    }

    /// <summary>
    /// Sends the request and answers with its result as JSON ("done" for a command without one), with why it was
    /// refused (a validation failure or an exception of the module), or with the failure of anything else.
    /// </summary>
    public async Task<string> RunAsync(object request)
    {
        try
        {
            object result = await SendAsync(request);
            return result == null && request is ICommand ? "done" : JsonSerializer.Serialize(result, JsonOptions);
        }
        catch (ValidationException e)
        {
            return Refused + string.Join("; ", e.Errors.Select(f => f.ErrorCode + " " + f.ErrorMessage));
        }
        catch (Exception e) when (e.GetType().Assembly == typeof(WmsDomainModule).Assembly)
        {
            // The module's own exceptions name the rule that refused the request.
            return Refused + ((e as WmsDomainException)?.ErrorCode ?? e.GetType().Name + ": " + e.Message);
        }
        catch (Exception e)
        {
            return Failed + e.GetType().Name + ": " + e.Message;
        }
    }

    private async Task<object> SendAsync(object request)
    {
        if (request is ICommand command)
        {
            await _provider.GetRequiredService<ICommandsMediator>().SendAsync(command);
            return null;
        }

        Type contract = ResultContract(request.GetType());
        Type resultType = contract.GetGenericArguments()[0];
        object mediator;
        MethodInfo send;
        if (contract.GetGenericTypeDefinition() == typeof(ICommand<>))
        {
            mediator = _provider.GetRequiredService<ICommandsMediator>();
            send = typeof(ICommandsMediator).GetMethods().Single(m => m.Name == nameof(ICommandsMediator.SendAsync) && m.IsGenericMethodDefinition);
        }
        else
        {
            mediator = _provider.GetRequiredService<IQueriesMediator>();
            send = typeof(IQueriesMediator).GetMethod(nameof(IQueriesMediator.QueryAsync));
        }

        var task = (Task)send.MakeGenericMethod(resultType).Invoke(mediator, new[] { request, CancellationToken.None });
        await task;
        return task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task);
    }

    /// <summary>ICommand itself, ICommand&lt;TResult&gt; or IQuery&lt;TResult&gt; of a request type; null for any other type.</summary>
    private static Type ResultContract(Type type)
    {
        if (!type.IsClass || type.IsAbstract)
        {
            return null;
        }

        if (typeof(ICommand).IsAssignableFrom(type))
        {
            return typeof(ICommand);
        }

        return type.GetInterfaces().FirstOrDefault(i => i.IsGenericType
                                                        && (i.GetGenericTypeDefinition() == typeof(ICommand<>) || i.GetGenericTypeDefinition() == typeof(IQuery<>)));
    }

    private sealed class KeyConverterFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeof(KeyBase).IsAssignableFrom(typeToConvert) && !typeToConvert.IsAbstract;

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(KeyConverter<>).MakeGenericType(typeToConvert));
    }

    /// <summary>A key as its number; every key type has a constructor taking it.</summary>
    private sealed class KeyConverter<TKey> : JsonConverter<TKey> where TKey : KeyBase
    {
        public override TKey Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            (TKey)Activator.CreateInstance(typeof(TKey), reader.GetInt32());

        public override void Write(Utf8JsonWriter writer, TKey value, JsonSerializerOptions options) => writer.WriteNumberValue(value.GetIdentifier());
    }

    private sealed class MayConverterFactory : JsonConverterFactory
    {
        public override bool CanConvert(Type typeToConvert) => typeToConvert.IsGenericType && typeToConvert.GetGenericTypeDefinition() == typeof(May<>);

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(MayConverter<>).MakeGenericType(typeToConvert.GetGenericArguments()));
    }

    /// <summary>A value that may be absent as the value itself, or null for none.</summary>
    private sealed class MayConverter<T> : JsonConverter<May<T>>
    {
        public override May<T> Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
            new May<T>(JsonSerializer.Deserialize<T>(ref reader, options));

        public override void Write(Utf8JsonWriter writer, May<T> value, JsonSerializerOptions options) =>
            JsonSerializer.Serialize(writer, value.Else(default), options);
    }
}
