// Stand-in for the host's native point-cloud module (not the module itself): its slice state,
// which the host's part sets, and the three calls the add-in makes.
namespace ZwPCExManaged
{
    public static class ZwPCUtilsManaged
    {
        public static bool SliceOn { get; set; }
        public static double Location { get; set; }
        public static double Thickness { get; set; }
        /// <summary>
        /// The loaded cloud's extent along the slice axis.
        /// </summary>
        public static double ExtentMin { get; set; }
        public static double ExtentMax { get; set; }

        public static bool IsSliceRibbonControlEnabled(ref double dLocation, ref double dThickness)
        {
            dLocation = Location;
            dThickness = Thickness;
            return SliceOn;
        }

        /// <summary>
        /// Moves the slice when the new location lies within the cloud; else leaves it.
        /// </summary>
        public static bool UpdateSliceLocation(double dPrevious, double dCurrent)
        {
            if (dCurrent < ExtentMin || dCurrent > ExtentMax)
            {
                return false;
            }
            Location = dCurrent;
            return true;
        }

        public static bool UpdateSliceThickness(double dPrevious, double dCurrent)
        {
            Thickness = dCurrent;
            return true;
        }
    }
}
