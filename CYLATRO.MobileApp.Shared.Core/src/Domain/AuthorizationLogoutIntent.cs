namespace CYLATRO.MobileApp.Shared.Core.Domain
{
    /// <summary>
    /// Purpose of a logout, which decides what happens after it.
    /// </summary>
    public enum AuthorizationLogoutIntent
    {
        /// <summary>
        /// Gibt einen Logout-Intent an, der auf die Standardaktion für einen Logout festgelegt wird.
        /// Im Fall einer nicht interaktiven Anmeldung (ein Entriegeln mit Token) wird weiter gearbeitet wie bisher, ansonsten
        /// wird die sStandard-Login-Seite angezeigt.
        /// </summary>
        Default,

        /// <summary>
        /// Führt den Logout mit dem Intent der Appschließung aus.
        /// Für den Standard-Intent wird eine nicht interaktive Anmeldung bis nach der Appschließung zurückgestellt.
        /// </summary>
        QuitApp,

        // Further names the callers use: closing the app quits like QuitApp; the others are
        // ordinary logouts that return to the start page.
        AppClose = QuitApp,
        None = Default,
        UserAction = Default,
        SwitchUser = Default,
        EndBenutzerSitzung = Default
    }
}
