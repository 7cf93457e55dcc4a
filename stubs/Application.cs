// Stand-in for the CAD host (not the host itself): the interface it loads add-ins through, its
// table of system variables and its Idle event.
using System;
using System.Collections.Generic;
using ZwSoft.ZwCAD.Windows.Data;

namespace ZwSoft.ZwCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }
}

namespace ZwSoft.ZwCAD.ApplicationServices.Core
{
    public static class Application
    {
        static readonly Dictionary<string, object> variables = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public static event EventHandler Idle;

        public static object GetSystemVariable(string name)
        {
            return variables[name];
        }

        /// <summary>
        /// Writes the variable and tells its binding, as the host does.
        /// </summary>
        public static void SetSystemVariable(string name, object value)
        {
            variables[name] = value;
            RibbonUpdataEngine.UIBindings.SystemVariables[name].OnValueChanged();
        }

        /// <summary>
        /// The host's part calls this when the host has no more work queued.
        /// </summary>
        public static void RaiseIdle()
        {
            Idle?.Invoke(null, EventArgs.Empty);
        }
    }
}
