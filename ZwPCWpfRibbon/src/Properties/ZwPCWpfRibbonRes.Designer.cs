using System.Text;
using System.Windows;
using System.ComponentModel;

namespace ZwPCWpfRibbon.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ZwPCWpfRibbonRes {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ZwPCWpfRibbonRes() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZwPCWpfRibbon.Properties.ZwPCWpfRibbonRes", typeof(ZwPCWpfRibbonRes).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   覆盖当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 位置 的本地化字符串。
        /// </summary>
        internal static string IDS_PCRIBBONCONTROL_LOCATION {
            get {
                return ResourceManager.GetString("IDS_PCRIBBONCONTROL_LOCATION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置剖切平面的位置 的本地化字符串。
        /// </summary>
        internal static string IDS_PCRIBBONCONTROL_LOCATION_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_PCRIBBONCONTROL_LOCATION_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 厚度 的本地化字符串。
        /// </summary>
        internal static string IDS_PCRIBBONCONTROL_THICKNESS {
            get {
                return ResourceManager.GetString("IDS_PCRIBBONCONTROL_THICKNESS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置剖切平面的厚度 的本地化字符串。
        /// </summary>
        internal static string IDS_PCRIBBONCONTROL_THICKNESS_TOOLTIP {
            get {
                return ResourceManager.GetString("IDS_PCRIBBONCONTROL_THICKNESS_TOOLTIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点云剖切 的本地化字符串。
        /// </summary>
        internal static string IDS_PCRIBBONTAB_NAME {
            get {
                return ResourceManager.GetString("IDS_PCRIBBONTAB_NAME", resourceCulture);
            }
        }
    }
}
