/*
 * Checks the demo form end to end. Each test gets a fresh form, finds control 100 through
 * GetDlgItem, places the sprites, then feeds clicks, drags and keys by invoking the control's
 * protected handlers through reflection. Results are read back through ZD_GetObjectXY,
 * ZD_GetObjectBound and the status bar text. Sprites are addressed by ID alone, without a control
 * handle, so the tests run one at a time.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AeroGlass;
using GDImage;
using Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AeroGlass.Tests
{
/// <summary>
/// Each test opens MAIN_Form as Program does and acts on it as a user would: through input to
/// the control with ID 100 and through the form's own controls. The glass (11) starts at 10,10;
/// the caption and the other sprites start out of its way at 350,250.
/// </summary>
public class JobTests : IDisposable
{
private readonly MAIN_Form form = new MAIN_Form();
private readonly Control ctrl;

public JobTests()
    {
    form.Show();
    // DoEvents handles the messages queued by Show before control 100 is looked up.
    Application.DoEvents();
    ctrl = Control.FromHandle(Api.GetDlgItem(form.Handle, 100));
    GI.ZD_SetObjectXY(11, 10, 10, 0);
    foreach (int id in new int[] { 9, 12, 13, 14 })
        {
        GI.ZD_SetObjectXY(id, 350, 250, 0);
        }
    }

public void Dispose()
    {
    form.Dispose();
    }

private string Status
    {
    get { return form.Controls["STATUS_Main"].Text; }
    }

private static Point At(int id)
    {
    int x, y;
    GI.ZD_GetObjectXY(id, out x, out y);
    return new Point(x, y);
    }

private void Raise(string handler, EventArgs e)
    {
    // Invoke on the base class's MethodInfo still dispatches to the control's override, so input
    // reaches its handlers without a real window message or focus.
    typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { e });
    }

private void Click(MouseButtons button, int x, int y)
    {
    Raise("OnMouseDown", new MouseEventArgs(button, 1, x, y, 0));
    Raise("OnMouseUp", new MouseEventArgs(button, 1, x, y, 0));
    }

private void Drag(int x, int y, int toX, int toY)
    {
    Raise("OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
    // There is only one move event, so the sprite jumps straight to the target while keeping the
    // offset at which it was grabbed.
    Raise("OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, toX, toY, 0));
    Raise("OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, toX, toY, 0));
    }

private void Key(Keys key)
    {
    Raise("OnKeyDown", new KeyEventArgs(key));
    }

[Fact]
public void StartPutsTheCaptionAndTheFourSpritesOnTheControl()
    {
    Assert.Same(form, ctrl.Parent);
    string[] labels = { "Aero glass", "Light", "Twin", "Paint brush" };
    for (int i = 0; i < labels.Length; i++)
        {
        Assert.Equal(labels[i], GI.ZD_GetObjectImageLabel(11 + i));
        }
    int w, h;
    GI.ZD_GetObjectBound(11, out w, out h);
    Assert.Equal(new Size(300, 200), new Size(w, h));
    GI.ZD_GetObjectBound(9, out w, out h);
    Assert.True(w > 0 && h > 0);
    }

[Fact]
public void LeftClickNamesTheObjectOrTheBackground()
    {
    Click(MouseButtons.Left, 20, 20);
    Assert.Equal("WM_LBUTTONDOWN on object11 >Aero glass<", Status);
    Click(MouseButtons.Left, 330, 100);
    // The point 330,100 lies right of the glass, which spans 10 to 310, and away from the sprites
    // at 350,250, so the control's own ID 100 is reported.
    Assert.Equal("WM_LBUTTONDOWN on object100 >Background<", Status);
    }

[Fact]
public void RightClickAddsTheLocation()
    {
    Click(MouseButtons.Right, 20, 30);
    Assert.Equal("WM_RBUTTONDOWN on object11 >Aero glass< at location 20,30", Status);
    }

[Fact]
public void DragWithGlueMovesTheOthersAlong()
    {
    CheckBox glue = (CheckBox)form.Controls["CHECK_Glue"];
    glue.Checked = true;
    Drag(20, 20, 50, 40);
    // Grabbed at 20,20 with the glass at 10,10, the hold offset is 10,10. Released at 50,40, the
    // glass lands at 40,30, and glue shifts the others by the same 30,20 to 380,270.
    Assert.Equal(new Point(40, 30), At(11));
    Assert.Equal(new Point(380, 270), At(12));
    Assert.Equal(new Point(380, 270), At(9));
    glue.Checked = false;
    Drag(50, 40, 60, 40);
    Assert.Equal(new Point(50, 30), At(11));
    Assert.Equal(new Point(380, 270), At(12));
    }

[Fact]
public void KeysMoveTheClickedObjectWithinTheCanvas()
    {
    Click(MouseButtons.Left, 20, 20);
    Key(Keys.Right);
    Assert.Equal(new Point(11, 10), At(11));
    Key(Keys.Home);
    Key(Keys.PageUp);
    Assert.Equal("Object 11 coordinates 0,0", Status);
    for (int i = 0; i < 10; i++)
        {
        Key(Keys.Left | Keys.Control | Keys.Shift);
        }
    // From 0,0, ten Ctrl+Shift steps of 16 would reach -160, but the object stops at -150, half
    // its 300-pixel width.
    Assert.Equal(new Point(-150, 0), At(11));
    }

[Fact]
public void FitArrangesTheSpritesAroundTheGlass()
    {
    ((Button)form.Controls["BTN_Fit"]).PerformClick();
    // Fit centres the 300 by 200 glass in the client area.
    Point glass = new Point((ctrl.ClientSize.Width - 300) / 2, (ctrl.ClientSize.Height - 200) / 2);
    Assert.Equal(glass, At(11));
    Assert.Equal(glass.Y + 10, At(9).Y);
    Assert.Equal(new Point(glass.X + 250, glass.Y - 30), At(12));
    Assert.Equal(new Point(glass.X - 20, glass.Y + 96), At(13));
    }

/// <summary>
/// Mono leaves hidden controls out of anchoring, so the template is grown here as Windows does.
/// </summary>
[Fact]
public void ResizeKeepsTheControlOnTheTemplate()
    {
    Control template = form.Controls["GDImage_Ctrl_Template"];
    template.Size += new Size(100, 50);
    form.Size += new Size(100, 50);
    Assert.Equal(template.Bounds, ctrl.Bounds);
    }

[Theory]
[InlineData(Keys.None, 1)]
[InlineData(Keys.Shift, 2)]
[InlineData(Keys.Control, 4)]
[InlineData(Keys.Control | Keys.Shift, 16)]
public void ModifiersSetTheStep(Keys modifiers, int step)
    {
    Click(MouseButtons.Left, 20, 20);
    Key(Keys.Down | modifiers);
    // Down changes y only, by 1, 2, 4 or 16 as the rows give.
    Assert.Equal(new Point(10, 10 + step), At(11));
    }

[Fact]
public void EndStopsAtTheBitmapForScrollingObjectsAndAtTheClientAreaForOthers()
    {
    Click(MouseButtons.Left, 20, 20);
    Key(Keys.End);
    // With scrolling on, End puts the glass's right edge at the primary screen's width; with it
    // off, End puts that edge at the client area's width.
    Assert.Equal(Screen.PrimaryScreen.Bounds.Width - 300, At(11).X);
    GI.ZD_SetObjectScroll(11, false);
    Key(Keys.End);
    Assert.Equal(ctrl.ClientSize.Width - 300, At(11).X);
    }

[Fact]
public void KeysMoveNothingAfterAClickOnTheBackground()
    {
    Click(MouseButtons.Left, 330, 100);
    Key(Keys.Right);
    Assert.Equal(new Point(10, 10), At(11));
    // The background click leaves no object in focus, so the key changes nothing and the status
    // still shows the click.
    Assert.Equal("WM_LBUTTONDOWN on object100 >Background<", Status);
    }
}
}
