/*
 * Calls into the ZwPCWpfRibbon assembly through reflection: each method loads that assembly by
 * name and invokes a static method on its Commands type. ev adds the ribbon visuals. If that
 * fails, ev has the singleton RibbonPCUpdateEventManager retry on Application Idle.
 * g_bIsInitialized is the flag that both ev and the manager read and write. ew and ex do not run
 * ev and ey at once; they queue them on the current thread's dispatcher.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using ZwPCManaged;

internal partial class Module1
{
	/// <summary>
	/// Whether the add-in's visuals are loaded; ev sets it from the add-in's result.
	/// </summary>
	internal static bool g_bIsInitialized;

	/// <summary>
	/// The bool is marshalled to native callers as a one-byte value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ev()
	{
		bool bLoaded;
		// Workspace tracking is hooked only once; later calls see HasInit true and skip it, so the
		// WSCURRENT handler is not added twice.
		if (!RibbonPCUpdateEventManager.Instance().HasInit())
		{
			RibbonPCUpdateEventManager.Instance().SyncWorkspace();
		}
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			object obj = assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("AddVisual").Invoke(null, null);
			// AddVisual's result is turned into text and parsed, so a returned true becomes "True"
			// and sets the flag. A null or non-boolean result fails the parse, and TryParse then
			// sets the flag to false.
			if (bool.TryParse(Convert.ToString(obj, CultureInfo.InvariantCulture), out Module1.g_bIsInitialized))
			{
				// When an idle retry is already pending, no second Idle handler is added; the
				// result is still whether loading succeeded.
				if (Module1.g_bIsInitialized || RibbonPCUpdateEventManager.Instance().HasIdle())
				{
					bLoaded = Module1.g_bIsInitialized;
				}
				else
				{
					// The Idle handler keeps checking until the point-cloud tab is active;
					// returning false tells the caller the visuals are not shown yet.
					RibbonPCUpdateEventManager.Instance().OnIdle();
					bLoaded = false;
				}
			}
			else
			{
				bLoaded = false;
			}
		}
		else
		{
			bLoaded = false;
		}
		return bLoaded;
	}

	internal static void ew()
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			Dispatcher currentDispatcher = Dispatcher.CurrentDispatcher;
			if (null != currentDispatcher)
			{
				// ev's bool result is dropped, and ev runs later on the dispatcher, not before ew
				// returns.
				Func<bool> handler = new Func<bool>(Module1.ev);
				object[] objArray = new object[0];
				currentDispatcher.BeginInvoke(handler, objArray);
			}
		}
	}

	internal static void ex()
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			Dispatcher currentDispatcher = Dispatcher.CurrentDispatcher;
			if (null != currentDispatcher)
			{
				Action handler = new Action(Module1.ey);
				object[] objArray = new object[0];
				currentDispatcher.BeginInvoke(handler, objArray);
			}
		}
	}

	internal static void ey()
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("ClearVisual").Invoke(null, null);
		}
	}

	internal static void ez(bool bIsEnabled, double dLocation, double dThickness)
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			// The parameter types pick the UpdateIsEnabled overload taking a bool and two doubles;
			// the values are boxed in that same order.
			MethodInfo methodInfo = assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("UpdateIsEnabled", new Type[] { typeof(bool), typeof(double), typeof(double) });
			methodInfo.Invoke(null, new object[] { bIsEnabled, dLocation, dThickness });
		}
	}

	internal static void fa(double dLocationChange, double dThicknessChange)
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			MethodInfo methodInfo = assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("UpdateValueChange", new Type[] { typeof(double), typeof(double) });
			methodInfo.Invoke(null, new object[] { dLocationChange, dThicknessChange });
		}
	}

	internal static void fb()
	{
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			// The returned value is discarded, so only the call's side effects count.
			assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("IsActivePointCloudPanel").Invoke(null, null);
		}
	}

	internal static double fc()
	{
		object value = 0d;
		Assembly assemblyRibbon = Assembly.Load("ZwPCWpfRibbon");
		if (assemblyRibbon != null)
		{
			value = assemblyRibbon.GetType("ZwPCWpfRibbon.Commands").GetMethod("GetSliceSite").Invoke(null, null);
		}
		return Convert.ToDouble(value);
	}
}
