/*
 * Fills the local data provider's in-memory user list with a fixed set of fake users, then
 * attaches options to every user in that list by asking GetOptionenForUser for each one.
 */
using System;
using System.Collections.Generic;
using CYLATRO.WMS.MobileApp.Model.Benutzer;
using DateTime = System.DateTime;
using CYLATRO.WMS.MobileApp.Data.Providers;
using CYLATRO.WMS.MobileApp.Model.Inventur;
using CYLATRO.WMS.MobileApp.Model.Retoure;

namespace CYLATRO.WMS.MobileApp.Data.Providers.Local
{
    public partial class DataProvider : IDataProvider
    {
        #region User

        /// <summary>
        /// Being virtual, a derived provider can override it to seed a different set of users.
        /// </summary>
        protected virtual void InitializeUsers()
        {
            // A new list is assigned rather than the old one cleared, so calling this again drops
            // all earlier users and their options, while any code still holding the old list keeps
            // seeing its old contents.
            Users = new List<BenutzerForFake>();
            // Each entry pairs a distinct login name with a display name, and entries are added in
            // this order.
            Users.Add(new BenutzerForFake() { Key = 1, LoginName = "admin", Name = "Admin" });
            Users.Add(new BenutzerForFake() { Key = 2, LoginName = "ohneRechte", Name = "OhneRechte" });
            Users.Add(new BenutzerForFake() { Key = 3, LoginName = "ohneMhdLizenz", Name = "OhneMhdLizenz" });
            Users.Add(new BenutzerForFake() { Key = 4, LoginName = "kommentarPflicht", Name = "KommentarPflicht" });
            Users.Add(new BenutzerForFake() { Key = 5, LoginName = "bestaetigen", Name = "Bestaetigen" });
            Users.Add(new BenutzerForFake() { Key = 6, LoginName = "versandBoxenMitRoKo", Name = "VersandBoxenMitRoKo" });
            Users.Add(new BenutzerForFake() { Key = 7, LoginName = "basisRechte", Name = "BasisRechte" });
            Users.Add(new BenutzerForFake() { Key = 8, LoginName = "nurDirektUmlagern", Name = "NurDirektUmlagern" });
            Users.Add(new BenutzerForFake() { Key = 9, LoginName = "nurStreckenlager", Name = "NurStreckenlager" });
            Users.Add(new BenutzerForFake() { Key = 10, LoginName = "weEkEingabe", Name = "WeEkEingabe" });
            Users.Add(new BenutzerForFake() { Key = 11, LoginName = "keineWorkflows", Name = "KeineWorkflows" });
            Users.Add(new BenutzerForFake() { Key = 12, LoginName = "pickenOhneScan", Name = "PickenOhneScan" });
            Users.Add(new BenutzerForFake() { Key = 13, LoginName = "zusammenfassen", Name = "Zusammenfassen" });
            Users.Add(new BenutzerForFake() { Key = 14, LoginName = "autostore", Name = "AutoStore" });
            Users.Add(new BenutzerForFake() { Key = 15, LoginName = "hinweise", Name = "Hinweise" });
            Users.Add(new BenutzerForFake() { Key = 15, LoginName = "laufendeInventur", Name = "LaufendeInventur" });
            Users.Add(new BenutzerForFake() { Key = 15, LoginName = "sortenreinEinlagern", Name = "SortenreinEinlagern" });

            // Options are attached only after the whole list is built, so each user is fully
            // populated before GetOptionenForUser sees it.
            foreach (BenutzerForFake b in Users)
            {
                // Whatever the user's Options held before is replaced by this result.
                b.Options = GetOptionenForUser(b);
            }
        }

        #endregion
    }
}
