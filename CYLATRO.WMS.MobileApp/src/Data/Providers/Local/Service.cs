/*
 * Base class for the simulated local services: it holds the injected dependencies, resolves the
 * data provider and AutoStore state on each access, and supplies the delayed execution wrapper
 * that derived services run their work through. The generic wrapper waits the data provider's
 * response delay, runs the function, and then walks the result by reflection to rescale its
 * decimal properties. Further helpers match supplier orders against EANs, tracking ids or order
 * numbers, turn null or empty results into NotFoundException, read the current user's rights and
 * options, and gate endpoints by the simulated server version.
 */
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Data.Exceptions;
using CYLATRO.MobileApp.Shared.Core.Localization;
using CYLATRO.MobileApp.Shared.Core.Properties;
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.WMS.MobileApp.Model.Artikel;
using CYLATRO.WMS.MobileApp.Model.AutoStore;
using static CYLATRO.WMS.MobileApp.Model.Berechtigung;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using CYLATRO.WMS.MobileApp.Model.Info;
using CYLATRO.WMS.MobileApp.Model.Result;
using CYLATRO.WMS.MobileApp.Model.Seriennummer;
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;
using CYLATRO.WMS.MobileApp.Model.WarenLagerPlatz;
using CYLATRO.WMS.MobileApp.Service;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using CYLATRO.WMS.MobileApp.Model;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
namespace CYLATRO.WMS.MobileApp.Data.Providers.Local;

public class Service
{
    #region Constructors

    public Service(
        CYLATRO.MobileApp.Shared.Core.IServiceProvider serviceProvider, 
        ISettingsData settingsData, 
        ILocalizationProvider localizationProvider)
    {
        ServiceProvider = serviceProvider ?? throw new ArgumentNullException(nameof(serviceProvider));
        SettingsData = settingsData ?? throw new ArgumentNullException(nameof(settingsData));
        LocalizationProvider = localizationProvider ?? throw new ArgumentNullException(nameof(localizationProvider));
    }

    #endregion

    #region Properties

    protected ISettingsData SettingsData { get; }

    protected ILocalizationProvider LocalizationProvider { get; }

    protected CYLATRO.MobileApp.Shared.Core.IServiceProvider
        ServiceProvider { get; }

    /// <summary>
    /// Resolved from the service provider on every access and never cached, so a replaced
    /// registration takes effect on the next call.
    /// </summary>
    protected IDataProvider? DataProvider => ServiceProvider.GetInstanceOrNull<IDataProvider>();

    protected IAutoStoreState? AutoStoreState => ServiceProvider.GetInstanceOrNull<IAutoStoreState>();

    #endregion

    #region Methods

    #region LocalService

    protected async Task DelayedTaskAsync(CancellationToken cancellationToken, Action action)
    {
        // Task.Delay throws on cancellation before the action runs, so a canceled call leaves the
        // data unchanged.
        await Task.Delay(DataProvider.ResponseDelayInMs, cancellationToken);
        action?.Invoke();
    }

    protected async Task<T> DelayedTaskAsync<T>(CancellationToken cancellationToken, Func<T> function)
    {
        await Task.Delay(DataProvider.ResponseDelayInMs, cancellationToken);
        // A null function returns default without any rescaling.
        if (function is null) return default;
        var result = function.Invoke();
        SimulateDecimalPrecision(result);
        return result;
    }

    /// <summary>
    /// Every EAN must exactly match at least one article that is still short of its ordered
    /// quantity, and an empty EAN array returns true. For example, an article with 5 ordered and 5
    /// delivered is ignored, so an EAN that matches only that article makes the result false.
    /// </summary>
    protected bool BestellungIsOpenAndMatchesAllEans(LieferantenBestellungForFake bestellung, string[] artikelEanArray)
    {
        foreach (var ean in artikelEanArray)
        {
            var artikelMatches = false;
            // wenn Artikelmenge geliefert >= Artikelmenge bestellt --> Artikel ignorieren
            foreach (var a in bestellung.Artikel.Where(a => a.MengeGeliefert < a.Menge))
            {
                if (DataProvider.ArtikelMatchesKeyword(a, ean, InfoSearchMatch.Exact, true))
                {
                    artikelMatches = true;
                }
            }

            if (!artikelMatches)
            {
                return false;
            }
        }

        return true;
    }

    protected bool BestellungIsOpenAndMatchesLieferAvisPaket(LieferantenBestellungForFake bestellung, string query)
    {
        // True if any package in any of the order's notices has exactly this TrackingId.
        return bestellung.Avise.SelectMany(avis => avis.Pakete).Any(p => p.TrackingId == query);
    }

