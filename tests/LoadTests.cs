/*
 * These tests check how the add-in puts its two spinner rows into the point-cloud panel. They
 * cover the label language taken from VERLAN, the layout and limits of each spinner, and that a
 * second load adds nothing. They also check the Idle retry when no ribbon is there yet, and the
 * reload that follows a change of workspace. Each test starts from the state HostTest sets up,
 * where RibbonControl is null until a test builds a ribbon.
 */
using System.Linq;
using Xunit;
using ZwPCManaged;
using ZwPCWpfRibbon;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices.Core;
using ZwSoft.ZwCAD.Windows.Data;

/// <summary>
/// Loading the add-in and its spinners: language, panel, Idle retry, workspace switch.
/// </summary>
public class LoadTests : HostTest
{
    /// <summary>
    /// Each row must hold exactly one label, and the flow panel must hold only rows, or Cast and
    /// Single throw.
    /// </summary>
    static string[] Labels(RibbonFlowPanel flow)
    {
        return flow.Items.Cast<RibbonRowPanel>().Select(r => r.Items.OfType<RibbonLabel>().Single().Text).ToArray();
    }

    [Fact]
    public void Initialize_TakesTheLanguageFromVerlan()
    {
        Initialize("en-US");
        Load();
        // Index 4 is where the add-in's flow panel sits among the host's seven items.
        RibbonFlowPanel flow = (RibbonFlowPanel)Host.PointCloudPanel().Items[4];
        Assert.Equal("Point Cloud Building Assistant", Commands.GetPCRibbontabName());
        Assert.Equal(new[] { "Location", "Thickness" }, Labels(flow));
        // English labels: the location row has three spacers more.
        Assert.Equal(7, ((RibbonRowPanel)flow.Items[0]).Items.Count);

        // A second Initialize with another VERLAN changes the tab name, so the language is read
        // again at each Initialize.
        Initialize("zh-CN");
        Assert.Equal("点云剖切", Commands.GetPCRibbontabName());
    }

    [Fact]
    public void Ev_AddsBothRowsAtIndex4_Once()
    {
        Host.BuildRibbon("Home");
        Assert.True(Module1.ev());

        RibbonFlowPanel flow = Assert.IsType<RibbonFlowPanel>(Host.PointCloudPanel().Items[4]);
        Assert.Equal(new[] { "位置", "厚度" }, Labels(flow));
        RibbonItem[] location = ((RibbonRowPanel)flow.Items[0]).Items.ToArray();
        RibbonItem[] thickness = ((RibbonRowPanel)flow.Items[1]).Items.ToArray();
        // In Chinese the location row has four items, and its spinner sits at index 2 with a
        // separator after it.
        Assert.Equal(4, location.Length);
        Assert.IsType<RibbonSeparator>(location[3]);
        RibbonSpinner locationSpinner = Assert.IsAssignableFrom<RibbonSpinner>(location[2]);
        RibbonSpinner thicknessSpinner = Assert.IsAssignableFrom<RibbonSpinner>(thickness[2]);
        // The location spinner spans minus to plus 1e+20 and steps by 100, while the thickness
        // spinner starts at 0 and steps by 10.
        Assert.Equal(("ZwLocationSpinner", -1e+20, 1e+20, 100.0), (locationSpinner.Id, locationSpinner.Minimum, locationSpinner.Maximum, locationSpinner.Change));
        Assert.Equal(("ZwThicknessSpinner", 0.0, 1e+20, 10.0), (thicknessSpinner.Id, thicknessSpinner.Minimum, thicknessSpinner.Maximum, thicknessSpinner.Change));
        // Start leaves SliceOn false, so the loaded location spinner is disabled.
        Assert.False(locationSpinner.IsEnabled);

        // A second ev keeps the count at 8, which is the host's 7 items plus the one flow panel.
        Module1.ev();
        Assert.Equal(8, PanelCount);
    }

    [Fact]
    public void Ev_WithoutRibbon_RetriesOnIdleUntilThePointCloudTabIsActive()
    {
        // With RibbonControl still null, ev fails and hooks an Idle handler to retry.
        Assert.False(Module1.ev());
        Assert.True(RibbonPCUpdateEventManager.Instance().HasIdle());
        // A retry is pending: no second Idle handler, and the load still failed.
        Assert.False(Module1.ev());

        // On the tab before its panel is there: loading fails and the retry stays.
        Host.BuildRibbon(Commands.GetPCRibbontabName());
        // Tabs[1] is the point-cloud tab, in the order BuildRibbon adds tabs, so it is now active
        // with no panel to load into.
        RibbonUpdataEngine.RibbonControl.Tabs[1].Panels.Clear();
        Application.RaiseIdle();
        Assert.True(RibbonPCUpdateEventManager.Instance().HasIdle());

        // With Home active, Idle leaves the panel at its 7 host items, and the retry stays hooked.
        Host.BuildRibbon("Home");
        Application.RaiseIdle();
        Assert.Equal(7, PanelCount);

        // Once the point-cloud tab is active, the next Idle loads the rows, sets g_bIsInitialized
        // and unhooks the handler.
        RibbonUpdataEngine.RibbonControl.ActiveTab = RibbonUpdataEngine.RibbonControl.Tabs[1];
        Application.RaiseIdle();
        Assert.Equal(8, PanelCount);
        Assert.True(Module1.g_bIsInitialized);
        Assert.False(RibbonPCUpdateEventManager.Instance().HasIdle());

        // Unhooked: a rebuilt ribbon is not loaded on idle.
        Module1.g_bIsInitialized = false;
        // Resetting the flag does not re-hook the handler, so the rebuilt ribbon keeps its 7
        // items.
        Host.BuildRibbon(Commands.GetPCRibbontabName());
        Application.RaiseIdle();
        Assert.Equal(7, PanelCount);
    }

    [Fact]
    public void RemoveIdle_StopsTheRetry()
    {
        Assert.False(Module1.ev());
        RibbonPCUpdateEventManager.Instance().RemoveIdle();

        // After RemoveIdle, even an active point-cloud tab gets nothing on Idle.
        Host.BuildRibbon(Commands.GetPCRibbontabName());
        Application.RaiseIdle();
        Assert.Equal(7, PanelCount);
        Assert.False(RibbonPCUpdateEventManager.Instance().HasIdle());
    }

    [Fact]
    public void WorkspaceSwitch_ReloadsIntoTheRebuiltRibbon_OnlyForANewName()
    {
        Load();

        // The rebuilt ribbon has only the host's 7 items. Changing WSCURRENT from Drafting to
        // Modeling fires the binding, and the add-in loads again, giving 8.
        Host.BuildRibbon("Home");
        Application.SetSystemVariable("WSCURRENT", "Modeling");
        Assert.Equal(8, PanelCount);

        Host.BuildRibbon("Home");
        // Setting the same name a second time triggers no reload, so the fresh ribbon stays at 7.
        Application.SetSystemVariable("WSCURRENT", "Modeling");
        Assert.Equal(7, PanelCount);
    }
}
