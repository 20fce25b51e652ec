/*
 * Client licences: one boolean flag plus a list of MdeLizenz entries.
 */
using System.Collections.Generic;

namespace CYLATRO.WMS.MobileApp.Model.Lizenz;

public class ClientLizenzen
{
    public bool MhdChargenSeriennummernLizenz { get; set; }

    public List<MdeLizenz> ProzessLizenzen { get; set; } 
}
