// Stand-in for the CAD host (not the host itself): its ribbon model, as plain classes in place of
// the host's WPF controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;

namespace ZwSoft.Windows
{
    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
        public RibbonTab ActiveTab { get; set; }
    }

    public class RibbonTab
    {
        public string Name { get; set; }
        public bool IsContextualTab { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public bool IsEnabled { get; set; } = true;
        public double Width { get; set; }
        public bool ShowText { get; set; }
        public object ToolTip { get; set; }
    }

    public class RibbonFlowPanel : RibbonItem
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonRowPanel : RibbonItem
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonLabel : RibbonItem
    {
        public string Text { get; set; }
    }

    public enum RibbonSeparatorStyle
    {
        Spacer
    }

    public class RibbonSeparator : RibbonItem
    {
        public RibbonSeparatorStyle SeparatorStyle { get; set; }
    }

    public class RibbonToolTip
    {
        public string Title { get; set; }
        public object Content { get; set; }
    }

    public class RibbonSpinner : RibbonItem
    {
        object value;

        /// <summary>
        /// Raises ValueChanged at once, each time it is set.
        /// </summary>
        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                ValueChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Value)));
            }
        }

        public double Minimum { get; set; }
        public double Maximum { get; set; }
        public double Change { get; set; }
        public bool IsEditable { get; set; }

        public event PropertyChangedEventHandler ValueChanged;

        /// <summary>
        /// What the spinner shows, and what a user types into it. Typed text that is no number
        /// leaves the value; a number is kept within Minimum and Maximum.
        /// </summary>
        public string Text
        {
            get { return ConvertToString(Value, CultureInfo.CurrentCulture); }
            set
            {
                if (!IsEnabled || !IsEditable)
                {
                    return;
                }
                object number = ConvertFromString(value, CultureInfo.CurrentCulture);
                if (number != null)
                {
                    Value = Math.Max(Minimum, Math.Min(Maximum, Convert.ToDouble(number, CultureInfo.InvariantCulture)));
                }
            }
        }

        protected virtual string ConvertToString(object obj, CultureInfo info)
        {
            return Convert.ToString(obj, info);
        }

        protected virtual object ConvertFromString(string str, CultureInfo info)
        {
            return double.TryParse(str, NumberStyles.Float, info, out double number) ? (object)number : null;
        }
    }
}
