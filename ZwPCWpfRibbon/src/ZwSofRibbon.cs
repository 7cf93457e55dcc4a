/*
 * Builds the point-cloud slice controls on the ribbon and links them to the native slice
 * functions. AddVisual finds the localized tab and its panel, then inserts a flow panel holding a
 * location spinner and a thickness spinner. Both spinners are recorded in
 * ResourceManager.spinnerList, the shared state through which UpdateIsEnabled, UpdateValueChange
 * and GetSliceSite reach them later. User edits arrive in RibbonSpinner_ValueChanged, which passes
 * the previous and new values to ZwPCUtilsManaged and refreshes the display. ClearVisual empties
 * the list, and IsActivePointCloudPanel resets the stored previous values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Documents;
using ZwSoft.ZwCAD.ApplicationServices.Core;
using ZwSoft.Windows;
using ZwSoft.ZwCAD.Windows.Data;
using ZwSoft.ZwCAD.Internal;
using ZwPCExManaged;

namespace ZwPCWpfRibbon
{
    public class Commands
    {
        /// <summary>
        /// 添加控件
        /// </summary>
        /// <returns>是否添加成功</returns>
        public static bool AddVisual()
        {
            // Returns false without building anything when no RibbonControl is available.
            if (ZwSoft.ZwCAD.Windows.Data.RibbonUpdataEngine.RibbonControl is not RibbonControl ribbonControl)
                return false;

            foreach (var item in ribbonControl.Tabs)
            {
                // Contextual tabs are skipped. The tab is matched by name against the localized
                // resource string, so the match depends on the culture set when the plug-in
                // initializes.
                if (item is null || item.IsContextualTab)
                    continue;

                if (string.Compare(item.Name, Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONTAB_NAME) is 0)
                {
                    var panels = item.Panels.Where(p => string.Compare(p?.Source?.Id, ResourceManager.AecUcsControlPanelId) is 0);
                    if (panels is not null && panels.Count() > 0)
                    {
                        RibbonPanel? panel = panels.FirstOrDefault();
                        // A panel whose source holds exactly 8 items is skipped, and the search
                        // moves on to the next tab.
                        if (panel is null || panel.Source.Items.Count == 8)
                            continue;

                        RibbonFlowPanel newFlow = new RibbonFlowPanel();

                        RibbonRowPanel locationRow = new RibbonRowPanel();

                        RibbonLabel locationLabel = new RibbonLabel();
                        RibbonSeparator rs = new RibbonSeparator();
                        // One spacer separator instance is reused for padding in both rows.
                        rs.SeparatorStyle = RibbonSeparatorStyle.Spacer;
                        locationLabel.Text = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_LOCATION;

                        // Location ranges from -1e20 to 1e20, starts at 0 and steps by 100. The
                        // spinner starts disabled until the slice state is read below.
                        RibbonSpinner location_spinner = CreateRibbonBasicSpinner(new SpinnerInfo(1e+20, -1e+20, 0, 100, 100));
                        location_spinner.Id = ResourceManager.LocationSpinnerID;
                        location_spinner.IsEnabled = false;

                        RibbonToolTip locationtoolTip = new RibbonToolTip();
                        locationtoolTip.Title = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_LOCATION;
                        locationtoolTip.Content = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_LOCATION_TOOLTIP;

                        location_spinner.ToolTip = locationtoolTip;

                        location_spinner.ValueChanged += RibbonSpinner_ValueChanged;

                        // Adding the spinner to spinnerList is what lets the update and query
                        // methods find it later.
                        ResourceManager.spinnerList.Add(location_spinner);

                        locationRow.Items.Add(locationLabel);
                        locationRow.Items.Add(rs);
                        string strLocaleId = Application.GetSystemVariable("VERLAN").ToString();
                        // When the locale is en-US, three more spacers are placed between the
                        // label and the spinner, widening that gap.
                        if (string.Equals(strLocaleId, "en-US"))
                        {
                            for(int i = 0; i < 3; i++)
                            {
                                locationRow.Items.Add(rs);
                            }
                        }
                        locationRow.Items.Add(location_spinner);
                        locationRow.Items.Add(rs);

                        newFlow.Items.Add(locationRow);

                        RibbonRowPanel thickRow = new RibbonRowPanel();

                        RibbonLabel thicknessLabel = new RibbonLabel();
                        thicknessLabel.Text = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_THICKNESS;
                        // Thickness cannot go below 0 and steps by 10; otherwise it has the same
                        // range and width as the location spinner.
                        RibbonSpinner thickness_spinner = CreateRibbonBasicSpinner(new SpinnerInfo(1e+20, 0, 0, 10, 100));
                        ResourceManager.spinnerList.Add(thickness_spinner);
                        thickness_spinner.Id = ResourceManager.ThicknessSpinnerID;
                        thickness_spinner.IsEnabled = false;

                        RibbonToolTip thicknesstoolTip = new RibbonToolTip();
                        thicknesstoolTip.Title = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_THICKNESS;
                        thicknesstoolTip.Content = Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONCONTROL_THICKNESS_TOOLTIP;

                        thickness_spinner.ToolTip = thicknesstoolTip;
                        thickness_spinner.ValueChanged += RibbonSpinner_ValueChanged;

                        thickRow.Items.Add(thicknessLabel);
                        thickRow.Items.Add(rs);
                        thickRow.Items.Add(thickness_spinner);
                        thickRow.Items.Add(rs);


                        newFlow.Items.Add(thickRow);

                        newFlow.Width = 300;

                        // The new flow panel is inserted as the fifth item of the panel source.
                        panel.Source.Items.Insert(4, newFlow);

                        double dLocation = 0.0, dThickness = 0.0;
                        // Native code fills location and thickness by reference, and the result is
                        // applied to both spinners. Only the first matching panel is built before
                        // the method returns true.
                        bool bIsEnabled = ZwPCUtilsManaged.IsSliceRibbonControlEnabled(ref dLocation, ref dThickness);
                        UpdateIsEnabled(bIsEnabled, dLocation, dThickness);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 清除控件
        /// </summary>
        public static void ClearVisual()
        {
            // Only the list is emptied. Afterwards the update methods find no spinners, and
            // GetSliceSite returns 0.
            ResourceManager.spinnerList.Clear();
        }

        /// <summary>
        /// 更新spinner控件使能属性
        /// </summary>
        /// <param name="bIsEnabled">是否可用</param>
        public static void UpdateIsEnabled(bool bIsEnabled, double dLocation, double dThickness)
        {
            // IsEnabled is set before Value, so if the write raises ValueChanged the handler
            // already sees the new state. A disabled spinner is reset to 0.
            foreach (RibbonSpinner spinner in ResourceManager.spinnerList)
            {
                spinner.IsEnabled = bIsEnabled;
                if (bIsEnabled)
                {
                    if (spinner.Id is ResourceManager.LocationSpinnerID)
                    {
                        spinner.Value = dLocation;
                    }
                    else if (spinner.Id is ResourceManager.ThicknessSpinnerID)
                    {
                        spinner.Value = dThickness;
                    }
                }
                else
                {
                    spinner.Value = 0.0;
                }
            }
        }
       
        /// <summary>
        /// 更新spinner控件步长
        /// </summary>
        /// <param name="dLocationChange">位置步长</param>
        /// <param name="dThicknessChange">厚度步长</param>
        public static void UpdateValueChange(double dLocationChange, double dThicknessChange)
        {
            // Step sizes are matched to spinners by Id; spinners with any other Id are left
            // unchanged.
            foreach (RibbonSpinner spinner in ResourceManager.spinnerList)
            {
                if (string.Equals(spinner.Id, ResourceManager.LocationSpinnerID))
                {
                    spinner.Change = dLocationChange;
                }
                else if (string.Equals(spinner.Id, ResourceManager.ThicknessSpinnerID))
                {
                    spinner.Change = dThicknessChange;
                }
            }
        }

        /// <summary>
        /// double.MaxValue marks that no previous value is known. While it is set, the next change
        /// only records a baseline and makes no native update call. IsValid becomes false only
        /// while a rejected location change is being rolled back.
        /// </summary>
        static double PreLocation = double.MaxValue;
        static double PreThickness = double.MaxValue;
        static bool IsValid = true;

        public static void IsActivePointCloudPanel()
        {
            // Resetting both values to the marker makes the next change on each spinner a baseline
            // rather than an update.
            PreLocation = double.MaxValue;
            PreThickness = double.MaxValue;
        }

        /// <summary>
        /// 获取点云控制控件所属Ribbon面板名称
        /// </summary>
        /// <returns>控件面板名称</returns>
        public static string GetPCRibbontabName()
        {
            return Properties.ZwPCWpfRibbonRes.IDS_PCRIBBONTAB_NAME;
        }

        public static double GetSliceSite()
        {
            double location = 0.0;
            // If several location spinners are listed, the last one wins; with none, 0.0 is
            // returned.
            foreach (RibbonSpinner spinner in ResourceManager.spinnerList)
            {
                if (spinner.Id is ResourceManager.LocationSpinnerID)
                {
                    location = (double)spinner.Value;
                }
            }

            return location;
        }
        /// <summary>
        /// 处理spinner控制控件值改变事件
        /// </summary>
        /// <param name="sender">对应控件</param>
        /// <param name="e">相应信息</param>
        private static void RibbonSpinner_ValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is RibbonSpinner ribbonSpinner)
            {
                if (string.Compare(ribbonSpinner.Id, ResourceManager.LocationSpinnerID) is 0)
                {
                    double currentval = (double)ribbonSpinner.Value;
                    if (ribbonSpinner.IsEnabled)
                    {
                        // The native update takes the old and new location, so a move from 100 to
                        // 200 passes (100, 200). If it returns false, the spinner is set back to
                        // the old value. IsValid stays false during that write, so any
                        // ValueChanged the write raises records the value without a second native
                        // call.
                        if (PreLocation != double.MaxValue && IsValid)
                        {
                            IsValid = ZwPCUtilsManaged.UpdateSliceLocation(PreLocation, currentval);
                            Utils.SynchZcadDisplay();
                            if(!IsValid)
                            {
                                ribbonSpinner.Value = PreLocation;
                                IsValid = true;
                                return;
                            }
                        }
                        PreLocation = currentval;
                    }
                    else
                    {
                        // A disabled spinner drops its baseline, so the first change after it is
                        // re-enabled is not sent to native code.
                        PreLocation = double.MaxValue;
                    }
                }
                else if (string.Compare(ribbonSpinner.Id, ResourceManager.ThicknessSpinnerID) is 0)
                {
                    double currentval = (double)ribbonSpinner.Value;
                    if (ribbonSpinner.IsEnabled)
                    {
                        // Thickness has no rollback: the native result is not checked, and the new
                        // value always becomes the baseline.
                        if (PreThickness != double.MaxValue)
                        {
                            ZwPCUtilsManaged.UpdateSliceThickness(PreThickness, currentval);
                            Utils.SynchZcadDisplay();
                        }
                        PreThickness = currentval;
                    }
                    else
                    {
                        PreThickness = double.MaxValue;
                    }
                }
            }
        }
        /// <summary>
        /// 创建控件
        /// </summary>
        /// <param name="info">相应信息</param>
        /// <returns>返回spinner控件</returns>
        private static RibbonSpinner CreateRibbonBasicSpinner(SpinnerInfo info)
        {
            // Every spinner is a RibbonFormattedSpinner, so displayed values follow the units
            // precision and typed text goes through its converters.
            RibbonSpinner spinner = new RibbonFormattedSpinner
            {
                IsEditable = true,
                Maximum = info.Maximum,
                Minimum = info.Minimum,
                Value = info.Value,
                Change = info.Change,
                Width = info.Width,
                ShowText = false
            };
            return spinner;
        }
    }

    class SpinnerInfo
    {
        public double Maximum { get; set; }

        public double Minimum { get; set; }

        public double Change { get; set; }

        public double Value { get; set; }

        public double Width { get; set; }

        /// <summary>
        /// Arguments come in the order maximum, minimum, current value, step, width; width defaults
        /// to 100.
        /// </summary>
        public SpinnerInfo(double max, double min, double current, double change, double width = 100)
        {
            Maximum = max;
            Minimum = min;
            Value = current;
            Change = change;
            Width = width;
        }
    }

    class ResourceManager
    {
        /// <summary>
        /// The panel Id locates the target panel by its source Id. The two spinner Ids are how the
        /// handler and the update methods tell the spinners apart.
        /// </summary>
        public const string AecUcsControlPanelId = "ID_RBPS_6F7E3";
        public const string LocationSpinnerID = "ZwLocationSpinner";
        public const string ThicknessSpinnerID = "ZwThicknessSpinner";

        /// <summary>
        /// A shared static list of the created spinners. It is filled only by AddVisual and emptied
        /// only by ClearVisual.
        /// </summary>
        public static List<RibbonSpinner> spinnerList { get; } = new List<RibbonSpinner>();
    }
}
