namespace CYLATRO.MobileApp.Shared.Core.Service
{
    /// <summary>
    /// Stellt die Applikationslogik kapselnde Hilfsfunktionen zur Verfügung für den BluetoothKontroller (Browser Scan).
    /// </summary>
    public interface IBluetoothControllerService
    {
        /// <summary>
        /// BluetoothKontroller starten.
        /// </summary>
        void Start();

        /// <summary>
        /// App geht in Standby (verkleinern der App)
        /// </summary>
        void Sleep();

        /// <summary>
        /// App wacht auf (vergrößern der App)
        /// </summary>
        void Resume();

        /// <summary>
        /// Hilfsfunktion die die Einstellungsseite anzeigt (z.B. zum Verbinden von Geräten).
        /// </summary>
        void OpenSettings();
    }
}
