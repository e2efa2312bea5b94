/*
 * Declares the user32 and gdi32 entry points the program calls, the message, key and raster
 * constants it passes to them, and helpers that pack and unpack 32-bit values. Device contexts
 * travel as int: GetWindowDC returns one, BitBlt reads from and writes to such values, and
 * ReleaseDC gives a window's one back.
 */
using System;
using System.Runtime.InteropServices;

namespace Win32
{
	/// <summary>
	/// Api : user32 and gdi32 function and constant definitions
	/// </summary>
	internal class Api
	{
		private const string USER32 = "user32.dll";
		private const string GDI32 = "gdi32.dll";

		/// <summary>
		/// Messages and virtual keys are positive, so they serve as Int32 arguments and as case
		/// labels of a UInt32 switch alike.
		/// </summary>
		public const int WM_KEYDOWN               = 0x0100;
		public const int WM_MOUSEMOVE             = 0x0200;
		public const int WM_LBUTTONDOWN           = 0x0201;
		public const int WM_RBUTTONDOWN           = 0x0204;
		public const int VK_PAGEUP                = 0x21;
		public const int VK_PAGEDOWN              = 0x22;
		public const int VK_END                   = 0x23;
		public const int VK_HOME                  = 0x24;
		public const int VK_LEFT                  = 0x25;
		public const int VK_UP                    = 0x26;
		public const int VK_RIGHT                 = 0x27;
		public const int VK_DOWN                  = 0x28;
		public const int VK_NUMPAD2               = 0x62;
		public const int VK_NUMPAD4               = 0x64;
		public const int VK_NUMPAD6               = 0x66;
		public const int VK_NUMPAD8               = 0x68;
		/// <summary>
		/// Index for SetWindowLong that replaces a window's control ID, the value that GetDlgItem
		/// and GetDlgCtrlID match on.
		/// </summary>
		public const int GWLP_ID                  = -12;
		public const int SRCCOPY                  = 0x00CC0020;

		/// <summary>
		/// Sequential layout keeps the fields in the order left, top, right, bottom that
		/// GetClientRect fills; for a client rectangle, left and top come back as 0.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		public struct RECT
		{
			public int left;
			public int top;
			public int right;
			public int bottom;
		}

		[DllImport(USER32)]
		public static extern IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem);
		[DllImport(USER32)]
		public static extern int GetDlgCtrlID(IntPtr hWnd);
		[DllImport(USER32)]
		public static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
		[DllImport(USER32)]
		public static extern bool SetWindowText(IntPtr hWnd, string lpString);
		[DllImport(USER32)]
		public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);
		[DllImport(USER32)]
		public static extern bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);
		[DllImport(USER32)]
		public static extern IntPtr GetDesktopWindow();
		[DllImport(USER32)]
		public static extern int GetWindowDC(IntPtr hWnd);
		[DllImport(USER32)]
		public static extern int ReleaseDC(IntPtr hWnd, int hDC);
		[DllImport(GDI32)]
		public static extern bool DeleteObject(IntPtr hObject);
		[DllImport(GDI32)]
		public static extern bool BitBlt(int hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
			int hdcSrc, int nXSrc, int nYSrc, int dwRop);

		// A COLORREF holds red in the low byte, then green, then blue.
		public static int RGB(int r, int g, int b)
		{
			// Each component is masked to one byte first, so 256 wraps to 0; RGB(255, 128, 0)
			// gives 0x0080FF.
			return (r & 0xFF) | ((g & 0xFF) << 8) | ((b & 0xFF) << 16);
		}

		public static int LoWrd(uint lParam)
		{
			// Takes the low 16 bits of a packed lParam, so the result is always 0 to 65535. For a
			// mouse message with lParam 0x001E0014, this gives x = 20 and HiWrd gives y = 30.
			return (int)(lParam & 0xFFFF);
		}

		public static int HiWrd(uint lParam)
		{
			return (int)((lParam >> 16) & 0xFFFF);
		}
	}
}
