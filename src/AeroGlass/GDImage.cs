/*
 * Wraps the native image control: an import of gdimage.dll's ZI_EventMessage for subscribing a
 * callback to a window message, and helpers that create the control and set properties on it.
 * CreateControl puts the new control in the given control's parent, at that control's location and
 * size, so an ordinary WinForms control can serve as a layout template. The zoom and thumbnail
 * helpers create a control this way and then set one property on it, and the gradient helper sets
 * the top and bottom colours.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace AeroGlass
{
/* calling gdimage capabilities */
internal class GDImage
{
[DllImport("gdimage.dll", EntryPoint = "ZI_EventMessage")]
public static extern void ZI_EventMessage(CallBack pCodePtr, Int32 wMsg, Boolean SetReset);

/// <summary>
/// Finds the control under hParent by its dialog ID.
/// </summary>
public static IntPtr Ctrl(IntPtr hParent, Int32 ID)
    {
    return Win32.Api.GetDlgItem(hParent, ID);
    }

public static IntPtr CreateControl(Control T, Int32 ID)
    { 
    return global::GDImage.GI.ZI_CreateWindow(T.Parent.Handle, T.Location.X, T.Location.Y, T.Size.Width, T.Size.Height, ID);
    }
 
public static IntPtr CreateZoomControl(Control T, Int32 ID)
    {  
    IntPtr hCtrl = CreateControl(T, ID);
    // ZI_ZoomWindow set to -1 is what separates this from a plain control.
    global::GDImage.GI.ZI_SetProperty(hCtrl, global::GDImage.GI.ZI_ZoomWindow, -1);
    return hCtrl;
    }

public static IntPtr CreateThumbControl(Control T, Int32 ID)
    {
    IntPtr hCtrl = CreateControl(T, ID);
    // ZI_FitToWindow set to -1 is what separates this from a plain control.
    global::GDImage.GI.ZI_SetProperty(hCtrl, global::GDImage.GI.ZI_FitToWindow, -1);
    return hCtrl;
    }

public static void GradiantVert(IntPtr hCtrl, Int32 TopColor, Int32 BottomColor)
    {
    global::GDImage.GI.ZI_SetProperty(hCtrl, global::GDImage.GI.ZI_GradientTop, TopColor);
    global::GDImage.GI.ZI_SetProperty(hCtrl, global::GDImage.GI.ZI_GradientBottom, BottomColor);
    }
}
}
