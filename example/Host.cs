// The CAD host's part, so that the add-in can be started and used from a terminal: the host's
// system variables, its ribbon, the point-cloud module's cloud and one host event a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ZwPCExManaged;
using ZwPCWpfRibbon;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices.Core;
using ZwSoft.ZwCAD.Windows.Data;

public static class Host
{
    public const string PanelId = "ID_RBPS_6F7E3";

    const string Usage = "events: tab NAME, workspace NAME, slice L T, noslice, step L T, panel, site, clear, location TEXT, thickness TEXT";

    static void Main(string[] args)
    {
        Console.OutputEncoding = new UTF8Encoding(false);
        Start(args.Length > 0 ? args[0] : "zh-CN");
        // ev is what Module1.ew queues on the dispatcher; Mono's dispatcher throws on that call.
        Module1.ev();
        BuildRibbon("Home");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Handle(line.Trim());
            }
            catch (FormatException)
            {
                Console.WriteLine(Usage);
            }
            Application.RaiseIdle();
            Console.WriteLine(State());
        }
    }

    /// <summary>
    /// The host's system variables, a cloud loaded from -1000 to 1000 with no slice, and the
    /// add-in loaded as the host loads any.
    /// </summary>
    public static void Start(string verlan)
    {
        Application.SetSystemVariable("VERLAN", verlan);
        Application.SetSystemVariable("WSCURRENT", "Drafting");
        Application.SetSystemVariable("LUPREC", 4);
        ZwPCUtilsManaged.ExtentMin = -1000;
        ZwPCUtilsManaged.ExtentMax = 1000;
        ZwPCUtilsManaged.SliceOn = false;
        ZwPCUtilsManaged.Location = 0;
        ZwPCUtilsManaged.Thickness = 0;
        new PlugInApplication().Initialize();
    }

    /// <summary>
    /// A Home tab and the point-cloud tab, whose panel holds the host's own 7 items.
    /// </summary>
    public static void BuildRibbon(string activeTab)
    {
        RibbonControl ribbon = new RibbonControl();
        RibbonTab pointCloudTab = new RibbonTab { Name = Commands.GetPCRibbontabName() };
        RibbonPanelSource source = new RibbonPanelSource { Id = PanelId };
        for (int i = 0; i < 7; i++)
        {
            source.Items.Add(new RibbonItem { Id = "HostItem" + i });
        }
        pointCloudTab.Panels.Add(new RibbonPanel { Source = source });
        ribbon.Tabs.Add(new RibbonTab { Name = "Home" });
        ribbon.Tabs.Add(pointCloudTab);
        ribbon.ActiveTab = ribbon.Tabs.FirstOrDefault(t => t.Name == activeTab);
        RibbonUpdataEngine.RibbonControl = ribbon;
    }

    public static RibbonPanelSource PointCloudPanel()
    {
        return RibbonUpdataEngine.RibbonControl.Tabs.Single(t => t.Name == Commands.GetPCRibbontabName()).Panels[0].Source;
    }

    static void Handle(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string[] numbers = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "tab":
                RibbonControl ribbon = RibbonUpdataEngine.RibbonControl;
                ribbon.ActiveTab = ribbon.Tabs.FirstOrDefault(t => t.Name == rest) ?? ribbon.ActiveTab;
                break;
            case "workspace":
                BuildRibbon(RibbonUpdataEngine.RibbonControl.ActiveTab.Name);
                Application.SetSystemVariable("WSCURRENT", rest);
                break;
            case "slice" when numbers.Length == 2:
                double location = Number(numbers[0]), thickness = Number(numbers[1]);
                ZwPCUtilsManaged.SliceOn = true;
                ZwPCUtilsManaged.Location = location;
                ZwPCUtilsManaged.Thickness = thickness;
                Module1.ez(true, location, thickness);
                break;
            case "noslice":
                ZwPCUtilsManaged.SliceOn = false;
                Module1.ez(false, 0, 0);
                break;
            case "step" when numbers.Length == 2:
                Module1.fa(Number(numbers[0]), Number(numbers[1]));
                break;
            case "panel":
                Module1.fb();
                break;
            case "site":
                Console.WriteLine(Module1.fc().ToString(CultureInfo.InvariantCulture));
                break;
            case "clear":
                // ey is what Module1.ex queues on the dispatcher.
                Module1.ey();
                break;
            case "location":
            case "thickness":
                string id = words[0] == "location" ? "ZwLocationSpinner" : "ZwThicknessSpinner";
                foreach (RibbonSpinner spinner in Spinners().Where(s => s.Id == id))
                {
                    spinner.Text = rest;
                }
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    static double Number(string text)
    {
        return double.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The rows that the add-in put into the point-cloud panel.
    /// </summary>
    static IEnumerable<RibbonRowPanel> Rows()
    {
        return PointCloudPanel().Items.OfType<RibbonFlowPanel>().SelectMany(f => f.Items.OfType<RibbonRowPanel>());
    }

    public static RibbonSpinner[] Spinners()
    {
        return Rows().SelectMany(r => r.Items.OfType<RibbonSpinner>()).ToArray();
    }

    /// <summary>
    /// Each row the add-in put into the panel, then the module's slice.
    /// </summary>
    static string State()
    {
        var rows = Rows().Select(r => r.Items.OfType<RibbonLabel>().First().Text + " " + Show(r.Items.OfType<RibbonSpinner>().First())).ToList();
        if (rows.Count == 0)
        {
            rows.Add("no spinners");
        }
        rows.Add(FormattableString.Invariant($"slice {(ZwPCUtilsManaged.SliceOn ? "on" : "off")} {ZwPCUtilsManaged.Location} {ZwPCUtilsManaged.Thickness}"));
        return string.Join(" | ", rows);
    }

    static string Show(RibbonSpinner spinner)
    {
        return FormattableString.Invariant($"{(spinner.IsEnabled ? "on" : "off")} {spinner.Text} step {spinner.Change}");
    }
}
