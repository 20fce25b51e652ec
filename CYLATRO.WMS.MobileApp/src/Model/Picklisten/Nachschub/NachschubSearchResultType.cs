namespace CYLATRO.WMS.MobileApp.Model.Picklisten.Nachschub
{
    /// <summary>
    /// Aufrufparameter zur Nachschub Suche, wird vom Client benutzt um die Info-Seite des gefundenen Elements anzuzeigen.
    /// Es werden auch Boxen angezeigt die auf einem Pickwagen gefunden werden von denen, aber nur der Wagen ausgegeben.
    /// Wird hier ein Pickwagen gefunden, verweisen sowohl die Picklisten alsauch Boxpositionslisteneinträge auf den Pickwagen
    /// Also keine Trennung mehr. Das ist schlechter, da mehrfachaufrufe entstehn können, aber sonst werden Pickwagen im offenen Nachschub verdeckt
    /// </summary>
    public enum NachschubSearchResultType
    {
        /// <summary>
        /// Der Aufrufer enthält nur eine Pickliste, nachfragen beim Server ist notwendig
        /// </summary>
        Pickliste = 0,

        /// <summary>
        /// Der Aufrufer übergibt die Boxlist im JSON format, nachfragen beim Server ist nicht notwendig
        /// </summary>
        Pickwagen = 1,

        /// <summary>
        /// Von anderer Stelle angelegte Nachschubboxen.
        /// Der Aufrufer enthält nur eine BoxplatzenBarcode, nachfragen beim Server ist notwendig
        /// </summary>
        Boxenplatz = 2,
    }
}
