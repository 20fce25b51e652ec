// Example server host for CYLATRO.WMS.Domain: does the host's part and no more. It registers the host framework
// stand-in and the in-memory data layer, configures the module, builds the container, starts the module and
// sends requests through the mediators, or calls the services the module registers.
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.Json;
using System.Text.Json.Serialization;
using CYLATRO.Data.Contracts.Keys;
using CYLATRO.Data.Contracts.TransferObjects.WMS;
using CYLATRO.Domain.Host;
using CYLATRO.Framework.CQRS.Commands.Abstractions;
using CYLATRO.Framework.CQRS.Queries.Abstractions;
using CYLATRO.Infrastructure.Ioc;
using CYLATRO.Shared.Patterns.Maybe;
using CYLATRO.WMS.Domain;
using CYLATRO.WMS.Domain.Contracts.EmployeeLocationHistory.Models;
using CYLATRO.WMS.Domain.Contracts.Exceptions;
using CYLATRO.WMS.Domain.Contracts.Shipment.Packages;
using CYLATRO.WMS.Domain.Contracts.Shipment.WeightCalculation.Domain;
using CYLATRO.WMS.Domain.Data.InMemory;
using CYLATRO.WMS.Domain.Shipment.PackageCompletion.Dtos;
using CYLATRO.WMS.Domain.Shipment.Packages.Domain;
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

    /// <summary>Arguments typed by an interface of the module are read as the class that implements it.</summary>
    private static readonly JsonSerializerOptions ArgumentOptions = new JsonSerializerOptions(JsonOptions)
    {
        Converters = { new PackageContainerConverter(), new InterfaceConverterFactory() }
    };

    private readonly IServiceProvider _provider;

    private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

    /// <summary>Starts the module on a data set holding one warehouse and the master and transaction data the examples use.</summary>
    public DomainHost()
    {
        Data.AddWarehouse(WarehouseId, "Hauptlager", options: new WarehouseOptions(IsMhdActive: true, IsChargeActive: true, UseScannerInGoodsReceipt: true));
        Data.AddBinLocationType(1, "Standard");
        Data.AddZoneType(1, "Kommissionierung");
        Data.AddShippingBoxType(1, "Karton");
        Data.SetSsccNumberConfiguration(1, WarehouseId, new SsccNumberConfiguration { IsValid = true, ExtensionDigit = 3, GlnBaseNumber = "4012345" });
        Data.AddPicklist(new PicklistRecord { kPickliste = 1, cPicklisteNr = "PL-1001", kAuftrag = 5001, AnzahlAuftraege = 1, WarehouseId = WarehouseId, PickingTrolley = "WAGEN-01" });
        SeedExampleRows();

        var registrar = new TypeRegistrar();
        registrar.AddHostFramework();
        registrar.AddInMemoryDataLayer(Data);
        registrar.AddRequestContext(new RequestContext(Data, WarehouseId, 1, "admin", "PC-WE-01"));

        var module = new WmsDomainModule();
        module.Configure(registrar);
        _provider = registrar.BuildServiceProvider();
        DiContainer.Initialize(_provider);
        module.Startup(new InstanceResolver(_provider));
    }

    public InMemoryWarehouseData Data { get; } = new InMemoryWarehouseData();

    public IServiceProvider Services => _provider;

    /// <summary>
    /// What no command writes: places 101-104 with stock (103 in the automatic storage, 104 for goods receipt), their movements,
    /// order 5001 on pick list 1 (one position picked today), its shipment 1 (package 100001), a registered return, inventory 1,
    /// and where two employees were seen.
    /// </summary>
    private void SeedExampleRows()
    {
        foreach ((int id, string name, WarenlagerPlatzTyp kind) in new[] { (101, "L-01-01", WarenlagerPlatzTyp.Standard), (102, "L-01-02", WarenlagerPlatzTyp.Standard),
                     (103, "AS-01", WarenlagerPlatzTyp.Auto), (104, "WE-01", WarenlagerPlatzTyp.Standard) })
        {
            Data.AddBinLocation(new BinLocationRecord { BinLocationId = new WarenLagerPlatzKey(id), WarehouseId = new WarenlagerKey(WarehouseId), Name = name, Type = 1,
                PlatzTyp = kind, Capacity = 100, HasAvailableStock = id != 104 });
        }

        Data.Add(new WorkstationRecord("PC-WE-01", 104, 104));
        Data.Add(new ArticleRecord(1, "10001", "Schrauben M4 (100 Stk.)", 0.5m, 0.45m, 10, 6, 4));
        Data.Add(new ArticleRecord(2, "10002", "Duebel 6 mm (50 Stk.)", 0, 0.3m, 8, 5, 3));
        Data.Add(new ArticleRecord(3, "90001", "Karton S", 0.2m, 0.2m, 30, 20, 15));
        Data.Add(new StockRecord(101, 1, 35, "CH-01", BestBeforeDate: new DateTime(2027, 6, 30)));
        Data.Add(new StockRecord(101, 2, 12.5m));
        Data.Add(new StockRecord(102, 1, 10, "CH-02", BestBeforeDate: new DateTime(2026, 3, 31)));
        Data.Add(new StockRecord(103, 2, 30));
        Data.Add(new StockMovementRecord(new DateTime(2025, 1, 14, 9, 0, 0), new ArtikelKey(1), new WarenLagerPlatzKey(104), new WarenLagerPlatzKey(101), 50));
        Data.Add(new StockMovementRecord(new DateTime(2025, 1, 14, 9, 30, 0), new ArtikelKey(2), new WarenLagerPlatzKey(104), new WarenLagerPlatzKey(103), 30));
        Data.Add(new StockMovementRecord(new DateTime(2025, 1, 15, 11, 0, 0), new ArtikelKey(1), new WarenLagerPlatzKey(101), new WarenLagerPlatzKey(102), 10));
        Data.Add(new InventoryBinRecord(1, 101));
        Data.Add(new InventoryBinRecord(1, 103));
        Data.Add(new AutomatikLagerConfigRecord(WarehouseId, "AutoStore"));

        Data.Add(new OrderRecord(5001, "AU-5001", WarehouseId, "Bitte vor 12 Uhr liefern", "Stammkunde"));
        Data.Add(new OrderPositionRecord(5001, 1, 5));
        Data.Add(new OrderPositionRecord(5001, 2, 2));
        Data.Add(new OrderRecord(5002, "AU-5002", WarehouseId));
        Data.Add(new OrderPositionRecord(5002, 2, 4));
        Data.Add(new PicklistTemplateRecord(1, "Standard", WarehouseId));
        Data.Add(new PickPositionRecord(1, 1, 5001, 1, 101, 5, 5, DateTimeOffset.Now));
        Data.Add(new PickPositionRecord(2, 1, 5001, 2, 103, 2));

        Data.Add(new ShippingMethodRecord(1, "DHL Paket", WeightObligation.Recorded, TrackingIdEingabePflicht: 1, TrackingIdVon: 1, TrackingIdBis: 20));
        Data.Add(new ShippingMethodRecord(2, "Spedition", WeightObligation.Fixed));
        Data.Add(new PackagingRecord(1, 3, 1));
        Data.Add(new CountryRecord("DE", "Deutschland"));
        Data.Add(new CountryRecord("AT", "Oesterreich"));
        Data.Add(new ShipmentRecord(1, 5001, 7001, 1, 1, 2.7m, 1, "admin", new DateTime(2025, 1, 15, 10, 0, 0)));
        Data.Add(new ShipmentItemRecord(1, 1, 5));
        Data.Add(new DeliveryNotePositionRecord(7001, 1, 5));
        Data.Add(new DeliveryNotePositionRecord(7001, 2, 2));
        Data.Add(new PackageIdentDto { PackageIdDataKey = 1, AuftragKey = new VerkaufAuftragKey(5001), PackageId = "100001", VersandKey = 1, PackageState = 1 });
        Data.Add(new ReturnRecord(1));

        Data.Add(new ActivityTypeDto { Id = 1, Name = "Kommissionierung" });
        Data.Add(new ActivityTypeDto { Id = 2, Name = "Einlagerung" });
        Data.Add(new EmployeeLocationRecord(1, "admin", WarehouseId, new WarenLagerPlatzKey(101), 1, new DateTime(2025, 1, 15, 8, 0, 0)));
        Data.Add(new EmployeeLocationRecord(1, "admin", WarehouseId, new WarenLagerPlatzKey(102), 1, new DateTime(2025, 1, 15, 9, 0, 0)));
        Data.Add(new EmployeeLocationRecord(2, "lager1", WarehouseId, new WarenLagerPlatzKey(103), 2, new DateTime(2025, 1, 15, 8, 30, 0)));
    }

    /// <summary>
    /// Reads a command or query of the module, named by its type name, from its JSON arguments; or a call of a service,
    /// named as IServiceName.MethodName, with its arguments by name.
    /// </summary>
    public static object ReadRequest(string typeName, string json)
    {
        if (typeName.Contains('.'))
        {
            return ReadServiceCall(typeName, json);
        }

        Type type = typeof(WmsDomainModule).Assembly.GetTypes().FirstOrDefault(t => t.Name == typeName && ResultContract(t) != null)
                    ?? throw new ArgumentException($"The module has no command or query named '{typeName}'.");
        return JsonSerializer.Deserialize(json, type, JsonOptions) ?? throw new ArgumentException($"No arguments given for '{typeName}'.");
    }

    /// <summary>A call of a method of a service the module registers, with its arguments.</summary>
    public sealed record ServiceCall(Type Service, MethodInfo Method, object[] Arguments);

    /// <summary>
    /// Takes the overload that has a parameter for every argument given and is given every parameter without a default;
    /// a cancellation token needs none.
    /// </summary>
    private static ServiceCall ReadServiceCall(string name, string json)
    {
        string[] parts = name.Split('.', 2);
        Type service = typeof(WmsDomainModule).Assembly.GetTypes().FirstOrDefault(t => t.IsInterface && t.Name == parts[0])
                       ?? throw new ArgumentException($"The module has no service named '{parts[0]}'.");
        Dictionary<string, JsonElement> given = JsonDocument.Parse(json).RootElement.EnumerateObject().ToDictionary(p => p.Name, p => p.Value, StringComparer.OrdinalIgnoreCase);
        MethodInfo method = service.GetMethods()
                                .OrderBy(m => m.GetParameters().Length)
                                .FirstOrDefault(m => m.Name == parts[1]
                                                     && given.Keys.All(k => m.GetParameters().Any(p => k.Equals(p.Name, StringComparison.OrdinalIgnoreCase)))
                                                     && m.GetParameters().All(p => given.ContainsKey(p.Name) || p.HasDefaultValue || p.ParameterType == typeof(CancellationToken)))
                            ?? throw new ArgumentException($"{parts[0]} has no method '{parts[1]}' taking {json}.");
        object[] arguments = method.GetParameters()
            .Select(p => given.TryGetValue(p.Name, out JsonElement value) ? value.Deserialize(p.ParameterType, ArgumentOptions) : p.HasDefaultValue ? p.DefaultValue : CancellationToken.None)
            .ToArray();
        return new ServiceCall(service, method, arguments);
    }

    /// <summary>
    /// Sends the request, or calls the service, and answers with its result as JSON, written as its declared type ("done"
    /// for a command or method without one, or that returns the service itself), with why it was refused (a validation
    /// failure, an exception of the module, or an argument a service refuses), or with the failure of anything else.
    /// </summary>
    public async Task<string> RunAsync(object request)
    {
        try
        {
            object result = await (request is ServiceCall call ? CallAsync(call) : SendAsync(request));
            Type resultType = ResultType(request);
            return resultType == null || (request is ServiceCall c && result == _services[c.Service]) ? "done" : JsonSerializer.Serialize(result, resultType, JsonOptions);
        }
        catch (ValidationException e)
        {
            return Refused + string.Join("; ", e.Errors.Select(f => f.ErrorCode + " " + f.ErrorMessage));
        }
        catch (ArgumentException e) when (request is ServiceCall)
        {
            return Refused + e.GetType().Name + ": " + e.Message.ReplaceLineEndings(" ");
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

    /// <summary>The service is resolved once per run, so later calls reach the same instance, as they would for a caller holding it.</summary>
    private async Task<object> CallAsync(ServiceCall call)
    {
        if (!_services.TryGetValue(call.Service, out object service))
        {
            _services[call.Service] = service = _provider.GetRequiredService(call.Service);
        }

        object result;
        try
        {
            result = call.Method.Invoke(service, call.Arguments);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            throw;
        }

        if (result is Task task)
        {
            await task;
            result = call.Method.ReturnType.IsGenericType ? task.GetType().GetProperty(nameof(Task<object>.Result)).GetValue(task) : null;
        }

        return result;
    }

    /// <summary>The declared type of a request's result; null for a command or a method that has none.</summary>
    private static Type ResultType(object request)
    {
        Type type = request is ServiceCall call ? call.Method.ReturnType : ResultContract(request.GetType());
        if (type.IsGenericType && (request is not ServiceCall || type.GetGenericTypeDefinition() == typeof(Task<>)))
        {
            return type.GetGenericArguments()[0];
        }

        return type == typeof(void) || type == typeof(Task) || type == typeof(ICommand) ? null : type;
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

    /// <summary>A package as its own fields, its package id ("PackageId") and its content lines ("Items"), added as the module adds them.</summary>
    private sealed class PackageContainerConverter : JsonConverter<IPackageContainer>
    {
        public override IPackageContainer Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            JsonElement json = JsonElement.ParseValue(ref reader);
            PackageContainer package = json.Deserialize<PackageContainer>(options);
            package.PackageIdentModel.PackageId = json.TryGetProperty("PackageId", out JsonElement id) ? id.GetString() : string.Empty;
            return package.AddContentItems(json.TryGetProperty("Items", out JsonElement items) ? items.Deserialize<List<IPackageContentItem>>(options) : []);
        }

        public override void Write(Utf8JsonWriter writer, IPackageContainer value, JsonSerializerOptions options) => throw new NotSupportedException();
    }

    /// <summary>An interface of the module is read as the module's class that implements it, else as the data layer's.</summary>
    private sealed class InterfaceConverterFactory : JsonConverterFactory
    {
        private static Type Implementation(Type type) => new[] { typeof(WmsDomainModule).Assembly, typeof(InMemoryWarehouseData).Assembly }
            .SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t));

        public override bool CanConvert(Type typeToConvert) =>
            typeToConvert.IsInterface && typeToConvert.Assembly == typeof(WmsDomainModule).Assembly && Implementation(typeToConvert) != null;

        public override JsonConverter CreateConverter(Type typeToConvert, JsonSerializerOptions options) =>
            (JsonConverter)Activator.CreateInstance(typeof(InterfaceConverter<>).MakeGenericType(typeToConvert), Implementation(typeToConvert));
    }

    private sealed class InterfaceConverter<T>(Type implementation) : JsonConverter<T>
    {
        public override T Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => (T)JsonSerializer.Deserialize(ref reader, implementation, options);

        public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions options) => throw new NotSupportedException();
    }
}
