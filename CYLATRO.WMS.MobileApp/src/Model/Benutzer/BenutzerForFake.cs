/*
 * User variant that also carries a ClientWarenLagerOptions instance in Options.
 */
using CYLATRO.WMS.MobileApp.Model.WarenLager.Options;

namespace CYLATRO.WMS.MobileApp.Model.Benutzer;

public class BenutzerForFake : Benutzer
{
    public ClientWarenLagerOptions Options { get; set; }
}
