// Stand-in for the CAD host (not the host itself): its ribbon engine and the bindings of its
// system variables.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices.Core;

namespace ZwSoft.ZwCAD.Windows.Data
{
    public static class RibbonUpdataEngine
    {
        /// <summary>
        /// The host's ribbon; null until the host's part has built it.
        /// </summary>
        public static RibbonControl RibbonControl { get; set; }

        public static UIBindings UIBindings { get; } = new UIBindings();
    }

    public class UIBindings
    {
        public SystemVariables SystemVariables { get; } = new SystemVariables();
    }

    public class SystemVariables
    {
        readonly Dictionary<string, SystemVariable> bindings = new Dictionary<string, SystemVariable>(StringComparer.OrdinalIgnoreCase);

        public SystemVariable this[string name]
        {
            get
            {
                if (!bindings.TryGetValue(name, out SystemVariable variable))
                {
                    variable = new SystemVariable(name);
                    bindings[name] = variable;
                }
                return variable;
            }
        }
    }

    public class SystemVariable : INotifyPropertyChanged
    {
        internal SystemVariable(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public object Value => Application.GetSystemVariable(Name);

        public event PropertyChangedEventHandler PropertyChanged;

        internal void OnValueChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
        }
    }
}
