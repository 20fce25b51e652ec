namespace CYLATRO.WMS.MobileApp.Model.AutoStore
{
    public enum AutoStoreBinMode
    {
        /// <summary>
        /// default(AutoStoreBinMode) is ImGrid, not the initial state AusserhalbDesSystems, so an
        /// unset value reads as being on the grid.
        /// </summary>
        ImGrid = 0, // on the grid, can be picked
        Vorbereitet = 1, // ready to be picked
        ImPort = 2, // in port, is being worked on
        ImRoboter = 3, // in robot, ongoing
        Offen = 4, // open to insertion
        Geschlossen = 5, // closed, no insertion
        AusserhalbDesSystems = 6, // outside of AutoStore follower system, this is the initial state
        Prognose = 7, // Verschieberobotor ist dabei der Box bereits die Quellposition für eine zukünftigen Aktion zu geben --> mit WithBins API prognostizieren
    }
}