    protected bool BestellungIsOpenAndMatchesBestellNr(LieferantenBestellungForFake bestellung, string bestellNr)
    {
        // string.Equals compares ordinally, so the order number must match exactly, including
        // case.
        return bestellung.BestellNr.Equals(bestellNr);
    }

    protected string CurrentUserName()
    {
        // The current user is the last login name stored for the current mobile server.
        return SettingsData.CurrentMobileServer.LastLoginUserName!;
    }

    [NotNull]
    protected T CheckResult<T>([CanBeNull] T? result)
        where T : class
    {
        // Only IList results can count as empty; any other object is checked only for null.
        if (result is null || (result as IList)?.Count == 0) throw new NotFoundException(LocalizationProvider.Localize("RestClient_Error_NotFound"));
        return result;
    }

    #endregion
    
    #region UserService

    protected bool HasRecht(MobileRechtKey recht)
    {
        // Rights are matched by comparing their Key with the enum value cast to int.
        return DataProvider.GetBenutzerRechte(CurrentUserName()).Any(b => b.Key == (int) recht);
    }

    protected BenutzerForFake? GetCurrentUser()
    {
        return DataProvider.GetUser(CurrentUserName());
    }

    protected ClientWarenLagerOptions GetOptions()
    {
        return GetCurrentUser().Options;
    }

    #endregion

    protected void ThrowEndpointDoesNotExistException()
    {
        throw new DataProviderException("Endpunkt existiert nicht");
    }

    /// <summary>
    /// Throws only when the simulated server version is below the given minimum; at or above it,
    /// the method returns normally.
    /// </summary>
    protected void ThrowEndpointDoesNotExistException(ServerVersionStatus minServerVersionStatus)
    {
        if (DataProvider.ServerVersionStatus < minServerVersionStatus) ThrowEndpointDoesNotExistException();
    }

    #endregion

    #region Test Helper Methods

    /// <summary>
    /// Diese Methode wird nur zum Testen benötigt
    /// -> CYLATRO.MobileApp.Shared.Core.Data.Serialization.DataManager.DecimalToJsonString(decimal input, Newtonsoft.Json.JsonWriter writer)
    /// wirft eine OverflowException für Dezimalwerte welche größer als fünf Stellen sind.
    /// </summary>
    /// <param name="obj">Entspricht dem Objekt welches dynamisch auf Property Decimal gestestet wird.</param>
    /// <param name="visitedObjects">Entspricht der bereits besuchten Objekte.</param>
    private void SimulateDecimalPrecision(object? obj, HashSet<object>? visitedObjects = null)
    {
        if(obj is null) return;
        HashSet<object> visited = visitedObjects ?? new HashSet<object>();
        // Cycle guard: each object is processed at most once per walk, so references between
        // parent and child objects do not recurse forever.
        if (visited.Contains(obj)) return;
        visited.Add(obj);

        Type type = obj.GetType();
        // A string is not excluded here; it is walked as its characters, and each character stops
        // at this check because char is primitive.
        if (type.IsPrimitive || type == typeof(DateTime) || type == typeof(byte[])) return;
        // The items of a collection are walked first, and then the collection's own public
        // properties are processed below as well.
        if (obj is IEnumerable enumerable)
        {
            foreach (var item in enumerable)
            {
                SimulateDecimalPrecision(item, visited);
            }
        }

        // For a type whose name ends in ForFake, properties declared on that type itself are
        // skipped, so only inherited properties are rescaled or walked.
        var isForFake = type.Name.EndsWith("ForFake");  
        foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))  
        {  
            try  
            {
                // Auslassen wenn ForFake und DeclaringType gleich Typ von Obj ist
                if (isForFake && property.DeclaringType == type) continue; 

                // Setzen wenn property write und property is decimal
                if (property.CanWrite && property.PropertyType == typeof(decimal))  
                {  
                    decimal value = (decimal)property.GetValue(obj);
                    // Decimal multiplication adds the scales of its operands, so multiplying by
                    // 1.0m adds one decimal place without changing the value: 2.5m becomes 2.50m,
                    // and each pass over the same object adds one more.
                    value *= 1.0m;
                    property.SetValue(obj, value);  
                }  
                // Lesen und für jeden dynamischen Objekt dieser Methode übergeben.
                else if(property.CanRead) 
                {  
                    // An indexed property throws here because no index is passed; the catch below
                    // skips it.
                    object value = property.GetValue(obj);  
                    SimulateDecimalPrecision(value, visited);  
                }
            }  
            // Wenn bspw. Get Fehler wirft ignorieren.
            catch  
            {  
                // Einige Eigenschaften können Ausnahmen auslösen, wenn sie den Fetcher oder andere Eigenschaften
                // auf unerwartete Weise aufrufen. Diese überspringen wir einfach.  
            }  
        }
    }

    #endregion
}
