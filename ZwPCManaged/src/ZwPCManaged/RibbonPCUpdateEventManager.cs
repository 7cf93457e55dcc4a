/*
 * Singleton that retries loading the ribbon visuals until it works. SyncWorkspace subscribes to
 * the WSCURRENT system variable and caches its value, so a workspace switch reruns Module1.ev.
 * OnIdle and RemoveIdle attach and detach the Idle handler and record this in mbHasIdle, which ev
 * checks before attaching another. Idle detaches itself once the point-cloud tab is active and ev
 * succeeds.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using ZwSoft.ZwCAD.ApplicationServices;
using ZwSoft.ZwCAD.Windows.Data;

namespace ZwPCManaged
{
	public class RibbonPCUpdateEventManager
	{
		private RibbonPCUpdateEventManager()
		{
		}

		/// <summary>
		/// The type initializer builds the single instance before Instance first returns it.
		/// </summary>
		static RibbonPCUpdateEventManager()
		{
			RibbonPCUpdateEventManager.mInstance = new RibbonPCUpdateEventManager();
		}

		public void Idle(object sender, EventArgs e)
		{
			// Once the flag is set elsewhere, the handler does nothing but remains attached.
			if (!Module1.g_bIsInitialized)
			{
				ZwSoft.Windows.RibbonControl ribbonControl = RibbonUpdataEngine.RibbonControl as ZwSoft.Windows.RibbonControl;
				if (null != ribbonControl)
				{
					if (null != ribbonControl.ActiveTab)
					{
						// This fallback tab name is used only when the assembly reference is null.
						object obj = "Point Cloud Building Assistant";

						Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
						if (null != assemblyRibbon)
						{
							obj = assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("GetPCRibbontabName").Invoke(null, null);
						}
						string activeTabName = Convert.ToString(obj);
						// ev runs only while the matching tab is active, so a failed load just
						// waits for a later Idle.
						if (ribbonControl.ActiveTab.Name == activeTabName && Module1.ev())
						{		
							Module1.g_bIsInitialized = true;
							ZwSoft.ZwCAD.ApplicationServices.Core.Application.Idle -= Idle;
							mbHasIdle = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// Each call adds the handler again, which is why ev checks HasIdle before calling this.
		/// </summary>
		public void OnIdle()
		{
			ZwSoft.ZwCAD.ApplicationServices.Core.Application.Idle += Idle;
			mbHasIdle = true;
		}

		public void RemoveIdle()
		{
			ZwSoft.ZwCAD.ApplicationServices.Core.Application.Idle -= Idle;
			mbHasIdle = false;
		}

		public static RibbonPCUpdateEventManager Instance()
		{
			return RibbonPCUpdateEventManager.mInstance;
		}

		public bool HasIdle()
		{
			return mbHasIdle;
		}

		public void SystemVariableChanged(object sender, PropertyChangedEventArgs args)
		{
			if(sender != null)
			{
				// The cast throws if sender is not a SystemVariable.
				ZwSoft.ZwCAD.Windows.Data.SystemVariable systemVariable = (ZwSoft.ZwCAD.Windows.Data.SystemVariable)sender;
				if(systemVariable != null && string.Compare(systemVariable.Name, "WSCURRENT") == 0)
				{
					string str = Convert.ToString(systemVariable.Value, CultureInfo.InvariantCulture);
					
					// Comparing with the cached name skips notifications that leave the workspace
					// unchanged, such as the same name raised twice.
					if(string.Compare(msWsCurrent, str) != 0)
					{
						Module1.ev();
						msWsCurrent = str;
					}
				}
			}
		}

		public void SyncWorkspace()
		{
			// Calling this again would add a second subscription; ev avoids that by checking
			// HasInit.
			RibbonUpdataEngine.UIBindings.SystemVariables["WSCURRENT"].PropertyChanged += RibbonPCUpdateEventManager.mInstance.SystemVariableChanged;
			msWsCurrent = Convert.ToString(ZwSoft.ZwCAD.ApplicationServices.Core.Application.GetSystemVariable("WSCURRENT"), CultureInfo.InvariantCulture);
			mbIsInit = true;
		}

		public bool HasInit()
		{
			return mbIsInit;
		}

		private bool mbHasIdle = false;

		private bool mbIsInit = false;

		private static RibbonPCUpdateEventManager mInstance;

		private string msWsCurrent;
	}
}
