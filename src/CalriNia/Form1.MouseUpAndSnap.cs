/*
 * Handles mouse release and movement for the LCD layout panel and the cache strip, and holds
 * static helpers that snap sizes and corners onto a grid of button cells. A left-button release on
 * the LCD panel either toggles the selection of the child panels under the rubber-band rectangle
 * or, when a moved button is dropped onto flowLayoutPanel_cache, turns it into a cache button,
 * copies its image files into the cache area and renumbers the remaining button folders. The move
 * handlers draw dashed reversible frames and erase the previous frame by drawing it again, so each
 * redraw must use the rectangle stored by the previous call. Selection state lives in
 * list_beijingse and cacheselectlist and is shown by a 16-pixel checkbox named "cb" on each
 * selected panel. The grid helpers treat a cell as lcdbuttonsize plus a 4-pixel gap, and they
 * treat the time row, whose height is lcdtimesize, as a band that shifts the rows below it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace CalriNia
{
    public partial class Form1 : Form
    {

        /// <summary>
        /// Runs on mouse release over an LCD panel. When changesizeenable is false it ends a
        /// rubber-band selection. When it is true it ends a move drag, and if the drop point is
        /// inside the cache strip it moves the button into the cache.
        /// </summary>
        private void lcd_MyMouseUp(object sender, MouseEventArgs e)
        {
            // lcd_MyMouseUping is a reentrancy flag: a call that arrives while another is still
            // running returns at once. The two early returns for non-left buttons and the normal
            // end of the method all reset it.
            if (!lcd_MyMouseUping)
            {
                lcd_MyMouseUping = true;
            }
            else
            {
                return;
            }

            if (!changesizeenable)
            {
                if (e.Button != MouseButtons.Left)
                {
                    lcd_MyMouseUping = false;
                    return;
                }

                // Drawing the same reversible frame a second time removes the dashed selection
                // outline left by the last mouse move.
                ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);

                // The hit test uses the centre of the selection rectangle. Because of Width - 1,
                // the centre of an even width rounds left: X 100 with Width 40 gives 119.
                Point selectpoint = new Point(selectRectangle.X + (selectRectangle.Width - 1) / 2, selectRectangle.Y + (selectRectangle.Height - 1) / 2);
                Size selectsize = selectRectangle.Size;

                for (int i = 0; i < panel_LCD.Controls.Count; i++)
                {

                    // isselectpanel receives each child's screen origin and size together with the
                    // selection centre and size, so both sides are in screen coordinates.
                    if (isselectpanel(panel_LCD.Controls[i].PointToScreen(new Point(0, 0)), panel_LCD.Controls[i].Size, selectpoint, selectsize))
                    {
                        // The five size and location handlers are detached while the border and
                        // checkbox change and are attached again afterwards, so they do not run
                        // for these changes.
                        panel_LCD.Controls[i].SizeChanged -= LCD_panel_SizeChanged;
                        panel_LCD.Controls[i].SizeChanged -= lcdbuttonsizechange;
                        panel_LCD.Controls[i].LocationChanged -= lcdbuttonsizechange;
                        panel_LCD.Controls[i].LocationChanged -= LCD_panel_LocationChanged;
                        panel_LCD.Controls[i].LocationChanged -= lcdbuttonsizechange2;

                        // A Fixed3D border marks a selected panel, so a hit toggles it. A selected
                        // panel is removed from list_beijingse and loses its checkbox; an
                        // unselected one is added and gets a checkbox.
                        if (((Panel)panel_LCD.Controls[i]).BorderStyle == BorderStyle.Fixed3D)
                        {
                            ((Panel)panel_LCD.Controls[i]).BorderStyle = BorderStyle.None;
                            list_beijingse.Remove(panel_LCD.Controls[i].Name);
                            if (panel_LCD.Controls[i].Controls.Find("cb", false).Length > 0)
                            {
                                ((Panel)panel_LCD.Controls[i]).Controls.RemoveByKey("cb");
                            }
                        }
                        else
                        {
                            ((Panel)panel_LCD.Controls[i]).BorderStyle = BorderStyle.Fixed3D;

                            list_beijingse.Add(panel_LCD.Controls[i].Name);

                            // The checkbox is only a marker. AutoCheck false keeps clicks from
                            // unticking it, and its MouseClick goes to cb_lcd_MouseClick. Its Name
                            // "cb" is the key that Find and RemoveByKey use.
                            CheckBox checkbox = new CheckBox();
                            checkbox.Name = "cb";
                            checkbox.Parent = panel_LCD.Controls[i];
                            checkbox.AutoCheck = false;
                            checkbox.AutoSize = false;
                            checkbox.Text = "";
                            checkbox.Checked = true;
                            checkbox.Location = new Point(0, -2);
                            checkbox.Size = new Size(16, 16);

                            checkbox.MouseClick += new MouseEventHandler(cb_lcd_MouseClick);
                        }

                        panel_LCD.Controls[i].SizeChanged += LCD_panel_SizeChanged;
                        panel_LCD.Controls[i].SizeChanged += lcdbuttonsizechange;
                        panel_LCD.Controls[i].LocationChanged += lcdbuttonsizechange;
                        panel_LCD.Controls[i].LocationChanged += LCD_panel_LocationChanged;
                        panel_LCD.Controls[i].LocationChanged += lcdbuttonsizechange2;
                    }
                    else
                    {
                        // A panel outside the selection that still has the selected border but no
                        // child controls gets its name added again and a new marker checkbox.
                        if (((Panel)panel_LCD.Controls[i]).BorderStyle == BorderStyle.Fixed3D)
                        {
                            if (((Panel)panel_LCD.Controls[i]).Controls.Count == 0)
                            {
                                list_beijingse.Add(panel_LCD.Controls[i].Name);

                                CheckBox checkbox = new CheckBox();
                                checkbox.Name = "cb";
                                checkbox.Parent = panel_LCD.Controls[i];
                                checkbox.AutoCheck = false;
                                checkbox.AutoSize = false;
                                checkbox.Text = "";
                                checkbox.Checked = true;
                                checkbox.Location = new Point(0, -2);
                                checkbox.Size = new Size(16, 16);

                                checkbox.MouseClick += new MouseEventHandler(cb_lcd_MouseClick);
                            }
                        }
                    }
                }
            }
            else
            {
                if (e.Button != MouseButtons.Left)
                {
                    lcd_MyMouseUping = false;
                    return;
                }

                // The name test first strips the button and time prefixes to get the remainder,
                // then strips that remainder from the full name. For example, if lcdbuttonname
                // were "btn", "btn3" leaves "3" and then "btn", which matches. The SizeAll cursor
                // picks out move drags rather than resizes.
                string name = ((Control)sender).Name;
                if (name.Replace(name.Replace(lcdbuttonname, "").Replace(lcdtimename, ""), "") == lcdbuttonname && ((Control)sender).Cursor == Cursors.SizeAll)
                {
                    // MousePosition is in screen coordinates, which matches the cache panel origin
                    // taken from PointToScreen below.
                    Point p = new Point(MousePosition.X, MousePosition.Y);

                    // Erases the last drag outline drawn during the move.
                    ControlPaint.DrawReversibleFrame(cachelastRectangle, Color.Transparent, FrameStyle.Dashed);

                    Point flowpoint = flowLayoutPanel_cache.PointToScreen(new Point(0, 0));

                    // The drop counts only when the pointer lies inside the cache strip's screen
                    // bounds, edges included, and the dragged panel is a direct child of
                    // panel_LCD.
                    if (p.X <= flowpoint.X + flowLayoutPanel_cache.Width && p.X >= flowpoint.X && p.Y <= flowpoint.Y + flowLayoutPanel_cache.Height && p.Y >= flowpoint.Y)
                    {
                        if (((Control)sender).Parent.Name == panel_LCD.Name)
                        {

                            Panel panelnew = new Panel();
                            // The new cache name is the current cache count plus one, so three
                            // cache buttons give suffix 4.
                            panelnew.Name = cachebuttonname + (contorl.countcachebutton() + 1).ToString();
                            panelnew.Size = cachebuttonsize;

                            // The new record starts from the LCD button's stored record, takes the
                            // new panel name and is marked unselected. Its image path fields are
                            // not changed, so the files keep the same relative names in the cache
                            // folder.
                            struct_LCD_button structbacklcdbutton = contorl.readlcdbutton(name);
                            struct_LCD_button structbacknew = structbacklcdbutton;
                            structbacknew.name = panelnew.Name;
                            structbacknew.select = false;

                            // The image is drawn into a new Bitmap so the cache panel keeps its
                            // own image after the LCD panel is removed below.
                            panelnew.BackgroundImage = new Bitmap(((Control)sender).BackgroundImage);

                            // Images that fit inside cachebuttonsize are centred at their own
                            // size; larger ones are scaled down with Zoom, which keeps their
                            // aspect ratio.
                            if (panelnew.BackgroundImage.Width <= panelnew.Width && panelnew.BackgroundImage.Height <= panelnew.Height)
                            {
                                panelnew.BackgroundImageLayout = ImageLayout.Center;
                            }
                            else
                            {
                                panelnew.BackgroundImageLayout = ImageLayout.Zoom;
                            }
                            //缓存区文件夹
                            if (Directory.Exists(tempsavefloder + temparea + "\\" + structbacknew.name))
                            {
                                Directory.Delete(tempsavefloder + temparea + "\\" + structbacknew.name, true);
                            }

                            if (!Directory.Exists(tempsavefloder + temparea)) Directory.CreateDirectory(tempsavefloder + temparea);

                            Directory.CreateDirectory(tempsavefloder + temparea + "\\" + structbacknew.name);

                            // The background image is always copied and overwrites any existing
                            // target, while the two icon files are copied only when they exist in
                            // the button's folder.
                            File.Copy(tempsavefloder + "\\" + structbacklcdbutton.name + structbacklcdbutton.image_path_back, tempsavefloder + temparea + "\\" + structbacknew.name + structbacknew.image_path_back, true);

                            if (File.Exists(tempsavefloder + "\\" + structbacklcdbutton.name + structbacklcdbutton.tubiaopath))
                                File.Copy(tempsavefloder + "\\" + structbacklcdbutton.name + structbacklcdbutton.tubiaopath, tempsavefloder + temparea + "\\" + structbacknew.name + structbacknew.tubiaopath, true);

                            if (File.Exists(tempsavefloder + "\\" + structbacklcdbutton.name + structbacklcdbutton.tubiaopathsecond))
                                File.Copy(tempsavefloder + "\\" + structbacklcdbutton.name + structbacklcdbutton.tubiaopathsecond, tempsavefloder + temparea + "\\" + structbacknew.name + structbacknew.tubiaopathsecond, true);

                            panelnew.ContextMenuStrip = contextMenuStrip_cachebutton;
                            panelnew.Parent = flowLayoutPanel_cache;

                            // The cache record is written once the files are in place. The LCD
                            // button's own folder is deleted further down, only after its files
                            // have been copied.
                            contorl.writecachebutton(structbacknew);

                            panelnew.MouseDown += cache_MyMouseDown;
                            panelnew.MouseMove += cache_MyMouseMove;
                            panelnew.MouseUp += cache_MyMouseUp;

                            // number is read before deletelcdbutton so it still counts the removed
                            // button. The parsed suffix is that button's index, for example 2 for
                            // a name ending in 2.
                            int number = contorl.countlcdbutton();
                            int lcdnumbertemp = int.Parse(name.Substring(lcdbuttonname.Length));

                            // The record, the panel and the LocationChanged wiring are removed in
                            // turn. The panel's TabIndex is its slot in arrbuttonindex, which is
                            // then freed, and the border layer is redrawn without the panel.
                            contorl.deletelcdbutton(name);

                            deletepanel(panel_LCD, name);
                            // Under Mono the drag's pending moves still reach the removed panel.
                            ((Control)sender).LocationChanged -= LCD_panel_LocationChanged;

                            //清楚索引索引
                            arrbuttonindex[((Control)sender).TabIndex] = false;
                            //刷新边框层
                            bordercolorchange(bordercolor);

                            // The removed button's folder goes first, which frees its number for
                            // the shift below.
                            if (Directory.Exists(tempsavefloder + "\\" + name)) Directory.Delete(tempsavefloder + "\\" + name, true);
                            // Later folders move down by one in ascending order, so each move
                            // lands on the folder just freed. With five buttons and button 2
                            // removed, folders 3, 4 and 5 become 2, 3 and 4.
                            for (; lcdnumbertemp < number; lcdnumbertemp++)
                            {
                                Directory.Move(tempsavefloder + "\\lcdbutton" + (lcdnumbertemp + 1).ToString(),
                                    tempsavefloder + "\\lcdbutton" + lcdnumbertemp.ToString());
                            }
                        }
                    }


                }
            }

            // Cleared on every path that reaches here, including releases that hit nothing.
            lcd_MyMouseUping = false;
        }


        /// <summary>
        /// Handles a click on a cache panel's marker checkbox. With Ctrl held it deselects that one
        /// panel; otherwise it cancels the whole cache selection.
        /// </summary>
        private void cb_cache_MouseClick(object sender, MouseEventArgs e)
        {
            // The Count > 1 check keeps Ctrl-click from deselecting the last selected panel. With
            // one panel selected, the click falls through to CANCEL_SELECT instead.
            if ((ModifierKeys & Keys.Control) == Keys.Control && cacheselectlist.Count > 1)
            {
                for (int i = 0; i < cacheselectlist.Count; i++)
                {
                    // Only the first entry with the parent's name is removed, and the loop stops
                    // there. If nothing matches, the list and the checkbox stay unchanged.
                    if ((string)cacheselectlist[i] == ((Control)sender).Parent.Name)
                    {
                        cacheselectlist.RemoveAt(i);

                        ((Panel)((CheckBox)sender).Parent).Controls.Remove((Control)sender);
                        break;
                    }
                }
            }
            else
            {
                // CANCEL_SELECT has an event-handler signature, so placeholder sender and args are
                // passed.
                CANCEL_SELECT(new object(), new EventArgs());
            }
        }

        /// <summary>
        /// Uses the same deselect rule as the cache version for LCD panels, but also clears the
        /// Fixed3D border that marks selection there.
        /// </summary>
        private void cb_lcd_MouseClick(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) == Keys.Control && list_beijingse.Count > 1)
            {
                for (int i = 0; i < list_beijingse.Count; i++)
                {
                    if ((string)list_beijingse[i] == ((Control)sender).Parent.Name)
                    {
                        list_beijingse.RemoveAt(i);

                        ((Panel)((CheckBox)sender).Parent).BorderStyle = BorderStyle.None;
                        ((Panel)((CheckBox)sender).Parent).Controls.Remove((Control)sender);
                        break;
                    }
                }
            }
            else
            {
                // Without Ctrl, or when this is the only selected panel, the click switches to
                // size-change mode and passes the panel and the click's event args to selectpanel.
                changesizeenable = true;
                selectpanel((Panel)((CheckBox)sender).Parent, e);
            }
        }

        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PIC_MyMouseMove(object sender, MouseEventArgs e)
        {
            // Only left-button drags draw; other buttons leave the frame as it is.
            if (e.Button != MouseButtons.Left) return;

            // Redrawing the previous rectangle with the same colour and style erases it, because
            // reversible frames invert the screen pixels.
            ControlPaint.DrawReversibleFrame(lastRectangle, Color.White, FrameStyle.Dashed);

            Rectangle rect = downRectangle;
            // downRectangle is shifted by the pointer's travel since presslocation. A press at
            // (10,10) with the pointer now at (25,18) moves it by (15,8).
            rect.Offset(e.X - presslocation.X, e.Y - presslocation.Y);

            ControlPaint.DrawReversibleFrame(rect, Color.White, FrameStyle.Dashed);

            // Stored so that the next move, or the mouse-up handler, can erase exactly this frame.
            lastRectangle = rect;
        }

        /// <summary>
        /// Draws either the rubber-band rectangle of a cache selection or the outline of a dragged
        /// cache panel, depending on cacheselectenable.
        /// </summary>
        private void cache_MyMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            if (cacheselectenable)
            {
                ControlPaint.DrawReversibleFrame(selectRectangle, Color.Transparent, FrameStyle.Dashed);

                Rectangle rect;
                // The pointer is converted to screen coordinates because selectlocation and the
                // reversible frame are both in screen coordinates.
                Point p = ((Control)sender).PointToScreen(e.Location);

                // The four branches build a rectangle with non-negative width and height whatever
                // the drag direction. Anchor (100,100) and pointer (60,140) give X 60, Y 100,
                // width 40 and height 40. Equal coordinates fall into the else branches and give
                // zero width or height.
                if (p.X > selectlocation.X)
                {
                    if (p.Y > selectlocation.Y)
                    {
                        rect = new Rectangle(selectlocation.X, selectlocation.Y, p.X - selectlocation.X, p.Y - selectlocation.Y);
                    }
                    else
                    {
                        rect = new Rectangle(selectlocation.X, p.Y, p.X - selectlocation.X, selectlocation.Y - p.Y);
                    }
                }
                else
                {
                    if (p.Y > selectlocation.Y)
                    {
                        rect = new Rectangle(p.X, selectlocation.Y, selectlocation.X - p.X, p.Y - selectlocation.Y);
                    }
                    else
                    {
                        rect = new Rectangle(p.X, p.Y, selectlocation.X - p.X, selectlocation.Y - p.Y);
                    }
                }

                ControlPaint.DrawReversibleFrame(rect, Color.Transparent, FrameStyle.Dashed);

                // Kept for erasing on the next move and for the hit test in the mouse-up handler.
                selectRectangle = rect;
            }
            else
            {
                // The drag outline of a cache panel is built the same way as in PIC_MyMouseMove,
                // from cachedownRectangle and cachepresslocation. cachelastRectangle holds the
                // frame to erase next.
                ControlPaint.DrawReversibleFrame(cachelastRectangle, Color.Transparent, FrameStyle.Dashed);

                Rectangle rect = cachedownRectangle;
                rect.Offset(e.X - cachepresslocation.X, e.Y - cachepresslocation.Y);

                ControlPaint.DrawReversibleFrame(rect, Color.Transparent, FrameStyle.Dashed);

                cachelastRectangle = rect;
            }
        }

        #region 方法

        /*计算字体大小*/
        static Size fonttosize(string text, int Fontheight, Font ft)
        {
            // The 272 by 480 bitmap only supplies a Graphics for measuring; MeasureString from a
            // point origin is not limited by the bitmap size.
            Bitmap back = new Bitmap(272, 480);
            Graphics drawGraphics = Graphics.FromImage(back);

            drawGraphics.Clear(Color.White);

            StringFormat formats = new StringFormat(StringFormatFlags.NoClip);

            formats.Alignment = StringAlignment.Near;

            formats.LineAlignment = StringAlignment.Near;

            // The font keeps ft's family, style and unit but takes Fontheight as its size. ToSize
            // truncates the fractional measured size, so 40.7 by 18.3 becomes 40 by 18.
            return drawGraphics.MeasureString(text, new Font(ft.FontFamily, Fontheight, ft.Style, ft.Unit),
                                      new PointF(0f, 0f), formats).ToSize();

        }

        /*字体合成*/
        static Bitmap texthecheng(Bitmap back,Size back_size,string text,Color textcolor,int textlocheight,labelTEXTsize label2sizetype)
        {
            // The Bitmap(Image, Size) constructor scales back to back_size.
            Bitmap backTemp = new Bitmap(back, back_size);

            // A white opaque canvas of the same size is passed with the scaled image to
            // hechengtupian at the origin, and the result replaces backTemp. The canvas and its
            // Graphics are disposed afterwards.
            Bitmap backTemp2 = new Bitmap(backTemp.Width, backTemp.Height);
            Graphics drawgraphics = Graphics.FromImage(backTemp2);

            drawgraphics.Clear(Color.FromArgb(255, 255, 255, 255));

            backTemp = hechengtupian(backTemp2, backTemp, back_size, back_size, new Point(0, 0));

            drawgraphics.Dispose();
            backTemp2.Dispose();

            // Blank or whitespace text returns the image with no text drawn.
            if (string.IsNullOrWhiteSpace(text)) return backTemp;

            // Because of integer division, the large-icon text sizes apply only when back_size is
            // at least twice lcdbuttonsize in both dimensions. A width 1.9 times the button width
            // gives 1 and selects the small-icon sizes. label2sizetype then picks the small or big
            // size within that pair.
            if (back_size.Width / lcdbuttonsize.Width > 1 && back_size.Height / lcdbuttonsize.Height > 1)
            {
                if (label2sizetype == labelTEXTsize.small)
                    backTemp = lcdtexttoback(text, TextPixsmall_largeicon, textcolor, backTemp, backTemp.Size, textlocheight);
                else
                    backTemp = lcdtexttoback(text, TextPixbig_largeicon, textcolor, backTemp, backTemp.Size, textlocheight);
            }
            else
            {
                if (label2sizetype == labelTEXTsize.small)
                    backTemp = lcdtexttoback(text, TextPixsmall_smallicon, textcolor, backTemp, backTemp.Size, textlocheight);
                else
                    backTemp = lcdtexttoback(text, TextPixbig_smallicon, textcolor, backTemp, backTemp.Size, textlocheight);
            }

            return backTemp;
        }



       /*重新计算面板与按钮的位置与大小*/
        static int refitsize(int buttonwidth, int perbuttonwidth, int perborderwidth)
        {
            // Returns the widest run of n whole buttons, with n - 1 borders between them, that
            // fits in buttonwidth, where n is at least 1. It starts from n = buttonwidth /
            // perbuttonwidth and lowers n until the borders also fit. With 60 and 4, a width of
            // 200 gives 3*60+2*4 = 188, while 182 rejects 188 and gives 2*60+4 = 124.
            int width = perbuttonwidth;
            int width_squidn = buttonwidth / perbuttonwidth;
            // A buttonwidth below one button, including zero or a negative value, yields
            // perbuttonwidth, so the result is never smaller than one button.
            if (width_squidn > 0)
            {
                for (int i = 0; i < width_squidn; i++)
                {
                    if (buttonwidth >= (width_squidn - i) * perbuttonwidth)
                    {
                        if (buttonwidth >= ((width_squidn - i) * perbuttonwidth) + ((width_squidn - i - 1) * perborderwidth))
                        {
                            width = ((width_squidn - i) * perbuttonwidth) + ((width_squidn - i - 1) * perborderwidth);
                        }
                        else
                        {
                            if ((width_squidn - i) == 1)
                            {
                                width = perbuttonwidth;
                                break;
                            }
                            else
                            {
                                continue;
                            }
                        }

                        break;
                    }
                    else
                    {
                        if ((width_squidn - i) == 1)
                        {
                            width = perbuttonwidth;
                            break;
                        }
                    }
                }
            }
            else
            {
                width = perbuttonwidth;
            }

            return width;
        }

       /*底层面版与左上角按钮位置大小计算*/
        private static void startpointandsize(Point buttonlocation,Point timelocation, Size buttonsize, Size parentsize, out Size size, out Point location)
        {
            // Both dimensions are first fitted to whole cells, where a cell is a button plus a
            // 4-pixel gap; each fitted value equals n cells minus 4.
            size = new Size(refitsize(buttonsize.Width, lcdbuttonsize.Width, 4), refitsize(buttonsize.Height, lcdbuttonsize.Height, 4));
            location = new Point(0, 0);
            // A leftover of more than half a cell adds one more cell, so the size rounds to the
            // nearest cell count. With button width 60, a width of 160 fits to 124, leaves 36 >
            // 32, and becomes 188. The result is then capped at the parent's fitted size.
            if (buttonsize.Width - size.Width > (lcdbuttonsize.Width + 4) / 2d)
            {
                size.Width = size.Width + lcdbuttonsize.Width + 4;
            }
            int parentsizewidth = refitsize(parentsize.Width, lcdbuttonsize.Width, 4);
            if (size.Width > parentsizewidth) size.Width = parentsizewidth;
            if (buttonsize.Height - size.Height > (lcdbuttonsize.Height + 4) / 2d)
            {
                size.Height = size.Height + lcdbuttonsize.Height + 4;
            }
            int parentsizeheight = refitsize(parentsize.Height, lcdbuttonsize.Height, 4);
            if (size.Height > parentsizeheight) size.Height = parentsizeheight;

            //计算panel大小
            while ((long)size.Width * (long)size.Height > 32768)
            {
                // While the area exceeds 32768 square pixels, each pass removes a row, a column or
                // both. Both are cut when removing either one alone would still exceed the limit.
                // When only one cut would bring the area under the limit, that one is used. When
                // both would, a dimension above startsize is preferred, and otherwise the cut that
                // keeps the larger area.
                if (size.Height - lcdbuttonsize.Height - 4 > 0 && size.Width - lcdbuttonsize.Width - 4 > 0)
                {
                    if ((size.Height - lcdbuttonsize.Height - 4) * (size.Width - lcdbuttonsize.Width - 4) > 32768)
                    {
                        size.Width = size.Width - (lcdbuttonsize.Width + 4);
                        size.Height = size.Height - (lcdbuttonsize.Height + 4);
                        continue;
                    }
                    else if (size.Height * (size.Width - lcdbuttonsize.Width - 4) > 32768 && (size.Height - lcdbuttonsize.Height - 4) * size.Width > 32768)
                    {
                        size.Width = size.Width - (lcdbuttonsize.Width + 4);
                        size.Height = size.Height - (lcdbuttonsize.Height + 4);
                        continue;
                    }
                    else if (size.Height * (size.Width - lcdbuttonsize.Width - 4) > 32768 && (size.Height - lcdbuttonsize.Height - 4) * size.Width < 32768)
                    {
                        size.Height = size.Height - (lcdbuttonsize.Height + 4);
                        continue;
                    }
                    else if (size.Height * (size.Width - lcdbuttonsize.Width - 4) < 32768 && (size.Height - lcdbuttonsize.Height - 4) * size.Width > 32768)
                    {
                        size.Width = size.Width - (lcdbuttonsize.Width + 4);
                        continue;
                    }
                    else
                    {
                        if (size.Height > startsize.Height && size.Width <= startsize.Width)
                        {
                            size.Height = size.Height - (lcdbuttonsize.Height + 4);
                        }
                        else if (size.Height <= startsize.Height && size.Width > startsize.Width)
                        {
                            size.Width = size.Width - (lcdbuttonsize.Width + 4);
                        }
                        else
                        {
                            // Compares the area left after removing a column with the area left
                            // after removing a row, and removes whichever leaves more.
                            if ((size.Height * (size.Width - lcdbuttonsize.Width - 4)) < ((size.Height - lcdbuttonsize.Height - 4) * size.Width))
                            {
                                size.Height = size.Height - (lcdbuttonsize.Height + 4);
                            }
                            else
                            {
                                size.Width = size.Width - (lcdbuttonsize.Width + 4);
                            }
                        }

                        continue;
                    }
                }
                else if (size.Height - lcdbuttonsize.Height - 4 > 0)
                {
                    size.Height = size.Height - (lcdbuttonsize.Height + 4);
                    continue;
                }
                else if (size.Width - lcdbuttonsize.Width - 4 > 0)
                {
                    size.Width = size.Width - (lcdbuttonsize.Width + 4);
                    continue;
                }

                break;
            }


            // X snaps down to a multiple of the cell pitch. It rounds up one cell when more than
            // half a cell remains and the next cell starts inside the parent: with pitch 64, X 100
            // floors to 64, leaves 36 > 32, and becomes 128.
            if (buttonlocation.X <= 0)
            {
                location.X = 0;
            }
            else
            {
                location.X = buttonlocation.X / (lcdbuttonsize.Width + 4) * (lcdbuttonsize.Width + 4);
                if (buttonlocation.X - location.X > (lcdbuttonsize.Width + 4) / 2d)
                {
                    if (location.X + (lcdbuttonsize.Width + 4) < parentsize.Width)
                    {
                        location.X = location.X + (lcdbuttonsize.Width + 4);
                    }
                }
            }

            // If the snapped area passes the right edge, it is moved left so that its right edge
            // meets the parent's fitted width.
            if (location.X + size.Width > parentsize.Width)
            {
                if (size.Width <= parentsizewidth)
                {
                    location.X = parentsizewidth - size.Width;
                }
                else
                {
                    location.X = 0;
                    size.Width = parentsizewidth;
                }
            }



            if (buttonlocation.Y <= 0)
            {
                location.Y = 0;
            }
            else
            {
                // Above the time row, Y snaps to the plain cell grid in the same way as X.
                if (buttonlocation.Y < timelocation.Y)
                {
                    location.Y = buttonlocation.Y / (lcdbuttonsize.Height + 4) * (lcdbuttonsize.Height + 4);
                    if (buttonlocation.Y - location.Y > (lcdbuttonsize.Height + 4) / 2d)
                    {
                        if (location.Y + (lcdbuttonsize.Height + 4) < parentsize.Height)
                        {
                            location.Y = location.Y + (lcdbuttonsize.Height + 4);
                        }
                    }
                }
                else
                {
                    // Inside the time row, a point in its upper half snaps to the row's top, and a
                    // point further down snaps to the first position below the row and its gap.
                    if (buttonlocation.Y < timelocation.Y + (lcdtimesize.Height + 4) / 2)
                    {
                        location.Y = timelocation.Y;
                    }
                    else if (buttonlocation.Y < (timelocation.Y + lcdtimesize.Height + 4))
                    {
                        location.Y = (timelocation.Y + lcdtimesize.Height + 4);
                    }
                    else
                    {
                        // Below the time row, the grid is offset by lcdtimesize.Height -
                        // lcdbuttonsize.Height, because that row differs in height from a button
                        // row. With button height 60, time height 80 and Y 200: (200+60-80)/64 =
                        // 2, then 2*64-60+80 = 148. Since 200-148 = 52 > 32, it rounds up to 212.
                        location.Y = (((buttonlocation.Y + lcdbuttonsize.Height - lcdtimesize.Height) / (lcdbuttonsize.Height + 4)) * (lcdbuttonsize.Height + 4)) - lcdbuttonsize.Height + lcdtimesize.Height;
                        if (buttonlocation.Y - location.Y > (lcdbuttonsize.Height + 4) / 2d)
                        {
                            if (location.Y + (lcdbuttonsize.Height + 4) < parentsize.Height)
                            {
                                location.Y = location.Y + (lcdbuttonsize.Height + 4);
                            }
                        }
                    }
                }
            }

            // Bottom overflow is clamped in the same way as the right edge.
            if (location.Y + size.Height > parentsize.Height)
            {
                if (size.Height <= parentsizeheight)
                {
                    location.Y = parentsizeheight - size.Height;
                }
                else
                {
                    location.Y = 0;
                    size.Height = parentsizeheight;
                }
            }

        }

        /// <summary>
        /// 左上角结点
        /// </summary>
        /// <param name="buttonlocation"></param>
        /// <param name="timelocation"></param>
        /// <param name="buttonsize"></param>
        /// <param name="parentsize"></param>
        /// <returns></returns>
        private static Point startpoint(Point buttonlocation,Point timelocation, Size buttonsize, Size parentsize)
        {
            // Snaps the button's top-left corner. Both coordinates are rounded down to multiples
            // of lcdbuttonsize.Width + 4, then rounded up one step when the remainder exceeds half
            // a button width and the next step stays inside the parent. With width 60, X 100 gives
            // 64, the remainder 36 > 30, so the result is 128.
            Point l0 = new Point(buttonlocation.X / (lcdbuttonsize.Width + 4) * (lcdbuttonsize.Width + 4),
                buttonlocation.Y / (lcdbuttonsize.Width + 4) * (lcdbuttonsize.Width + 4));

            if (buttonlocation.X - l0.X > lcdbuttonsize.Width / 2d)
            {
                if (l0.X + (lcdbuttonsize.Width + 4) < parentsize.Width)
                {
                    l0 = new Point(l0.X + (lcdbuttonsize.Width + 4), l0.Y);
                }
            }

            if ((buttonlocation.Y) - l0.Y > lcdbuttonsize.Height / 2d)
            {
                if (l0.Y + (lcdbuttonsize.Width + 4) < parentsize.Height)
                {
                    l0 = new Point(l0.X, l0.Y + (lcdbuttonsize.Width + 4));
                }
            }

            // Negative results are clamped to 0, then the corner is pulled back so that the whole
            // button lies inside the parent.
            if (l0.X < 0) l0 = new Point(0, l0.Y);
            if (l0.Y < 0) l0 = new Point(l0.X, 0);

            if (l0.X + buttonsize.Width > parentsize.Width)
            {
                l0.X = parentsize.Width - buttonsize.Width;
            }

            if (l0.Y + buttonsize.Height > parentsize.Height)
            {
                l0.Y = parentsize.Height - buttonsize.Height;
            }

            // Corners below the time row are moved down one pixel.
            if (l0.Y > timelocation.Y) l0.Y = l0.Y + 1;

            return l0;
        }


        /// <summary>
        /// 左上角结点
        /// </summary>
        /// <param name="timelocation"></param>
        /// <param name="timesize"></param>
        /// <param name="parentsize"></param>
        /// <returns></returns>
        private static Point startpoint(Point timelocation, Size timesize, Size parentsize)
        {
            // Snaps the time row's top. X is always 0, and Y rounds to the nearest multiple of
            // lcdbuttonsize.Height + 4, rounding up only when the next cell starts inside the
            // parent. The result is then clamped so the whole row fits.
            Point l0 = new Point(0, timelocation.Y / (lcdbuttonsize.Height + 4) * (lcdbuttonsize.Height + 4));


            if ((timelocation.Y) - l0.Y > (lcdbuttonsize.Height + 4) / 2d)
            {
                if (l0.Y + (lcdbuttonsize.Height + 4) < parentsize.Height)
                {
                    l0 = new Point(l0.X, l0.Y + (lcdbuttonsize.Height + 4));
                }
            }

            if (l0.Y < 0) l0 = new Point(l0.X, 0);


            if (l0.Y + timesize.Height > parentsize.Height)
            {
                l0.Y = parentsize.Height - timesize.Height;
            }

            return l0;
        }



        /// <summary>
        /// 右下角结点
        /// </summary>
        /// <param name="l0"></param>
        /// <param name="timelocation"></param>
        /// <param name="p0"></param>
        /// <returns></returns>
        private static Point endpoint(Point l0,Point timelocation, Point p0)
        {
            // Moves p0 to the last pixel of its cell, excluding the 4-pixel gap: (p0 / step + 1) *
            // step - 4, so step 64 and X 100 give 124. When p0 lies in the first part of the cell,
            // the end steps back one cell unless that would reach l0. X 70 gives 124, then 54 >
            // 30, so the result is 60 when l0.X is below 60.
            Point p = new Point((p0.X / (lcdbuttonsize.Width + 4) + 1) * (lcdbuttonsize.Width + 4) - 4,
                (p0.Y / (lcdbuttonsize.Width + 4) + 1) * (lcdbuttonsize.Width + 4) - 4);
            if (p.X - p0.X > lcdbuttonsize.Width / 2d)
            {
                if (p.X - (lcdbuttonsize.Width + 4) > l0.X)
                {
                    p = new Point(p.X - (lcdbuttonsize.Width + 4), p.Y);
                }
            }
            if (p.Y - p0.Y > lcdbuttonsize.Height / 2d)
            {
                if (p.Y - (lcdbuttonsize.Width + 4) > l0.Y)
                {
                    p = new Point(p.X, p.Y - (lcdbuttonsize.Width + 4));
                }
            }

            // Matches the one-pixel shift that startpoint applies below the time row.
            if (p.Y > timelocation.Y) p.Y = p.Y + 1;

            return p;
        }
        #endregion
    }
}
