using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace CalriNia
{
    /// <summary>
    /// Gives every child of a container move and resize with the left mouse button. Inside a child
    /// the cursor is SizeAll and a drag moves it; within edgewidth pixels of an edge or corner the
    /// cursor is the matching size cursor and a drag moves that edge. Form1 calls creatinitProperty
    /// before it attaches its own mouse handlers, so these run first, and Form1's handlers read
    /// the cursor set here to tell a move (SizeAll) from a resize.
    /// </summary>
    public class DragComponent
    {
        /// <summary>
        /// True from the mouse-down to the mouse-up of a drag. While it is set, Form1's
        /// LocationChanged and SizeChanged handlers only refresh the text boxes; the grid snapping,
        /// overlap check and saving run once, when the drag ends.
        /// </summary>
        public static bool lCtrlmoving = false;

        /// <summary>
        /// Width in pixels of the band along each edge that resizes instead of moving.
        /// </summary>
        private const int edgewidth = 5;
        /// <summary>
        /// Controls that already have the handlers, so calling creatinitProperty again after each
        /// add attaches them only to the new ones.
        /// </summary>
        private List<Control> attached = new List<Control>();
        private bool dragging = false;
        private bool resizing = false;
        private bool edgeleft, edgetop, edgeright, edgebottom;
        /// <summary>
        /// Pointer position at mouse-down, in screen coordinates, so moving the control itself does
        /// not change the reference point.
        /// </summary>
        private Point pressscreen;

        /// <summary>
        /// Attaches the mouse handlers to every child of parent that does not have them yet.
        /// </summary>
        public void creatinitProperty(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (attached.Contains(c)) continue;
                attached.Add(c);
                c.MouseDown += new MouseEventHandler(control_MouseDown);
                c.MouseMove += new MouseEventHandler(control_MouseMove);
                c.MouseUp += new MouseEventHandler(control_MouseUp);
            }
        }

        /// <summary>
        /// Sets the four edge flags for a point in the control's client area. On a control narrower
        /// or lower than two bands, the left and top edges win.
        /// </summary>
        private void findedges(Control c, Point p)
        {
            edgeleft = p.X < edgewidth;
            edgetop = p.Y < edgewidth;
            edgeright = !edgeleft && p.X >= c.ClientSize.Width - edgewidth;
            edgebottom = !edgetop && p.Y >= c.ClientSize.Height - edgewidth;
        }

        /// <summary>
        /// The cursor for the current edge flags: a diagonal one at a corner, a straight one on an
        /// edge, and SizeAll inside.
        /// </summary>
        private Cursor edgecursor()
        {
            if ((edgeleft && edgetop) || (edgeright && edgebottom)) return Cursors.SizeNWSE;
            if ((edgeright && edgetop) || (edgeleft && edgebottom)) return Cursors.SizeNESW;
            if (edgeleft || edgeright) return Cursors.SizeWE;
            if (edgetop || edgebottom) return Cursors.SizeNS;
            return Cursors.SizeAll;
        }

        /// <summary>
        /// Starts a move or resize. With Ctrl held nothing starts, because Form1 then draws a
        /// selection frame instead. The bounds at this moment go to Form1.startloc and
        /// Form1.startsize, where Form1 puts an item back when it would overlap another.
        /// </summary>
        private void control_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control) return;
            Control c = (Control)sender;
            findedges(c, e.Location);
            resizing = edgeleft || edgetop || edgeright || edgebottom;
            // Set here as well as on hover, so Form1's mouse-down handler, which runs next, sees
            // the right cursor even when the pointer did not move over the control first.
            c.Cursor = edgecursor();
            Form1.startloc = c.Location;
            Form1.startsize = c.Size;
            pressscreen = c.PointToScreen(e.Location);
            dragging = true;
            lCtrlmoving = true;
        }

        /// <summary>
        /// Without a drag, only the cursor follows the pointer. During a drag the control follows
        /// the pointer: moved as a whole, or with the grabbed edges moved. An edge never passes the
        /// opposite one, so the control stays at least 1 pixel in size.
        /// </summary>
        private void control_MouseMove(object sender, MouseEventArgs e)
        {
            Control c = (Control)sender;
            if (!dragging)
            {
                findedges(c, e.Location);
                c.Cursor = edgecursor();
                return;
            }
            Point p = c.PointToScreen(e.Location);
            int dx = p.X - pressscreen.X;
            int dy = p.Y - pressscreen.Y;
            if (!resizing)
            {
                c.Location = new Point(Form1.startloc.X + dx, Form1.startloc.Y + dy);
                return;
            }
            int left = Form1.startloc.X;
            int top = Form1.startloc.Y;
            int right = left + Form1.startsize.Width;
            int bottom = top + Form1.startsize.Height;
            if (edgeleft) left = Math.Min(left + dx, right - 1);
            if (edgeright) right = Math.Max(right + dx, left + 1);
            if (edgetop) top = Math.Min(top + dy, bottom - 1);
            if (edgebottom) bottom = Math.Max(bottom + dy, top + 1);
            c.Bounds = Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// Ends the drag and lets Form1's handlers see the change once, with lCtrlmoving cleared:
        /// the control already stands at its end bounds, and the event is raised for it. (Setting
        /// the bounds again from here would run the handlers inside that set, and Mono finishes
        /// the set after a handler has put the control back, so the control comes back once more
        /// and is refused twice.) A resize raises only SizeChanged, whose handler saves size and
        /// location together; a move raises only LocationChanged. The cursor is left as it is,
        /// because Form1's mouse-up handler, which runs next, reads it.
        /// </summary>
        private void control_MouseUp(object sender, MouseEventArgs e)
        {
            if (!dragging || e.Button != MouseButtons.Left) return;
            Control c = (Control)sender;
            dragging = false;
            Rectangle end = c.Bounds;
            if (resizing && end.Size != Form1.startsize)
            {
                lCtrlmoving = false;
                typeof(Control).GetMethod("OnSizeChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
                // A size that the handlers set back to where it started (the clock has a fixed
                // size) takes the location back too.
                if (c.Size == Form1.startsize && c.Location != Form1.startloc)
                {
                    c.Location = Form1.startloc;
                }
            }
            else if (end.Location != Form1.startloc)
            {
                lCtrlmoving = false;
                typeof(Control).GetMethod("OnLocationChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] { EventArgs.Empty });
            }
            lCtrlmoving = false;
        }
    }
}
