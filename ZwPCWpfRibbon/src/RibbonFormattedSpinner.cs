/*
 * A ribbon spinner that shows doubles with the current units precision. It parses typed text back
 * into a double, accepting either the local decimal separator or a point.
 */
using System;
using System.Linq;
using System.Windows;
using System.Globalization;
using System.Runtime.CompilerServices;
using ZwSoft.ZwCAD.Windows.Data;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Internal;

namespace ZwPCWpfRibbon
{
    internal class RibbonFormattedSpinner : RibbonSpinner
    {
        protected override string ConvertToString(object obj, CultureInfo info)
        {
            try
            {
                if (obj == null)
                {
                    return "";
                }
                else if (obj is double)
                {
                    var text = TextIPEUtils.NoUnitsNumberToString((double)obj);
                    var UnitPrecision = PropertyInfoBase.CurrentUnitsPrecision();
                    CultureInfo originalculture = CultureInfo.CurrentCulture;
                    // Formatting runs under the invariant culture so the decimal separator is a
                    // point. For example, precision 3 builds the format "{0:F3}" and the text 12.5
                    // becomes "12.500". The previous culture is then restored.
                    System.Threading.Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
                    var result = string.Format($"{{0:F{UnitPrecision}}}", Convert.ToDouble(text));
                    System.Threading.Thread.CurrentThread.CurrentCulture = originalculture;
                    return result;
                }
            }
            catch (System.Exception)
            {
            }
            // Values that are not doubles, and conversions that throw, fall back to the object's
            // own ToString.
            return obj.ToString();
        }

        protected override object? ConvertFromString(string str, CultureInfo info)
        {
            try
            {
                // Replacing the local separator with a point lets invariant parsing accept both
                // forms; "1,5" under a comma culture becomes 1.5. Float is used only when an
                // exponent is present, so "1e3" parses as 1000. Any failure returns null.
                str = str.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator, ".");
                NumberStyles support = NumberStyles.Number;
                if (str.Contains("e") || str.Contains("E"))
                {
                    support = NumberStyles.Float;
                }
                if (double.TryParse(str, support, CultureInfo.InvariantCulture, out double value))
                {
                    return value;
                }
            }
            catch (System.Exception)
            {
            }
            return null;
        }
    };
}
