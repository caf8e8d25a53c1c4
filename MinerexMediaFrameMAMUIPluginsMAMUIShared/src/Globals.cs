using System;
using System.Windows.Forms;
using System.Reflection;

namespace Minerex.MediaFrame.MAMUIPlugins.MAMUIShared
{
	/// <summary>
	/// a class for global plugin module functions
	/// </summary>
	public static class Globals
	{
		/// <summary>
		/// determines the top level window
		/// </summary>
		/// <returns>
		/// the top level window or null</returns>
		public static IWin32Window
			GetTopLevelWindow()
		{
			IWin32Window parentWin;
			try
			{
				// ActiveForm is null when no form of this application is active, so callers must
				// accept null as an owner window.
				parentWin = Form.ActiveForm;
			}
			catch
			{
				parentWin = null;
			}
			return parentWin;
		}

		/// <summary>
		/// Switches off compatible text rendering on the given control
		/// and all of its child controls, wherever the control offers
		/// a UseCompatibleTextRendering setter.
		/// </summary>
		/// <param name="c">the control to descend</param>
		public static void SwitchOffCompatibleTextRendering(Control c)
		{
			Type type = c.GetType();
			// Reflection finds the setter on any control type that declares it, not just a fixed
			// list. GetMethod sees only public members.
			MethodInfo xMethod = type.GetMethod("set_UseCompatibleTextRendering");
			if (xMethod != null)
				xMethod.Invoke(c, new object[] { false });

			if (c.Controls != null)
			{
				// Recursion goes as deep as the controls are nested.
				foreach (Control xControl in c.Controls)
				{
					SwitchOffCompatibleTextRendering(xControl);
				}
			}
		}
	}
}
