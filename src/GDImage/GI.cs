/*
 * Declares the interop surface for the native gdimage.dll image control: integer option constants,
 * P/Invoke entry points and one managed helper. Callers pass a control handle from ZI_CreateWindow
 * or a Forms handle, plus object IDs that the draw calls return, to the other functions.
 * CaptureDesktop combines these imports with Win32 calls to copy the primary screen into a
 * control's background image.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GDImage
{
	/// <summary>
	/// GI : GDImage external function and constant definitions
	/// </summary>
	internal class GI
	{
		/// <summary>
		/// Every import below names this one library, and the runtime loads it on the first call to
		/// any of them, so a missing DLL surfaces then as DllNotFoundException rather than at
		/// startup.
		/// </summary>
		private const string GDIMAGE = "gdimage.dll";

		/// <summary>
		/// The anchor values run from 0 to 13 with no gaps and are passed as plain ints, so nothing
		/// checks the range on the managed side.
		/// </summary>
		public const int ANCHOR_NONE              = 0;
		public const int ANCHOR_WIDTH             = 1;
		public const int ANCHOR_RIGHT             = 2;
		public const int ANCHOR_CENTER_HORZ       = 3;
		public const int ANCHOR_HEIGHT            = 4;
		public const int ANCHOR_HEIGHT_WIDTH      = 5;
		public const int ANCHOR_HEIGHT_RIGHT      = 6;
		public const int ANCHOR_BOTTOM            = 7;
		public const int ANCHOR_BOTTOM_WIDTH      = 8;
		public const int ANCHOR_BOTTOM_RIGHT      = 9;
		public const int ANCHOR_CENTER_HORZ_BOTTOM = 10;
		public const int ANCHOR_CENTER_VERT       = 11;
		public const int ANCHOR_CENTER_VERT_RIGHT = 12;
		public const int ANCHOR_CENTER            = 13;
		/// <summary>
		/// Text orientation values share the numbers 0 and 1 with the hide/show pair below, so the
		/// compiler cannot catch one group used in place of the other.
		/// </summary>
		public const int ZD_TextHorzUp            = 0;
		public const int ZD_TextVertUp            = 1;
		public const int ZD_TextVertDn            = 2;
		public const int ZD_HIDE                  = 0;
		public const int ZD_SHOW                  = 1;
		/// <summary>
		/// The redraw flag is negative (-1), which keeps it distinct from the deferred value 0.
		/// </summary>
		public const int ZD_DRAW_REDRAW = -1;
		public const int ZD_DRAW_DEFERRED = 0;
		/// <summary>
		/// Apart from 0, these style values sit on separate bits, so a combination such as
		/// ZS_VISIBLE | ZS_DRAFT = 5 stays unambiguous.
		/// </summary>
		public const int ZS_HIDDEN                = 0;
		public const int ZS_VISIBLE               = 1;
		public const int ZS_SCROLL                = 2;
		public const int ZS_DRAFT                 = 4;

		// Zcontrol has properties
		public const int ZI_FitToWindow           = 7;
		/// <summary>
		/// The quality values (-1, 1, 2) are a separate group from FitToWindow (7) and the other
		/// property numbers, even though all share the ZI_ prefix.
		/// </summary>
		public const int ZI_QualityDefault        = -1;
		public const int ZI_QualityGood           = 1;
		public const int ZI_QualityHigh           = 2;
		public const int ZI_Horizontal            = 3;
		public const int ZI_Vertical              = 4;
		public const int ZI_GradientTop           = 5;
		public const int ZI_GradientBottom        = 6;
		public const int ZI_ZoomWindow            = 11;
		public const int ZI_Orientation           = 13;		
		/// <summary>
		/// These numbers match GDI+'s RotateFlipType, where 4 flips on X and 6 flips on Y.
		/// </summary>
		public const int RotateNoneFlipNone       = 0;
		public const int Rotate90FlipNone         = 1;
		public const int Rotate180FlipNone        = 2;
		public const int Rotate270FlipNone        = 3;
		public const int RotateNoneFlipX          = 4;
		public const int RotateNoneFlipY          = 6;
		
		/// <summary>
		/// With no CharSet given, string arguments are marshalled as ANSI, and Boolean results use
		/// the 4-byte Win32 BOOL form by default.
		/// </summary>
		[DllImport(GDIMAGE)]
		public static extern bool RegisterGDImageClass();
		[DllImport(GDIMAGE)]
		public static extern void ZI_SetFromFile(IntPtr hCtrl, string zFullPath);
		[DllImport(GDIMAGE)]
		public static extern void ZI_SetAnchorMode(IntPtr hCtrl, int AnchorMode);
		[DllImport(GDIMAGE)]
		public static extern string ZI_LoadDialog(IntPtr hParent);
		[DllImport(GDIMAGE)]
		public static extern void ZI_SetProperty(IntPtr hCtrl, int nProperty, int nParam);
		[DllImport(GDIMAGE)]
		public static extern int ZI_GetProperty(IntPtr hCtrl, int nProperty);
		[DllImport(GDIMAGE)]
		public static extern int ZI_GetDC(IntPtr hCtrl);
		/// <summary>
		/// Width and Height come back through out parameters, so callers must supply variables
		/// rather than values.
		/// </summary>
		[DllImport(GDIMAGE)]
		public static extern void ZI_GetBitmapSize(IntPtr hBitmap, out int Width, out int Height);
		[DllImport(GDIMAGE)]
		public static extern int zLoadImageFromFile(string zFullName, out int imgW, out int imgH, int Orientation);
		[DllImport(GDIMAGE)]
		public static extern int zSaveImageToFile(string zFullName, int Img, int Quality);
		/// <summary>
		/// The style argument takes a ZS_ value and the orientation argument takes a ZD_Text value.
		/// </summary>
		[DllImport(GDIMAGE)]
		public static extern int ZD_DrawTextToCtrl(IntPtr hCtrl, string zUseTex,
			int x, int y, uint ColrARGB, string zUseFont, int UseSize,
			int ObjID, int ZS_STYLE, int UseShadow, int Orientation);
		[DllImport(GDIMAGE)]
		public static extern uint ZD_ColorARGB(byte AlphaChannel, int RGB);
		[DllImport(GDIMAGE)]
		public static extern int ZI_CreateImageBackground(IntPtr hCtrl, int Width, int Height);
		[DllImport(GDIMAGE)]
		public static extern IntPtr ZI_CreateBitmapFromFile(string zFullName, out int Width, out int Height);
		[DllImport(GDIMAGE)]
		public static extern int ZD_DrawBitmapToCtrl(IntPtr hCtrl, int x, int y, IntPtr Bitmap, uint ColorARGB, int ID, int Style);
		[DllImport(GDIMAGE)]
		public static extern void ZD_SetObjectImageLabel(int ObjID, string zlabel);
		[DllImport(GDIMAGE)]
		public static extern void ZD_SetObjectScroll(int ObjID, Boolean TrueFalse);
		[DllImport(GDIMAGE)]
		public static extern void ZD_UsePngOpacity(int ObjID, Boolean TrueFalse);
		[DllImport(GDIMAGE)]
		public static extern string ZI_Version();
		[DllImport(GDIMAGE)]
		public static extern IntPtr ZI_CreateWindow(IntPtr hParent, int x, int y, int xW, int yH, int ControlID);
		[DllImport(GDIMAGE)]
		public static extern int ZI_GetMovingSpriteID();
		[DllImport(GDIMAGE)]
		public static extern void ZD_GetObjectXY(int ObjID, out int x, out int y);
		[DllImport(GDIMAGE)]
		public static extern void ZD_GetObjectXYcapture(int ObjID, out int x, out int y);
		[DllImport(GDIMAGE)]
		public static extern void ZD_SetObjectXY(int ObjID, int x, int y, int RedrawParent);
		[DllImport(GDIMAGE)]
		public static extern int ZI_MouseOverObjectID();
		[DllImport(GDIMAGE)]
		public static extern string ZD_GetObjectImageLabel(int ObjID);
		[DllImport(GDIMAGE)]
		public static extern void ZD_GetObjectBound(int ObjID, out int BoundWidth, out int BoundHeight);
		[DllImport(GDIMAGE)]
		public static extern void ZI_UpdateWindow(IntPtr hCtrl, Boolean EraseFlag);
		[DllImport(GDIMAGE)]
		public static extern IntPtr ZI_GetBMP(IntPtr hCtrl);
		[DllImport(GDIMAGE)] public static extern Boolean ZD_GetObjectScroll(int ObjID);
		[DllImport(GDIMAGE)] public static extern int ZI_GetObjectFocusID();
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsCtrlKeyPressed();
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsShiftKeyPressed(); 
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsAltKeyPressed(); 
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsKeyDown(int CheckKey); 
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsLButtonDown();
		[DllImport(GDIMAGE)] public static extern Boolean ZI_IsRButtonDown();

		// The desktop capture could be used for translucency effects
		public static void CaptureDesktop(IntPtr hCtrl)
		{
			// Only the primary screen's bounds are used. On a 1920×1080 primary display, w = 1920
			// and h = 1080, and other monitors are left out of the copy.
			int w = Screen.PrimaryScreen.Bounds.Width;
			int h = Screen.PrimaryScreen.Bounds.Height;
			// The background is created before its DC is fetched, so the blit target exists at w
			// by h when the copy runs.
			ZI_CreateImageBackground(hCtrl, w, h);
			int mydc = ZI_GetDC(hCtrl);
			// Get a Handle to DESKTOP DC
			IntPtr hDesk = Win32.Api.GetDesktopWindow();	
			// This DC belongs to the desktop window and must go back through ReleaseDC with the
			// same window handle, as the last step does.
			int desk_dc = Win32.Api.GetWindowDC(hDesk);
			// Copy DESKTOP DC to MY DC
			Win32.Api.BitBlt(mydc, 0, 0, w, h, 
				desk_dc, 0, 0, Win32.Api.SRCCOPY);
			// Release the desktop DC
			Win32.Api.ReleaseDC(hDesk, desk_dc);
		}
	}
}
