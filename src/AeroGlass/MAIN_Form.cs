/*
 * Hosts a native image control on the form and lets the user drag or nudge sprites over a desktop
 * capture. The constructor registers the control class and creates the control over the hidden
 * template panel. It then subscribes a static callback to four window messages, captures the
 * desktop and adds four PNG sprites and a text object. The callback is static, so it reaches the
 * form only through the static window handle and glue flag. Resize and Shown keep the control on
 * the template's bounds, the Fit button arranges the objects around the glass sprite, and closing
 * deletes the loaded bitmaps.
 */
using System;
using System.Windows.Forms;

namespace AeroGlass
{
public partial class MAIN_Form : System.Windows.Forms.Form
{
/// <summary>
/// Set at the end of a successful constructor; while it is zero, the callback's GetDlgItem lookup
/// matches no control, so the callback returns false.
/// </summary>
public static IntPtr hFORM_Main = IntPtr.Zero;
/// <summary>
/// Mirror of CHECK_Glue.Checked, read by the static callback while a sprite is dragged.
/// </summary>
public static Boolean CHECK_Glue_Checked = false;
/// <summary>
/// Keeps a reference to the delegate handed to native code, so the garbage collector does not
/// reclaim it while the DLL can still call it.
/// </summary>
private static CallBack UseCallBack = null; 

private const string Times_New_Roman = "Times New Roman";
/// <summary>
/// Object IDs inside the control: the text is 9 and the four sprites are 11 to 14; ID_FIRST and
/// ID_LAST bound the range that the glue loop walks.
/// </summary>
private const int ID_OBJECT_TEXT   = 9;
private const int ID_FIRST         = 9;
private const int ID_OBJECT_SPRITE = 10;
private const int ID_AERO_GLASS    = 11;
private const int ID_LIGHT         = 12;
private const int ID_TWIN          = 13;
private const int ID_BRUSH         = 14;  /* these are the objects that can be sprited on the background to verify the transparency capabilities */
private const int ID_LAST          = 14;
/// <summary>
/// ID_CTRL identifies the native control; the other three are given to the WinForms controls in the
/// constructor so that GetDlgItem can find them.
/// </summary>
private const int ID_CTRL          = 100;
private const int ID_STATUS_Main   = 102;
private const int ID_BTN_Fit       = 103;
private const int ID_CHECK_Glue    = 104;

/// <summary>
/// One slot per sprite bitmap, filled in the order aero, light, twin, paint brush and zeroed on
/// close.
/// </summary>
IntPtr[] SpriteBitmap = new IntPtr[4];

public MAIN_Form()
    {   
    UseCallBack = new CallBack(GDImageCallBack); 
    InitializeComponent();
    // If registration fails, none of the setup below runs and hFORM_Main stays zero, so the form
    // shows only its WinForms controls.
    if (global::GDImage.GI.RegisterGDImageClass() == true)
       {
       GDImage_Ctrl_Template.Visible = false; 
       GDImage_Ctrl_Template.Enabled = false;
       // The panel stays hidden and disabled and only supplies the position and size the native
       // control is created with.
       IntPtr hCtrl = GDImage.CreateControl(GDImage_Ctrl_Template, ID_CTRL);
        
       // Subscribes the callback to exactly the four messages its switch handles.
       GDImage.ZI_EventMessage(UseCallBack, Win32.Api.WM_LBUTTONDOWN, true);
       GDImage.ZI_EventMessage(UseCallBack, Win32.Api.WM_RBUTTONDOWN, true);
       GDImage.ZI_EventMessage(UseCallBack, Win32.Api.WM_KEYDOWN, true);
       GDImage.ZI_EventMessage(UseCallBack, Win32.Api.WM_MOUSEMOVE, true);
       /* register the notifications that you need*/
       global::GDImage.GI.CaptureDesktop(hCtrl);
       AddSpriteToCtrl(hCtrl);
       // Gives the WinForms controls fixed window IDs; the callback and BTN_Fit_Click find windows
       // only through GetDlgItem, and status text is written through ID_STATUS_Main.
       Win32.Api.SetWindowLong(CHECK_Glue.Handle, Win32.Api.GWLP_ID, ID_CHECK_Glue);
       Win32.Api.SetWindowLong(BTN_Fit.Handle, Win32.Api.GWLP_ID, ID_BTN_Fit);
       Win32.Api.SetWindowLong(STATUS_Main.Handle, Win32.Api.GWLP_ID, ID_STATUS_Main);
       hFORM_Main = Handle;
       /* Store a Handle to the main windows, to post messages to it from outside the objects */
       }
    }
    
private void AddSpriteToCtrl(IntPtr hCtrl)
    {
    int x,y,sx,sy;
    uint TransparentColor = UInt32.MaxValue;
    // Trims any trailing backslashes before adding one, so each file name follows exactly one
    // separator.
    String BasePath = Application.StartupPath.TrimEnd(new Char[] {'\\'}) + '\\';
    
    SpriteBitmap[0] = global::GDImage.GI.ZI_CreateBitmapFromFile(BasePath + "aero.png", out sx, out sy);
    SpriteBitmap[1] = global::GDImage.GI.ZI_CreateBitmapFromFile(BasePath + "light.png", out sx, out sy);
    SpriteBitmap[2] = global::GDImage.GI.ZI_CreateBitmapFromFile(BasePath + "twin.png", out sx, out sy);
    SpriteBitmap[3] = global::GDImage.GI.ZI_CreateBitmapFromFile(BasePath + "paintbrush.png", out sx, out sy);

    Random rnd = new Random();   
    for (int i = 0; i < SpriteBitmap.Length; i++)
         {
         // rnd.Next returns 0 to Width-1, so each sprite's top-left corner starts inside the
         // template's area, though the rest of the sprite may extend past it.
         x = rnd.Next(0, GDImage_Ctrl_Template.Size.Width);
         y = rnd.Next(0, GDImage_Ctrl_Template.Size.Height);
         // The object ID is ID_OBJECT_SPRITE+i+1, so i=0 gives 11 (ID_AERO_GLASS) and i=3 gives 14
         // (ID_BRUSH); the labels and flags below rely on this matching the bitmap order.
         global::GDImage.GI.ZD_DrawBitmapToCtrl(hCtrl, x, y, SpriteBitmap[i], TransparentColor, 
                              ID_OBJECT_SPRITE+i+1, global::GDImage.GI.ZS_VISIBLE);   
         /* Add the sprites to the control*/
         }
    // The label is what the click handlers show in the status bar; the key handler reads the
    // scroll flag back to choose the bitmap size over the client area as its movement bound.
    global::GDImage.GI.ZD_SetObjectImageLabel(ID_AERO_GLASS, "Aero glass");
    global::GDImage.GI.ZD_SetObjectScroll(ID_AERO_GLASS, true);
    global::GDImage.GI.ZD_UsePngOpacity(ID_AERO_GLASS, true);
    
    global::GDImage.GI.ZD_SetObjectImageLabel(ID_LIGHT, "Light");
    global::GDImage.GI.ZD_SetObjectScroll(ID_LIGHT, true);
    global::GDImage.GI.ZD_UsePngOpacity(ID_LIGHT, true);

    global::GDImage.GI.ZD_SetObjectImageLabel(ID_TWIN, "Twin");
    global::GDImage.GI.ZD_SetObjectScroll(ID_TWIN, true);
    global::GDImage.GI.ZD_UsePngOpacity(ID_TWIN, true);
    
    global::GDImage.GI.ZD_SetObjectImageLabel(ID_BRUSH, "Paint brush");
    global::GDImage.GI.ZD_SetObjectScroll(ID_BRUSH, true);
    global::GDImage.GI.ZD_UsePngOpacity(ID_BRUSH, true);

    /* Add a text to the control  */
    UInt32 TextColor = global::GDImage.GI.ZD_ColorARGB(200, Win32.Api.RGB(250,250,255)); 
    // The text takes ID_OBJECT_TEXT (9), which puts it inside the ID_FIRST..ID_LAST range that the
    // glue loop moves.
    global::GDImage.GI.ZD_DrawTextToCtrl(hCtrl, "GDImage Aero Glass", 20, 20, TextColor, 
        Times_New_Roman, 40, ID_OBJECT_TEXT, global::GDImage.GI.ZS_VISIBLE, 1, global::GDImage.GI.ZD_TextHorzUp);
    global::GDImage.GI.ZD_SetObjectScroll(ID_OBJECT_TEXT, true);
    }
    
/// <summary>
/// Returns true only after handling a key press on a focused object; every other path returns
/// false.
/// </summary>
public static Boolean GDImageCallBack(IntPtr hWnd, UInt32 wMsg, UInt32 wParam, UInt32 lParam)
    {
    Boolean Done = false;
    String s, msg;
    int OverObjectID = 0;
    int x,y,lx,ly,nx,ny, CaretXpos, CaretYpos, ScrollX, ScrollY, newID, DeltaX, DeltaY;
    int CanvasXsize, CanvasYsize;
    Int16 Distancepx;
    Win32.Api.RECT ClientRect = new Win32.Api.RECT();
    
    if (hWnd != Win32.Api.GetDlgItem(hFORM_Main, ID_CTRL))
       {
       return Done;
       }
    /* Do the event register concern this object ? */

    
    switch (wMsg)
       {
       case Win32.Api.WM_LBUTTONDOWN:
        {
        OverObjectID = global::GDImage.GI.ZI_MouseOverObjectID();
        // The hit ID equals the control's own dialog ID (ID_CTRL, 100) when no object is under the
        // cursor; the status bar then shows Background.
        if (OverObjectID == Win32.Api.GetDlgCtrlID(hWnd)) /*No object under the cursor ?*/
            {
            s = "Background";
            }
        else /* The cursor is over an object, at least the background control */
            {
            s = global::GDImage.GI.ZD_GetObjectImageLabel(OverObjectID);
            }
        msg = "WM_LBUTTONDOWN on object" + OverObjectID + " >" + s + "<";
        Win32.Api.SetWindowText(
          Win32.Api.GetDlgItem(hFORM_Main, ID_STATUS_Main), msg);
        break;
        }
       case Win32.Api.WM_RBUTTONDOWN:
        {
        OverObjectID = global::GDImage.GI.ZI_MouseOverObjectID();
        if (OverObjectID == Win32.Api.GetDlgCtrlID(hWnd))
            {
            s = "Background";
            }
        else
            {
            s = global::GDImage.GI.ZD_GetObjectImageLabel(OverObjectID);
            }
        // lParam carries the cursor position: the low word is x and the high word is y.
        msg = "WM_RBUTTONDOWN on object" + OverObjectID + " >" + s + "< at location " +
            Win32.Api.LoWrd(lParam).ToString() + "," +
            Win32.Api.HiWrd(lParam).ToString();
        Win32.Api.SetWindowText(
          Win32.Api.GetDlgItem(hFORM_Main, ID_STATUS_Main), msg);
        break;
        }
        
       case Win32.Api.WM_MOUSEMOVE:
        {
        /* moving sprite */
        OverObjectID = global::GDImage.GI.ZI_GetMovingSpriteID(); 
        // Has an effect only while a sprite is being dragged and gluing is on.
        if (OverObjectID != 0)
            {
            if (CHECK_Glue_Checked == true)
               {
               x = Win32.Api.LoWrd(lParam);
               y = Win32.Api.HiWrd(lParam);
               /* The mouse pointer is the Control coordinates,
               * where is bitmap within this Control ? */
               ScrollX = global::GDImage.GI.ZI_GetProperty(hWnd, global::GDImage.GI.ZI_Horizontal);
               // ZI_Horizontal and ZI_Vertical are added to the control coordinates to get bitmap
               // coordinates, as the comment below explains.
               ScrollY = global::GDImage.GI.ZI_GetProperty(hWnd, global::GDImage.GI.ZI_Vertical);
               
               global::GDImage.GI.ZD_GetObjectXY(OverObjectID, out lx, out ly);
               global::GDImage.GI.ZD_GetObjectXYcapture(OverObjectID, out CaretXpos, out CaretYpos);
               // The shift is taken from the cursor minus the capture offset, plus ScrollX and
               // ScrollY, minus the sprite's stored position. For example, x=100, caret=10,
               // ScrollX=0 and lx=80 give DeltaX=10.
               DeltaX = (x - CaretXpos + ScrollX) - lx;
               DeltaY = (y - CaretYpos + ScrollY) - ly;
               /* To have the other objects following using the cursor relative coordinates on a bitmap,
               * the delta distance should considered the bitmap coordinates */
               for (newID = ID_FIRST; newID <= ID_LAST; newID++)
                   {
                   if (newID != OverObjectID)   /* It needs to follow, not to move */
                       {
                       global::GDImage.GI.ZD_GetObjectXY(newID, out nx, out ny);
                       global::GDImage.GI.ZD_SetObjectXY(newID, nx+DeltaX, ny+DeltaY, global::GDImage.GI.ZD_DRAW_DEFERRED);
                       }
                   }
               }
            }
        break;
        }
        
       case Win32.Api.WM_KEYDOWN:
        {
        OverObjectID = global::GDImage.GI.ZI_GetObjectFocusID();
        if (OverObjectID != 0) /*0 would mean the main Control*/
            {
            global::GDImage.GI.ZD_GetObjectXY(OverObjectID, out x, out y);
            lx = x; ly = y;
            // Step size is 1 px alone, 2 with Shift, 4 with Ctrl, and 16 with Ctrl and Shift.
            if (global::GDImage.GI.ZI_IsCtrlKeyPressed() == true) 
               {
               Distancepx = 4; 
               if (global::GDImage.GI.ZI_IsShiftKeyPressed() == true)
                  {
                  Distancepx = 16;
                  }   
               }
            else
               {
               Distancepx = 1; 
               if (global::GDImage.GI.ZI_IsShiftKeyPressed() == true)
                  {
                  Distancepx = 2;
                  }   
               }
            if (global::GDImage.GI.ZD_GetObjectScroll(OverObjectID) == true)
               {
               global::GDImage.GI.ZI_GetBitmapSize(global::GDImage.GI.ZI_GetBMP(
                 Win32.Api.GetDlgItem(hFORM_Main, ID_CTRL)), out CanvasXsize, out CanvasYsize);
               }
            else
               {
               Win32.Api.GetClientRect(
                 Win32.Api.GetDlgItem(hFORM_Main, ID_CTRL), ref ClientRect);
               CanvasXsize = ClientRect.right;
               CanvasYsize = ClientRect.bottom;
               }
            /*the move must stay in the parent area, that is, CanvasSize*/
            global::GDImage.GI.ZD_GetObjectBound(OverObjectID, out nx, out ny);
            // Arrow moves stop once the object is half outside the canvas on that side. For
            // nx=100, x=-48 and a step of 4, Left gives Math.Max(-52, -50) = -50.
            int NudgeX = nx / 2; int NudgeY = ny / 2;
            switch (wParam)
                {
                // Home and PageUp snap to the left or top edge; End and PageDown put the far edge
                // on the canvas edge, or use 0 if the object is larger. With CanvasXsize=576 and
                // nx=100, End gives x=476.
                case Win32.Api.VK_HOME:
                    {
                    x = 0;
                    break;
                    }
                
                case Win32.Api.VK_END:
                    {
                    x = Math.Max(CanvasXsize - nx, 0);
                    break;
                    }
                
                case Win32.Api.VK_PAGEUP:
                    {
                    y = 0;
                    break;
                    }
                
                case Win32.Api.VK_PAGEDOWN:
                    {
                    y = Math.Max(CanvasYsize - ny, 0);
                    break;
                    }
                 
                case Win32.Api.VK_LEFT:
                 case Win32.Api.VK_NUMPAD4:
                   {
                   if (x > -NudgeX)
                      {
                      x = Math.Max(x - Distancepx, -NudgeX);
                      }
                   break;
                   }
                     
                case Win32.Api.VK_UP:
                 case Win32.Api.VK_NUMPAD8:
                   {
                   if (y > -NudgeY)
                      {
                      y = Math.Max(y - Distancepx, -NudgeY);
                      }
                   break;
                   }
                 
                case Win32.Api.VK_RIGHT:
                 case Win32.Api.VK_NUMPAD6:
                   {
                   // Mirrors Left: x stops at CanvasXsize - NudgeX, e.g. 576 - 50 = 526 for a 100
                   // px wide object.
                   if (x < CanvasXsize - NudgeX)
                      {
                      x = Math.Min(x + Distancepx, CanvasXsize - NudgeX);
                      }
                   break;
                   }
                   
                case Win32.Api.VK_DOWN:
                 case Win32.Api.VK_NUMPAD2:
                   {
                   if (y < CanvasYsize - NudgeY)
                      {
                      y = Math.Min(y + Distancepx, CanvasYsize - NudgeY);
                      }
                      break;
                   }
                }       
            // Redraws only when the position changed; any other key still writes the unchanged
            // coordinates to the status bar and returns true.
            if (x != lx | y != ly)
               {
               lx = x; ly = y;
               global::GDImage.GI.ZD_SetObjectXY(OverObjectID, x, y, global::GDImage.GI.ZD_DRAW_REDRAW);
               }   
            msg = "Object " + OverObjectID + " coordinates " + lx + "," + ly;
            Win32.Api.SetWindowText(
              Win32.Api.GetDlgItem(hFORM_Main, ID_STATUS_Main), msg);
            Done = true;
            }
        break;
        }        
      }  
    return Done;
    }
    
/// <summary>
/// Wired to FormClosed. It deletes each loaded bitmap once and zeroes its slot, so a second call
/// skips them.
/// </summary>
private void FORM_Main_Close(object sender, EventArgs e)
    {
    int s = 0;
    for (s = 0; s < SpriteBitmap.Length; s++)
        {
        if (SpriteBitmap[s] != IntPtr.Zero)
           {
           Win32.Api.DeleteObject(SpriteBitmap[s]);
           }
        SpriteBitmap[s] = IntPtr.Zero;
        }
    }
    
/// <summary>
/// Wired to both Resize and Shown; the template panel is anchored on all sides, so the native
/// control is moved onto its current bounds and repainted.
/// </summary>
private void FORM_Main_Resize(object sender, EventArgs e)
    {
    IntPtr ctrl = GDImage.Ctrl(this.Handle, ID_CTRL);
    Win32.Api.MoveWindow(ctrl, 
           GDImage_Ctrl_Template.Location.X , 
           GDImage_Ctrl_Template.Location.Y, 
           GDImage_Ctrl_Template.Size.Width, 
           GDImage_Ctrl_Template.Size.Height, 
           1);
    }

/// <summary>
/// Copies the state into the static flag because the static callback cannot read the instance
/// checkbox.
/// </summary>
private void CHECK_Glue_CheckedChanged(object sender, EventArgs e)
    {
    if (CHECK_Glue.Checked == true)
       {
       CHECK_Glue_Checked = true;
       }
    else
       {
       CHECK_Glue_Checked = false;
       }
    }

/// <summary>
/// Places each object relative to the glass sprite's new position after reading its bounds; every
/// move uses deferred drawing, and one ZI_UpdateWindow call follows at the end. For a 576x401
/// client area, no scroll and a 300x200 glass, newX=138 and newY=100.
/// </summary>
private void BTN_Fit_Click(object sender, EventArgs e)
    {
    Int32 newX, newY, ObjX, ObjY, ScrollX, ScrollY, GlassWidth, GlassHeight, BoundWidth, BoundHeight; 
    IntPtr ctrl = Win32.Api.GetDlgItem(hFORM_Main, ID_CTRL);
    Win32.Api.RECT ClientRect = new Win32.Api.RECT();
    
    Win32.Api.GetClientRect(ctrl, ref ClientRect);
    ScrollX = global::GDImage.GI.ZI_GetProperty(ctrl, global::GDImage.GI.ZI_Horizontal);
    ScrollY = global::GDImage.GI.ZI_GetProperty(ctrl, global::GDImage.GI.ZI_Vertical);
    global::GDImage.GI.ZD_GetObjectBound(ID_AERO_GLASS, out GlassWidth, out GlassHeight);
    // Centres the glass in the client area, offset by ZI_Horizontal and ZI_Vertical, and never
    // places it below 0.
    newX = Math.Max((ClientRect.right - GlassWidth) / 2 + ScrollX, 0);
    newY = Math.Max((ClientRect.bottom - GlassHeight) / 2 + ScrollY, 0);
    global::GDImage.GI.ZD_SetObjectXY(ID_AERO_GLASS, newX, newY, global::GDImage.GI.ZD_DRAW_DEFERRED);
    
    global::GDImage.GI.ZD_GetObjectBound(ID_OBJECT_TEXT, out BoundWidth, out BoundHeight);
    // Centres the text horizontally on the glass, never left of it, 10 px below its top; a 250 px
    // wide text gives ObjX = 138 + 25 = 163.
    ObjX = newX + Math.Max((GlassWidth - BoundWidth) / 2, 0); 
    ObjY = newY + 10; 
    global::GDImage.GI.ZD_SetObjectXY(ID_OBJECT_TEXT, ObjX, ObjY, global::GDImage.GI.ZD_DRAW_DEFERRED);
   
    global::GDImage.GI.ZD_GetObjectBound(ID_LIGHT, out BoundWidth, out BoundHeight);
    // The light's left edge sits 56% of its width before the glass's right edge, and the light
    // rises a third of its height above the glass top.
    ObjX = newX + GlassWidth - (int)(BoundWidth * .56); 
    ObjY = newY - (BoundHeight / 3); 
    global::GDImage.GI.ZD_SetObjectXY(ID_LIGHT, ObjX, ObjY, global::GDImage.GI.ZD_DRAW_DEFERRED);

    global::GDImage.GI.ZD_GetObjectBound(ID_TWIN, out BoundWidth, out BoundHeight);
    // The twin is 20 px left of the glass, with its bottom 5% of its height below the glass
    // bottom.
    ObjX = newX - 20; 
    ObjY = newY + GlassHeight - (int)(BoundHeight * .95); 
    global::GDImage.GI.ZD_SetObjectXY(ID_TWIN, ObjX, ObjY, global::GDImage.GI.ZD_DRAW_DEFERRED);
    
    global::GDImage.GI.ZD_GetObjectBound(ID_BRUSH, out BoundWidth, out BoundHeight);
    // Roughly centres the brush on the glass using 95% of its width and 110% of its height,
    // clamped so it never starts left of or above the glass.
    ObjX = newX + (int)Math.Max(((GlassWidth - BoundWidth * .95) / 2), 0); 
    ObjY = newY + (int)Math.Max(((GlassHeight - BoundHeight * 1.1) / 2), 0); 
    global::GDImage.GI.ZD_SetObjectXY(ID_BRUSH, ObjX, ObjY, global::GDImage.GI.ZD_DRAW_DEFERRED);
    global::GDImage.GI.ZI_UpdateWindow(ctrl, false);
    }
    }
}
