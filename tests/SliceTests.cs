/*
 * These tests drive the loaded spinners against the slice state in ZwPCUtilsManaged. They check
 * what ez shows, the steps fa sets, and that typed text reaches the module's update calls. They
 * also check that fb makes the next edit only recorded, what fc reads before and after ey, and how
 * the spinners' text follows LUPREC and the thread culture.
 */
using System.Globalization;
using System.Threading;
using Xunit;
using ZwPCExManaged;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.ApplicationServices.Core;

/// <summary>
/// The spinners at work: the module's slice shown, steps, typed edits sent to the module, the
/// location read back, the spinners' text.
/// </summary>
public class SliceTests : HostTest
{
    [Fact]
    public void Ez_ShowsTheSliceState()
    {
        // A slice that is on before the load is shown at once.
        ZwPCUtilsManaged.SliceOn = true;
        ZwPCUtilsManaged.Location = 100;
        ZwPCUtilsManaged.Thickness = 5;
        RibbonSpinner[] spinners = Load();
        // Value holds a boxed double, so it is compared with 100.0 rather than 100.
        Assert.Equal((true, 100.0, 5.0), (spinners[0].IsEnabled, spinners[0].Value, spinners[1].Value));

        // Switching the slice off zeroes and disables both spinners and ignores the 7s passed in.
        Module1.ez(false, 7, 7);
        Assert.Equal((false, 0.0, false, 0.0), (spinners[0].IsEnabled, spinners[0].Value, spinners[1].IsEnabled, spinners[1].Value));

        // Turned on again, the new values are only shown: the module's slice stays.
        Module1.ez(true, 250, 10);
        Assert.Equal((true, 250.0, 10.0), (spinners[0].IsEnabled, spinners[0].Value, spinners[1].Value));
        // ez only updates the spinners and never writes back to the module.
        Assert.Equal((100.0, 5.0), (ZwPCUtilsManaged.Location, ZwPCUtilsManaged.Thickness));
    }

    [Fact]
    public void Fa_SetsEachSpinnersStep()
    {
        RibbonSpinner[] spinners = Load();
        Module1.fa(50, 1);
        Assert.Equal((50.0, 1.0), (spinners[0].Change, spinners[1].Change));
    }

    [Fact]
    public void TypedLocation_MovesTheSlice_UnlessTheModuleRefusesIt()
    {
        RibbonSpinner location = LoadWithSlice(0, 10)[0];

        location.Text = "250";
        Assert.Equal(250.0, ZwPCUtilsManaged.Location);

        // 5000 lies within the spinner's range but outside the cloud's extent of plus or minus
        // 1000. The module refuses it, and the spinner ends back at 250.
        location.Text = "5000";
        Assert.Equal(250.0, location.Value);
        Assert.Equal(250.0, ZwPCUtilsManaged.Location);

        // After fb, the next change is only recorded; the one after it is sent.
        Module1.fb();
        location.Text = "300";
        Assert.Equal(250.0, ZwPCUtilsManaged.Location);
        location.Text = "400";
        Assert.Equal(400.0, ZwPCUtilsManaged.Location);
    }

    [Fact]
    public void TypedThickness_ReachesTheModule()
    {
        RibbonSpinner thickness = LoadWithSlice(0, 10)[1];
        // UpdateSliceThickness accepts any value, so the typed thickness always arrives.
        thickness.Text = "2.5";
        Assert.Equal(2.5, ZwPCUtilsManaged.Thickness);
    }

    [Fact]
    public void Fc_ReadsTheLocation_UntilEyClearsTheSpinners()
    {
        RibbonSpinner location = LoadWithSlice(250, 10)[0];
        Assert.Equal(250.0, Module1.fc());

        // After ey, fc gives 0 and later ez calls no longer reach the old spinner, which keeps
        // showing 250.
        Module1.ey();
        Assert.Equal(0.0, Module1.fc());
        Module1.ez(true, 5, 5);
        Assert.Equal(250.0, location.Value);
    }

    [Fact]
    public void SpinnerText_UsesLuprecAndAPoint_AndReadsTheCulturesComma()
    {
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        try
        {
            // The culture is restored in finally, because the thread may run the tests that
            // follow.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            RibbonSpinner thickness = LoadWithSlice(0, 1234.5)[1];
            // With LUPREC 4 the text shows four decimals and a point, even though de-DE would use
            // a comma.
            Assert.Equal("1234.5000", thickness.Text);
            // Setting the variable notifies its binding, and the text follows with one decimal.
            Application.SetSystemVariable("LUPREC", 1);
            Assert.Equal("1234.5", thickness.Text);

            // Typed text is read in the current culture, so the German comma gives 1.5, an
            // exponent is accepted, and text that is no number leaves the value.
            thickness.Text = "1,5";
            Assert.Equal(1.5, thickness.Value);
            thickness.Text = "1e3";
            Assert.Equal(1000.0, thickness.Value);
            thickness.Text = "abc";
            Assert.Equal(1000.0, thickness.Value);
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
