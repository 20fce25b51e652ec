/*
 * Pages through LieferantenBestellung entries, ten per page, found by one of three mutually
 * clearing criteria: LieferAvisIdentifier, BestellNr or ArtikelNummern. ClearResult saves a copy
 * of the list before emptying it. HandleRefreshException puts that copy back when a multi-number
 * ArtikelNummern search throws NotFoundException, and otherwise clears the list.
 */
using CYLATRO.WMS.MobileApp.Data.Services;
using CYLATRO.MobileApp.Shared.Core;
using CYLATRO.MobileApp.Shared.Core.Service;
using CYLATRO.MobileApp.Shared.Core.Service.Requests;
using CYLATRO.WMS.MobileApp.Model.Bestellung;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IServiceProvider = CYLATRO.MobileApp.Shared.Core.IServiceProvider;

namespace CYLATRO.WMS.MobileApp.Service.Requests.Wareneingang;

public class OffeneBestellungenServiceRequest : ServiceListRequest<LieferantenBestellung>, IOffeneBestellungenServiceRequest
{
    /// <summary>
    /// Holds the ResultList contents copied by the most recent ClearResult call; only
    /// HandleRefreshException reads it back.
    /// </summary>
    private LieferantenBestellung[] _resultListBeforeRequest;
    private string[] _artikelNummern;
    private string _lieferAvisIdentifier;
    private string _bestellNr;

    public OffeneBestellungenServiceRequest(IServiceProvider serviceProvider)
        : base(serviceProvider)
    {
        IsAppendEnabled = true;
        Limit = 10;
    }

    public string[] ArtikelNummern
    {
        get => _artikelNummern;
        set
        {
            if (Set(ref _artikelNummern, value))
            {
                ParameterChanged();

                // The other criteria are nulled on their fields, bypassing Set, so no
                // ParameterChanged call is made for them.
                _lieferAvisIdentifier = null;
                _bestellNr = null;
            }
        }
    }

    public string LieferAvisIdentifier
    {
        get => _lieferAvisIdentifier;
        set
        {
            if (Set(ref _lieferAvisIdentifier, value))
            {
                ParameterChanged();

                _artikelNummern = null;
                _bestellNr = null;
            }
        }
    }

    public string BestellNr
    {
        get => _bestellNr;
        set
        {
            if (Set(ref _bestellNr, value))
            {
                ParameterChanged();

                _artikelNummern = null;
                _lieferAvisIdentifier = null;
            }
        }
    }

    protected override void ClearResult()
    {
        lock (LockObject)
        {
            _resultListBeforeRequest = new LieferantenBestellung[ResultList.Count];
            ResultList.CopyTo(_resultListBeforeRequest, 0);
        }

        base.ClearResult();
    }

    protected override void HandleRefreshException(Exception e)
    {
        // Only an exception whose runtime type is exactly NotFoundException qualifies. For
        // example, three Artikelnummern and a NotFoundException restore the saved orders, while a
        // single number or a different exception clears the list.
        if (ArtikelNummern?.Length > 1 && e.GetType() == typeof(CYLATRO.MobileApp.Shared.Core.Data.Exceptions.NotFoundException))
        {
            lock (LockObject)
            {
                ResultList.ReplaceRange(_resultListBeforeRequest, true);
            }
        }
        else
        {
            // ClearResult overwrites the saved copy here with the list being cleared.
            ClearResult();
        }

        SetAndInvokeException(e);
    }

    protected override async Task<List<LieferantenBestellung>> FetchListAsync(int offset, int limit)
    {
        var bestellungService = GetService<IBestellungService>();

        if (!string.IsNullOrEmpty(LieferAvisIdentifier))
        {
            return await bestellungService.FindOffeneBestellungenByLieferAvisPaketAsync(CancellationTokenSource.Token, LieferAvisIdentifier, offset, limit);
        }

        if (!string.IsNullOrEmpty(BestellNr))
        {
            return await bestellungService.FindOffeneBestellungenByBestellNrAsync(CancellationTokenSource.Token, BestellNr, offset, limit);
        }

        // The service call is chosen by the first non-empty value in this order:
        // LieferAvisIdentifier, then BestellNr, and otherwise ArtikelNummern. That array is passed
        // as null if unset, or else as a copy made by ToArray.
        return await bestellungService.FindOffeneBestellungenAsync(CancellationTokenSource.Token, offset, limit, ArtikelNummern?.ToArray());
    }
}
