// Stand-in for the CAD host (not the host itself): the helpers the add-in's spinners call.
using System;
using System.Globalization;
using ZwSoft.ZwCAD.ApplicationServices.Core;

namespace ZwSoft.ZwCAD.Internal
{
    public static class TextIPEUtils
    {
        /// <summary>
        /// The number as the host writes it with no units: invariant culture, round-trip digits.
        /// </summary>
        public static string NoUnitsNumberToString(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }

    public static class PropertyInfoBase
    {
        public static int CurrentUnitsPrecision()
        {
            return Convert.ToInt32(Application.GetSystemVariable("LUPREC"), CultureInfo.InvariantCulture);
        }
    }

    public static class Utils
    {
        /// <summary>
        /// Refreshes the host's display; the stand-in has nothing to draw.
        /// </summary>
        public static void SynchZcadDisplay()
        {
        }
    }
}
