/*
 * Keyed delivery notice whose package list is created on first read, so it is never returned as
 * null.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.LieferAvis;

public class LieferAvisForFake : KeyObject
{
    private List<LieferAvisPaketForFake> _pakete;

    public List<LieferAvisPaketForFake> Pakete
    {
        get => _pakete ?? (_pakete = new List<LieferAvisPaketForFake>());
        set => _pakete = value;
    }
}
