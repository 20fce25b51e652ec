namespace CYLATRO.WMS.Mobile.Contracts.TransferObjects.AutoStore
{
    /// <summary>
    /// Typ eines AutoStore-Bin (Gitterbox)
    /// </summary>
    public enum MobileAutoStoreBinMode
    {
        /// <summary>
        /// Im Gitter
        /// </summary>
        ImGrid,

        /// <summary>
        /// Abholbereit (Workspace)
        /// </summary>
        Vorbereitet,

        /// <summary>
        /// Am Ablageplatz (Port)
        /// </summary>
        ImPort,

        /// <summary>
        /// Am Roboterarm
        /// </summary>
        ImRoboter,

        /// <summary>
        /// Box ist am Port offen
        /// </summary>
        Offen,

        /// <summary>
        /// Box ist am Port geschlossen
        /// </summary>
        Geschlossen,

        /// <summary>
        /// Box wurde entnommen (Keine weitere Anforderung zu erwarten)
        /// </summary>
        AusserhalbDesSystems,

        /// <summary>
        /// Box ist noch nicht im Gitter, wird gerade bewegt. Anforderungen im Port dürfen erfolgen. Start-Koordinate der Bewegung ist verfügbar.
        /// </summary>
        Prognose
    }
}
