/*
 * Sets the culture of the ribbon's string resources from the VERLAN system variable when the
 * plug-in loads, so later lookups return text in that language.
 */
using System.Globalization;
using ZwSoft.ZwCAD.ApplicationServices.Core;
using ZwSoft.ZwCAD.Runtime;
using System.Runtime.CompilerServices;

namespace ZwPCWpfRibbon
{
    public class PlugInApplication : IExtensionApplication
    {
        public void Initialize()
        {
            string sLangID = Application.GetSystemVariable("VERLAN").ToString();
            Properties.ZwPCWpfRibbonRes.Culture = new CultureInfo(sLangID);
        }
        public void Terminate()
        {
        }
    }
}
