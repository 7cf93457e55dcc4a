using Xunit;
using ZwPCExManaged;
using ZwPCManaged;
using ZwPCWpfRibbon;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices.Core;
using ZwSoft.ZwCAD.Windows.Data;

// The add-in, the bridge and the stand-ins keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Does the host's part before each test: no ribbon, the system variables, a cloud from -1000 to
/// 1000 with no slice, the add-in loaded, and the add-in's and bridge's state as on a fresh start.
/// </summary>
public abstract class HostTest
{
    protected HostTest()
    {
        RibbonUpdataEngine.RibbonControl = null;
        Host.Start("zh-CN");
        RibbonPCUpdateEventManager.Instance().RemoveIdle();
        Module1.g_bIsInitialized = false;
        Commands.ClearVisual();
        Commands.IsActivePointCloudPanel();
    }

    protected static int PanelCount => Host.PointCloudPanel().Items.Count;

    /// <summary>
    /// The host builds its ribbon and the bridge loads the spinners: location, thickness.
    /// </summary>
    protected static RibbonSpinner[] Load()
    {
        Host.BuildRibbon("Home");
        Assert.True(Module1.ev());
        return Host.Spinners();
    }

    protected static RibbonSpinner[] LoadWithSlice(double location, double thickness)
    {
        RibbonSpinner[] spinners = Load();
        ZwPCUtilsManaged.SliceOn = true;
        ZwPCUtilsManaged.Location = location;
        ZwPCUtilsManaged.Thickness = thickness;
        Module1.ez(true, location, thickness);
        return spinners;
    }

    protected static void Initialize(string verlan)
    {
        Application.SetSystemVariable("VERLAN", verlan);
        new PlugInApplication().Initialize();
    }
}
