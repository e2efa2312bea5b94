/*
 * Declares a bool-returning callback type taking a window handle, a message and two parameters.
 */
using System;
using System.Windows.Forms;

namespace AeroGlass
{
	public delegate bool CallBack(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);
}
