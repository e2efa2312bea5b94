// Stand-in for gdimage.dll, user32.dll and gdi32.dll under Mono: the managed part, called through
// the native bridge (bridge.c). It is neither the maker's library nor Windows': it does what
// AeroGlass calls, with Windows Forms and System.Drawing on Mono's own controls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stubs
{
internal delegate bool EventProc(IntPtr hWnd, uint wMsg, uint wParam, uint lParam);

/// <summary>
/// A bitmap or a rendered text that a control paints at X,Y of its background bitmap.
/// </summary>
internal class GDObject
{
public int ID, X, Y;
public GDImageWindow Owner;
public Bitmap Image;
public bool Visible, Scroll;
public string Label = "";

/// <summary>
/// The image's size; a loose object (see Native.Find) has none.
/// </summary>
public Size Size
    {
    get { return Image == null ? Size.Empty : Image.Size; }
    }
}

/// <summary>
/// The control that ZI_CreateWindow makes: it paints its background, then its objects in the
/// order they were added, and hands mouse and key events to the registered callbacks.
/// </summary>
internal class GDImageWindow : Control
{
public Bitmap Background;
public IntPtr BackgroundHandle;
public int BackgroundDC;
public Dictionary<int, int> Properties = new Dictionary<int, int>();

public GDImageWindow()
    {
    SetStyle(ControlStyles.Selectable | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
        | ControlStyles.OptimizedDoubleBuffer, true);
    }

protected override bool IsInputKey(Keys keyData)
    {
    return true;
    }

protected override void OnPaint(PaintEventArgs e)
    {
    if (Background != null)
       {
       e.Graphics.DrawImage(Background, 0, 0, Background.Width, Background.Height);
       }
    foreach (GDObject obj in Native.Objects)
        {
        if (obj.Owner == this && obj.Visible)
           {
           e.Graphics.DrawImage(obj.Image, new Rectangle(new Point(obj.X, obj.Y), obj.Size));
           }
        }
    }

protected override void OnMouseDown(MouseEventArgs e)
    {
    Native.MouseWindow = this;
    Native.MousePoint = e.Location;
    if (e.Button == MouseButtons.Left)
       {
       Focus();
       GDObject obj = Native.ObjectAt(this, e.Location);
       Native.FocusID = Native.MovingID = obj == null ? 0 : obj.ID;
       if (obj != null)
          {
          Native.Hold = new Point(e.X - obj.X, e.Y - obj.Y);
          }
       Native.Send(this, Native.WM_LBUTTONDOWN, 0, e.Location);
       }
    else if (e.Button == MouseButtons.Right)
       {
       Native.Send(this, Native.WM_RBUTTONDOWN, 0, e.Location);
       }
    }

/// <summary>
/// The callback runs first, with the dragged sprite still at its old place; then the sprite
/// follows the cursor, less where it was taken hold of.
/// </summary>
protected override void OnMouseMove(MouseEventArgs e)
    {
    Native.MouseWindow = this;
    Native.MousePoint = e.Location;
    if (Native.Send(this, Native.WM_MOUSEMOVE, 0, e.Location) == false && Native.MovingID != 0)
       {
       Native.ZD_SetObjectXY(Native.MovingID, e.X - Native.Hold.X, e.Y - Native.Hold.Y, 0);
       Invalidate();
       }
    }

protected override void OnMouseUp(MouseEventArgs e)
    {
    Native.MovingID = 0;
    }

/// <summary>
/// The modifiers of the key event count as pressed while its callback runs.
/// </summary>
protected override void OnKeyDown(KeyEventArgs e)
    {
    Native.KeyModifiers = e.Modifiers;
    e.Handled = Native.Send(this, Native.WM_KEYDOWN, (uint)e.KeyCode, Point.Empty);
    Native.KeyModifiers = Keys.None;
    }
}

[StructLayout(LayoutKind.Sequential)]
internal struct RECT
{
public int left, top, right, bottom;
}

/// <summary>
/// The exports of the three DLLs, each under its own name, as the bridge calls them.
/// </summary>
internal static class Native
{
public const int WM_KEYDOWN = 0x0100, WM_MOUSEMOVE = 0x0200, WM_LBUTTONDOWN = 0x0201, WM_RBUTTONDOWN = 0x0204;
private const int GWLP_ID = -12;
private static readonly IntPtr Desktop = new IntPtr(-1);
private static int NextHandle = 0x1000;
private static readonly Dictionary<int, object> Handles = new Dictionary<int, object>();
private static readonly Dictionary<Control, int> ControlIDs = new Dictionary<Control, int>();
private static readonly Dictionary<int, IntPtr> Callbacks = new Dictionary<int, IntPtr>();
public static readonly List<GDObject> Objects = new List<GDObject>();
public static GDImageWindow MouseWindow;
public static Point MousePoint, Hold;
public static int MovingID, FocusID;
public static Keys KeyModifiers;

private static int NewHandle(object value)
    {
    NextHandle += 4;
    Handles[NextHandle] = value;
    return NextHandle;
    }

private static GDImageWindow Window(IntPtr hCtrl)
    {
    return (GDImageWindow)Control.FromHandle(hCtrl);
    }

/// <summary>
/// An ID that holds no object finds a loose one: it reads as 0 and moves nothing on screen.
/// </summary>
private static GDObject Find(int id)
    {
    return Objects.Find(o => o.ID == id) ?? new GDObject();
    }

/// <summary>
/// The topmost visible object of the control under a point. Properties 3 and 4, the background's
/// offsets in the control, stay 0, since the stand-in does not scroll.
/// </summary>
public static GDObject ObjectAt(GDImageWindow w, Point p)
    {
    for (int i = Objects.Count - 1; i >= 0; i--)
        {
        GDObject o = Objects[i];
        if (o.Owner == w && o.Visible && new Rectangle(new Point(o.X, o.Y), o.Size).Contains(p))
           {
           return o;
           }
        }
    return null;
    }

/// <summary>
/// Calls the callback registered for the message, if any; true when it handled the event.
/// </summary>
public static bool Send(GDImageWindow w, int wMsg, uint wParam, Point p)
    {
    IntPtr proc;
    if (Callbacks.TryGetValue(wMsg, out proc) == false)
       {
       return false;
       }
    uint lParam = (uint)((p.Y & 0xFFFF) << 16 | (p.X & 0xFFFF));
    Delegate d = Marshal.GetDelegateForFunctionPointer(proc, typeof(EventProc));
    return (bool)d.DynamicInvoke(w.Handle, (uint)wMsg, wParam, lParam);
    }

private static void AddObject(IntPtr hCtrl, int id, int x, int y, Bitmap image, int style)
    {
    Objects.RemoveAll(o => o.ID == id);
    GDObject obj = new GDObject();
    obj.ID = id;
    obj.Owner = Window(hCtrl);
    obj.Image = image;
    obj.X = x;
    obj.Y = y;
    obj.Visible = (style & 1) != 0;
    obj.Scroll = (style & 2) != 0;
    Objects.Add(obj);
    obj.Owner.Invalidate();
    }

// gdimage.dll

public static bool RegisterGDImageClass()
    {
    return true;
    }

public static IntPtr ZI_CreateWindow(IntPtr hParent, int x, int y, int xW, int yH, int ControlID)
    {
    GDImageWindow w = new GDImageWindow();
    w.SetBounds(x, y, xW, yH);
    Control.FromHandle(hParent).Controls.Add(w);
    w.BringToFront();
    ControlIDs[w] = ControlID;
    w.Disposed += delegate { Objects.RemoveAll(o => o.Owner == w); ControlIDs.Remove(w); };
    return w.Handle;
    }

public static void ZI_EventMessage(IntPtr pCodePtr, int wMsg, bool SetReset)
    {
    if (SetReset)
       {
       Callbacks[wMsg] = pCodePtr;
       }
    else
       {
       Callbacks.Remove(wMsg);
       }
    }

public static void ZI_SetProperty(IntPtr hCtrl, int nProperty, int nParam)
    {
    Window(hCtrl).Properties[nProperty] = nParam;
    }

public static int ZI_GetProperty(IntPtr hCtrl, int nProperty)
    {
    int value;
    Window(hCtrl).Properties.TryGetValue(nProperty, out value);
    return value;
    }

public static int ZI_CreateImageBackground(IntPtr hCtrl, int Width, int Height)
    {
    GDImageWindow w = Window(hCtrl);
    w.Background = new Bitmap(Width, Height);
    int handle = NewHandle(w.Background);
    w.BackgroundHandle = new IntPtr(handle);
    w.BackgroundDC = NewHandle(w.Background);
    w.Invalidate();
    return handle;
    }

public static int ZI_GetDC(IntPtr hCtrl)
    {
    return Window(hCtrl).BackgroundDC;
    }

public static IntPtr ZI_GetBMP(IntPtr hCtrl)
    {
    return Window(hCtrl).BackgroundHandle;
    }

public static void ZI_GetBitmapSize(IntPtr hBitmap, out int Width, out int Height)
    {
    Bitmap b = (Bitmap)Handles[hBitmap.ToInt32()];
    Width = b.Width;
    Height = b.Height;
    }

/// <summary>
/// The program passes a path with a Windows separator.
/// </summary>
public static IntPtr ZI_CreateBitmapFromFile(string zFullName, out int Width, out int Height)
    {
    Bitmap b = new Bitmap(zFullName.Replace('\\', Path.DirectorySeparatorChar));
    Width = b.Width;
    Height = b.Height;
    return new IntPtr(NewHandle(b));
    }

/// <summary>
/// The object keeps its own copy, so the program may delete its bitmap. The PNG's alpha channel
/// is always drawn, so the colour argument takes no part.
/// </summary>
public static int ZD_DrawBitmapToCtrl(IntPtr hCtrl, int x, int y, IntPtr Bitmap, uint ColorARGB, int ID, int Style)
    {
    AddObject(hCtrl, ID, x, y, new Bitmap((Bitmap)Handles[Bitmap.ToInt32()]), Style);
    return ID;
    }

/// <summary>
/// The text is rendered once into the object's bitmap, with a shadow when asked, so its bound is
/// the measured text. Only horizontal text is drawn.
/// </summary>
public static int ZD_DrawTextToCtrl(IntPtr hCtrl, string zUseTex, int x, int y, uint ColrARGB,
    string zUseFont, int UseSize, int ObjID, int ZS_STYLE, int UseShadow, int Orientation)
    {
    Font font = new Font(zUseFont, UseSize, GraphicsUnit.Pixel);
    Size size;
    using (Bitmap probe = new Bitmap(1, 1))
    using (Graphics g = Graphics.FromImage(probe))
        {
        size = Size.Ceiling(g.MeasureString(zUseTex, font));
        }
    Bitmap image = new Bitmap(size.Width + 2, size.Height + 2);
    using (Graphics g = Graphics.FromImage(image))
    using (Brush shadow = new SolidBrush(Color.FromArgb(128, Color.Black)))
    using (Brush brush = new SolidBrush(Color.FromArgb(unchecked((int)ColrARGB))))
        {
        g.TextRenderingHint = TextRenderingHint.AntiAlias;
        if (UseShadow != 0)
           {
           g.DrawString(zUseTex, font, shadow, 2, 2);
           }
        g.DrawString(zUseTex, font, brush, 0, 0);
        }
    AddObject(hCtrl, ObjID, x, y, image, ZS_STYLE);
    return ObjID;
    }

/// <summary>
/// A COLORREF holds red in its low byte; ARGB holds blue there.
/// </summary>
public static uint ZD_ColorARGB(byte AlphaChannel, int RGB)
    {
    return (uint)Color.FromArgb(AlphaChannel, RGB & 0xFF, (RGB >> 8) & 0xFF, (RGB >> 16) & 0xFF).ToArgb();
    }

public static void ZD_SetObjectImageLabel(int ObjID, string zlabel)
    {
    Find(ObjID).Label = zlabel;
    }

public static string ZD_GetObjectImageLabel(int ObjID)
    {
    return Find(ObjID).Label;
    }

public static void ZD_SetObjectScroll(int ObjID, bool TrueFalse)
    {
    Find(ObjID).Scroll = TrueFalse;
    }

public static bool ZD_GetObjectScroll(int ObjID)
    {
    return Find(ObjID).Scroll;
    }

/// <summary>
/// PNG opacity is always drawn.
/// </summary>
public static void ZD_UsePngOpacity(int ObjID, bool TrueFalse)
    {
    }

public static void ZD_GetObjectXY(int ObjID, out int x, out int y)
    {
    GDObject o = Find(ObjID);
    x = o.X;
    y = o.Y;
    }

/// <summary>
/// RedrawParent -1 repaints the control now; 0 leaves it to the next repaint.
/// </summary>
public static void ZD_SetObjectXY(int ObjID, int x, int y, int RedrawParent)
    {
    GDObject o = Find(ObjID);
    o.X = x;
    o.Y = y;
    if (RedrawParent == -1 && o.Owner != null)
       {
       o.Owner.Refresh();
       }
    }

public static void ZD_GetObjectXYcapture(int ObjID, out int x, out int y)
    {
    x = ObjID == MovingID ? Hold.X : 0;
    y = ObjID == MovingID ? Hold.Y : 0;
    }

public static void ZD_GetObjectBound(int ObjID, out int BoundWidth, out int BoundHeight)
    {
    GDObject o = Find(ObjID);
    BoundWidth = o.Size.Width;
    BoundHeight = o.Size.Height;
    }

/// <summary>
/// Over the background it answers the control's own ID.
/// </summary>
public static int ZI_MouseOverObjectID()
    {
    if (MouseWindow == null)
       {
       return 0;
       }
    GDObject o = ObjectAt(MouseWindow, MousePoint);
    return o == null ? ControlIDs[MouseWindow] : o.ID;
    }

public static int ZI_GetMovingSpriteID()
    {
    return MovingID;
    }

public static int ZI_GetObjectFocusID()
    {
    return FocusID;
    }

public static bool ZI_IsCtrlKeyPressed()
    {
    return ((Control.ModifierKeys | KeyModifiers) & Keys.Control) != 0;
    }

public static bool ZI_IsShiftKeyPressed()
    {
    return ((Control.ModifierKeys | KeyModifiers) & Keys.Shift) != 0;
    }

public static void ZI_UpdateWindow(IntPtr hCtrl, bool EraseFlag)
    {
    Window(hCtrl).Refresh();
    }

// user32.dll

public static IntPtr GetDlgItem(IntPtr hDlg, int nIDDlgItem)
    {
    Control parent = Control.FromHandle(hDlg);
    int id;
    if (parent != null)
       {
       foreach (Control c in parent.Controls)
           {
           if (ControlIDs.TryGetValue(c, out id) && id == nIDDlgItem)
              {
              return c.Handle;
              }
           }
       }
    return IntPtr.Zero;
    }

public static int GetDlgCtrlID(IntPtr hWnd)
    {
    Control c = Control.FromHandle(hWnd);
    int id;
    return c != null && ControlIDs.TryGetValue(c, out id) ? id : 0;
    }

/// <summary>
/// Only the control ID is kept; the previous one is returned.
/// </summary>
public static int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong)
    {
    if (nIndex != GWLP_ID)
       {
       return 0;
       }
    int old = GetDlgCtrlID(hWnd);
    ControlIDs[Control.FromHandle(hWnd)] = dwNewLong;
    return old;
    }

/// <summary>
/// A status bar that shows panels shows the text in its first part, as the Windows one does.
/// </summary>
public static bool SetWindowText(IntPtr hWnd, string lpString)
    {
    Control c = Control.FromHandle(hWnd);
    if (c == null)
       {
       return false;
       }
    c.Text = lpString;
    StatusBar bar = c as StatusBar;
    if (bar != null && bar.ShowPanels)
       {
       if (bar.Panels.Count == 0)
          {
          StatusBarPanel panel = new StatusBarPanel();
          panel.AutoSize = StatusBarPanelAutoSize.Spring;
          bar.Panels.Add(panel);
          }
       bar.Panels[0].Text = lpString;
       }
    return true;
    }

public static bool GetClientRect(IntPtr hWnd, ref RECT lpRect)
    {
    Control c = Control.FromHandle(hWnd);
    lpRect = new RECT();
    lpRect.right = c.ClientSize.Width;
    lpRect.bottom = c.ClientSize.Height;
    return true;
    }

public static bool MoveWindow(IntPtr hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint)
    {
    Control c = Control.FromHandle(hWnd);
    if (c == null)
       {
       return false;
       }
    c.SetBounds(X, Y, nWidth, nHeight);
    return true;
    }

public static IntPtr GetDesktopWindow()
    {
    return Desktop;
    }

/// <summary>
/// A window DC is the screen from the window's top left corner; the desktop's is the whole screen.
/// </summary>
public static int GetWindowDC(IntPtr hWnd)
    {
    Control c = Control.FromHandle(hWnd);
    return NewHandle(c == null ? Point.Empty : c.PointToScreen(Point.Empty));
    }

public static int ReleaseDC(IntPtr hWnd, int hDC)
    {
    return Handles.Remove(hDC) ? 1 : 0;
    }

// gdi32.dll

public static bool DeleteObject(IntPtr hObject)
    {
    object o;
    if (Handles.TryGetValue(hObject.ToInt32(), out o) == false)
       {
       return false;
       }
    ((IDisposable)o).Dispose();
    return Handles.Remove(hObject.ToInt32());
    }

/// <summary>
/// Copies from a window DC (the screen) to a bitmap DC; only SRCCOPY is called.
/// </summary>
public static bool BitBlt(int hdcDest, int nXDest, int nYDest, int nWidth, int nHeight,
    int hdcSrc, int nXSrc, int nYSrc, int dwRop)
    {
    Point origin = (Point)Handles[hdcSrc];
    using (Graphics g = Graphics.FromImage((Bitmap)Handles[hdcDest]))
        {
        g.CopyFromScreen(origin.X + nXSrc, origin.Y + nYSrc, nXDest, nYDest, new Size(nWidth, nHeight));
        }
    return true;
    }
}
}
