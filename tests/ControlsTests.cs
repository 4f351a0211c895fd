/*
 * Drives peldeNex's Windows Forms controls through their handlers and checks the resulting state:
 * AtacticForm moving, resizing and hiding, KeyBox's on-screen keyboard, NumeralBox input,
 * SmartTextBox suggestions, SmartLabel and PaintUtil drawing, the CollapseNavigate menu and its
 * item collection, and WizardForm paging. Each test builds a host, shows it and then passes
 * handler and field names as strings together with hand-built mouse, key and closing arguments in
 * place of real input. Where a control reacts later, the test pumps messages before asserting.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using peldeNex.Controls;
using peldeNex.Controls.Navigation;
using peldeNex.Controls.Utilities;
using peldeNex.Controls.Wizard;
using Xunit;

/// <summary>
/// Putting every test here in the one "UI" collection makes xUnit run them one at a time instead of
/// in parallel.
/// </summary>
[Collection("UI")]
public class ControlsTests
{
    static MouseEventArgs Left(int x = 0, int y = 0)
    {
        return new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
    }

    [Fact]
    public void AtacticFormMovesResizesMaximisesAndHidesToTheTray()
    {
        Ui.Run(() =>
        {
            // The form gets only the file name test.ico, so the test writes that icon under Images
            // in the working directory before building it.
            Directory.CreateDirectory("Images");
            using (FileStream icon = File.Create("Images/test.ico"))
                SystemIcons.Application.Save(icon);
            AtacticForm form = new AtacticForm("Tray", "test.ico", true);
            form.StartPosition = FormStartPosition.Manual;
            form.Location = new Point(50, 50);
            form.Show();
            Ui.Pump(200);
            Ui.Call(form, "pnlTop_MouseDown", form, Left(10, 10));
            Ui.Call(form, "pnlTop_MouseMove", form, Left(15, 13));
            // Pressing at (10, 10) and moving to (15, 13) is a drag of (5, 3), so the form at (50,
            // 50) must end at (55, 53).
            Assert.Equal(new Point(55, 53), form.Location);
            Size size = form.Size;
            Ui.Call(form, "lblRB_MouseDown", form, Left(0, 0));
            Ui.Call(form, "lblRB_MouseMove", form, Left(20, 10));
            // The corner handle follows the same rule: a drag from (0, 0) to (20, 10) must grow
            // the form by 20 by 10.
            Assert.Equal(size + new Size(20, 10), form.Size);
            PictureBox close = Ui.Field<PictureBox>(form, "picClose");
            Ui.Call(form, "picClose_MouseEnter", close, EventArgs.Empty);
            // Only the types of the two images are compared, not their pixels.
            Assert.Same(Ui.Field<ImageList>(form, "imgs").Images[1].GetType(), close.Image.GetType());

            form.Close();
            Ui.Pump(100);
            // Close() is a user close here, which the test expects to hide the form, not dispose
            // it.
            Assert.False(form.IsDisposed);
            Assert.False(form.Visible);
            // Double-clicking the tray icon must bring the hidden form back.
            Ui.Call(form, "notifyIcon_MouseDoubleClick", form, Left());
            Assert.True(form.Visible);
            // 退出系统 (Application.Exit) and a shutdown are not turned into a hide.
            FormClosingEventArgs exit = new FormClosingEventArgs(CloseReason.ApplicationExitCall, false);
            Ui.Call(form, "AtacticForm_FormClosing", form, exit);
            Assert.False(exit.Cancel);

            // A form built with a title alone is expected to close for good.
            AtacticForm plain = new AtacticForm("Plain");
            plain.Show();
            plain.Close();
            Assert.True(plain.IsDisposed);
            // Close never disposed the tray form, so it is disposed here.
            form.Dispose();
        });
    }

    [Fact]
    public void KeyBoxKeyboardTypesIntoItsBoxAndHidesOnLeave()
    {
        Ui.Run(() =>
        {
            // The client area is 900 by 300 and the box starts at x 300; 300 plus the keyboard's
            // 682 gives 982.
            Form host = new Form { ClientSize = new Size(900, 300) };
            KeyBox box = new KeyBox { Location = new Point(300, 20) };
            TextBox other = new TextBox { Location = new Point(10, 20) };
            host.Controls.Add(other);
            host.Controls.Add(box);
            host.Show();
            host.Activate();
            Ui.Pump(200);
            box.Focus();
            Ui.Pump(200);
            TableLayoutPanel keyboard = Ui.Field<TableLayoutPanel>(box, "tableLayoutPanel2");
            Assert.True(keyboard.Visible);
            // The keyboard panel's parent is the host form, not the box.
            Assert.Same(host, keyboard.Parent);
            // 682 wide would pass the right edge, so it is shifted left; it opens under the box.
            Assert.Equal(new Point(host.Width - keyboard.Width, box.Bottom), keyboard.Location);
            // A key is clicked as the mouse does it: it can never take the focus, so PerformClick
            // (which asks for a selectable button) does nothing.
            Ui.Call(Ui.Field<FlatButton>(box, "flatButton38"), "OnClick", EventArgs.Empty);
            // Clicked in this order, the two keys must give "mn", and the box must keep the focus
            // throughout.
            Ui.Call(Ui.Field<FlatButton>(box, "flatButton37"), "OnClick", EventArgs.Empty);
            Ui.Pump(300);
            Assert.True(box.Focused, "focus");
            Assert.Equal("mn", box.Text);
            // The close key hides the keyboard, and clicking the box shows it again.
            Ui.Call(Ui.Field<FlatButton>(box, "btnClose"), "OnClick", EventArgs.Empty);
            Assert.False(keyboard.Visible);
            Ui.Call(box, "KeyBox_Click", box, EventArgs.Empty);
            Assert.True(keyboard.Visible);
            // Moving the focus to another control must hide the keyboard.
            other.Focus();
            Ui.Pump(200);
            Assert.False(keyboard.Visible);
            // Short of room to the right and below: shifted left and opened above the box.
            KeyBox low = new KeyBox { Location = new Point(300, 260) };
            // At y 260 in a client area 300 high, there is no room for the keyboard below the box.
            host.Controls.Add(low);
            low.Focus();
            Ui.Pump(200);
            TableLayoutPanel lowKeyboard = Ui.Field<TableLayoutPanel>(low, "tableLayoutPanel2");
            // The x is the same right-aligned value as before, and the keyboard's bottom meets the
            // top of the box.
            Assert.Equal(new Point(host.Width - lowKeyboard.Width, low.Top - lowKeyboard.Height), lowKeyboard.Location);
            host.Dispose();
        });
    }

    class Numeral : NumeralBox
    {
        public void Type(char c)
        {
            // The character goes in as the wParam of a message with code 0x102, straight into
            // WndProc, so the input passes through the box's own message handling without a
            // keyboard.
            Message m = Message.Create(Handle, 0x102, (IntPtr)c, IntPtr.Zero);
            WndProc(ref m);
        }
    }

    [Fact]
    public void NumeralBoxTakesDigitsAndOnePoint()
    {
        Ui.Run(() =>
        {
            Form host = new Form();
            Numeral box = new Numeral();
            host.Controls.Add(box);
            host.Show();
            box.Focus();
            foreach (char c in "0a5.2.")
                box.Type(c);
            // From "0a5.2." the test expects the letter and the second point to be refused and the
            // leading 0 to give way to 5.
            Assert.Equal("5.2", box.Text);
            Assert.Equal(5.2m, box.Value);
            box.Type(' ');
            // A space resets the box to "0".
            Assert.Equal("0", box.Text);
            box.Text = "";
            box.Type('.');
            // A point typed into an empty box gives "0.0".
            Assert.Equal("0.0", box.Text);
            box.Text = "7";
            box.SelectionStart = 1;
            box.Type('\b');
            // Deleting the only digit leaves "0", not an empty box.
            Assert.Equal("0", box.Text);
            box.Text = "x";
            Assert.Equal(0m, box.Value);
            box.Text = "5abc";
            // Text that is not wholly a number gives 0, not the 5 at its front.
            Assert.Equal(0m, box.Value);
            // The box types '.' whatever the culture's separator, and reads it back the same.
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE writes decimals with a comma, so the point is tried under a foreign separator;
            // the finally restores the thread's culture for the tests that follow.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                box.Text = "";
                foreach (char c in ".5")
                    box.Type(c);
                Assert.Equal("0.5", box.Text);
                Assert.Equal(0.5m, box.Value);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
            host.Dispose();
        });
    }

    /// <summary>
    /// Key down, text change, key up is the order a real keystroke takes; typed is what the key put
    /// into the box, and null leaves the text alone.
    /// </summary>
    static void Key(SmartTextBox box, Keys key, string typed = null)
    {
        Ui.Call(box, "SmartTextBox_KeyDown", box, new KeyEventArgs(key));
        if (typed != null)
            box.Text = typed;
        Ui.Call(box, "SmartTextBox_KeyUp", box, new KeyEventArgs(key));
    }

    [Fact]
    public void SmartTextBoxFiltersAndPicksSuggestions()
    {
        Ui.Run(() =>
        {
            Form host = new Form();
            SmartTextBox box = new SmartTextBox();
            host.Controls.Add(box);
            box.AllSelectedItems = new ArrayList { "Growth", "Income", "Index" };
            host.Show();
            box.Focus();
            ListBox list = Ui.Field<ListBox>(box, "lbxCue");
            // Lower-case "in" must list "Income" and "Index" but not "Growth", so matching ignores
            // case.
            Key(box, Keys.N, "in");
            Assert.True(list.Visible);
            Assert.Equal(new object[] { "Income", "Index" }, new ArrayList(list.Items).ToArray());
            Key(box, Keys.Down);
            Key(box, Keys.Down);
            Key(box, Keys.Up);
            // If the first Down selects the first entry, the second moves to "Index" and Up
            // returns to "Income", which is what is checked.
            Assert.Equal("Income", list.SelectedItem);
            Key(box, Keys.Return);
            Assert.Equal("Income", box.Text);
            // Return copies the selection into the box and closes the list.
            Assert.False(list.Visible);
            Key(box, Keys.Back, "");
            Key(box, Keys.Escape);
            Assert.False(list.Visible);
            Ui.Call(box, "SmartTextBox_DoubleClick", box, EventArgs.Empty);
            Assert.True(list.Visible);
            // A double click opens the list with all three candidates.
            Assert.Equal(3, list.Items.Count);
            box.CanOnlySelect = true;
            box.Text = "Nothing";
            Ui.Call(box, "SmartTextBox_Leave", box, EventArgs.Empty);
            // With CanOnlySelect set, leaving the box with text that is not a candidate empties
            // it.
            Assert.Equal("", box.Text);
            host.Dispose();
        });
    }

    [Fact]
    public void SmartLabelAndPaintUtilPaint()
    {
        Ui.Run(() =>
        {
            SmartLabel label = new SmartLabel { Text = "WWWWWW", BackColor = Color.Red, ForeColor = Color.Black, Size = new Size(60, 20) };
            using (Bitmap bitmap = new Bitmap(60, 20))
            {
                label.DrawToBitmap(bitmap, new Rectangle(0, 0, 60, 20));
                // Every third pixel of the middle row must show the red back colour, so no glyph
                // of the six letters may land on those samples.
                for (int x = 0; x < 60; x += 3)
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(x, 10).ToArgb());
            }
            using (Bitmap bitmap = new Bitmap(100, 100))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                // Both shade colours are blue and the border is black; the border is expected at x
                // 9 and x 89, around the area 80 wide that starts at x 10, with blue at x 50
                // inside.
                PaintUtil.PaintShade(new Point(10, 0), new Size(80, 50), Color.Blue, Color.Blue, Color.Black, LinearGradientMode.Vertical, true, g);
                PaintUtil.PaintString("XX", new PointF(60, 60), 90, Color.Green, g);
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(9, 25).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(89, 25).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(50, 25).ToArgb());
                bool green = false;
                // The string at (60, 60) is turned 90 degrees, and its green is looked for in x 40
                // to 99 and y 50 to 99.
                for (int x = 40; x < 100; x++)
                    for (int y = 50; y < 100; y++)
                        green |= bitmap.GetPixel(x, y).G > 100 && bitmap.GetPixel(x, y).R < 100;
                Assert.True(green);

                // The blend runs down the text box, and a caller's transform stays.
                g.Clear(Color.White);
                g.TranslateTransform(5, 0);
                PaintUtil.PaintString("XX", new PointF(55, 60), 0, Color.Lime, Color.Blue, g);
                // These elements are the caller's own shift of 5 on x, which PaintString must
                // leave in place.
                Assert.Equal(new float[] { 1, 0, 0, 1, 5, 0 }, g.Transform.Elements);
                g.ResetTransform();
                Color top = Color.Empty, bottom = Color.Empty;
                // Lime and blue both have a red part of 0, so R < 128 picks text pixels; scanning
                // rows down from y 40, top keeps the first one met and bottom keeps the last.
                for (int y = 40; y < 80; y++)
                    for (int x = 40; x < 80; x++)
                        if (bitmap.GetPixel(x, y).R < 128)
                        {
                            top = top.IsEmpty ? bitmap.GetPixel(x, y) : top;
                            bottom = bitmap.GetPixel(x, y);
                        }
                // The top of the text must lean to lime and its bottom to blue.
                Assert.True(top.G > top.B && bottom.B > bottom.G, top + " " + bottom);
                // The simple overload draws from the origin, the whole text on the canvas.
                g.Clear(Color.White);
                PaintUtil.PaintString("XX", g);
                SizeF size = g.MeasureString("XX", new Font("宋体", 9F));
                bool right = false;
                // The text is measured in the 宋体 9-point font, and only the right quarter of that
                // box is searched, so a dark pixel there shows the text is drawn to its end.
                for (int x = (int)size.Width * 3 / 4; x < size.Width; x++)
                    for (int y = 0; y < size.Height; y++)
                        right |= bitmap.GetPixel(x, y).R < 128;
                Assert.True(right);
            }
        });
    }

    [Fact]
    public void CollapseNavigateExpandsSelectsFoldsAndScrolls()
    {
        Ui.Run(() =>
        {
            Form host = new Form { ClientSize = new Size(300, 300) };
            CollapseNavigate nav = new CollapseNavigate { Dock = DockStyle.Left };
            host.Controls.Add(nav);
            host.Show();
            CollapseNavigateChild[] groups = { new CollapseNavigateChild { Caption = "A" }, new CollapseNavigateChild { Caption = "B" } };
            foreach (CollapseNavigateChild group in groups)
            {
                nav.CollapseNavigateChildCollection.Add(group);
                group.CollapseNavigateItemCollection.Add(new CollapseNavigateItem { Caption = group.Caption + "1" });
                group.CollapseNavigateItemCollection.Add(new CollapseNavigateItem { Caption = group.Caption + "2" });
            }
            // Each group added becomes one control of the main panel.
            Assert.Equal(2, Ui.Field<FlowLayoutPanel>(nav, "PnlMain").Controls.Count);
            Label header = Ui.Field<Label>(groups[0], "lblNavName");
            Ui.Call(groups[0], "lblNavName_MouseClick", header, Left());
            Assert.Equal(groups[0].MaxHeight, groups[0].Height);
            // The expected height is 38 plus each item's height plus 6 per item; with two items 24
            // high, that is 38 + 2 × 30 = 98.
            Assert.Equal(38 + 2 * (groups[0].CollapseNavigateItemCollection[0].Height + 6), groups[0].MaxHeight);
            Ui.Call(groups[0], "lblNavName_MouseClick", header, Left());
            // A second click folds the group back to 28.
            Assert.Equal(28, groups[0].Height);

            nav.Animation = true;
            Ui.Call(groups[1], "lblNavName_MouseClick", header, Left());
            Ui.Call(groups[1], "lblNavName_MouseClick", header, Left());
            Ui.Pump(500);
            // With Animation on, B is expected fully open after two clicks and the pause, whereas
            // the two clicks on A without it ended folded.
            Assert.Equal(groups[1].MaxHeight, groups[1].Height);

            object clicked = null;
            nav.OnItemClick += (sender, e) => clicked = sender;
            CollapseNavigateItem item = groups[1].CollapseNavigateItemCollection[1];
            Ui.Call(item, "lblItemText_Click", item, EventArgs.Empty);
            Assert.Same(item, nav.SelectedItem);
            Assert.Same(item, clicked);
            // Clicking an item makes it the selection, raises OnItemClick with the item as sender
            // and paints it Goldenrod.
            Assert.Equal(Color.Goldenrod, item.BackColor);

            int width = nav.Width;
            Ui.Call(groups[0], "picPucker_MouseDown", groups[0], Left());
            Ui.Pump(500);
            // Folding the whole menu narrows it to 40 and shows the left strip.
            Assert.Equal(40, nav.Width);
            Assert.True(nav.PnlLeft.Visible);
            Ui.Call(nav, "picOpen_MouseClick", nav, Left());
            Ui.Pump(500);
            // Opening it again restores the earlier width and hides the strip.
            Assert.Equal(width, nav.Width);
            Assert.False(nav.PnlLeft.Visible);

            // With two groups the scroll bar must be disabled; six more, each selected, must
            // enable it after RefreshScroll.
            Assert.False(nav.scrForMainPanel.Enabled);
            for (int i = 0; i < 6; i++)
            {
                CollapseNavigateChild extra = new CollapseNavigateChild();
                nav.CollapseNavigateChildCollection.Add(extra);
                extra.CollapseNavigateItemCollection.Add(new CollapseNavigateItem());
                nav.SelectItem(extra);
            }
            nav.RefreshScroll();
            Assert.True(nav.scrForMainPanel.Enabled);
            host.Dispose();

            // An item three plain containers deep has no navigate panel to report to.
            CollapseNavigateItem loose = new CollapseNavigateItem();
            new Panel { Parent = new Panel { Parent = new Panel() } }.Controls.Add(loose);
            Ui.Call(loose, "lblItemText_MouseLeave", loose, EventArgs.Empty);
            Ui.Call(loose, "lblItemText_Click", loose, EventArgs.Empty);
            // Neither handler may throw when no navigate panel lies above, and TopParent stays
            // null.
            Assert.Null(loose.TopParent);
        });
    }

    [Fact]
    public void ItemCollectionKeepsItsKeyTableInStepWithTheList()
    {
        Ui.Run(() =>
        {
            CollapseNavigateItemCollection items = new CollapseNavigateItemCollection(4);
            CollapseNavigateItem a = new CollapseNavigateItem(), b = new CollapseNavigateItem(), c = new CollapseNavigateItem(), d = new CollapseNavigateItem();
            items.Add(a);
            items.Add(b);
            items[0] = c;
            Assert.Same(c, items[0]);
            // Replacing by index must also swap the key entry: c is found by its key and a's key
            // is gone.
            Assert.Same(c, items[c.Key]);
            Assert.Null(items[a.Key]);
            // Replacing by key does the same for c and d.
            items[c.Key] = d;
            Assert.Same(d, items[0]);
            Assert.Same(d, items[d.Key]);
            Assert.Null(items[c.Key]);
            // Through the non-generic IList, a value that is not an item is refused with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => ((IList)items)[1] = "not an item");
            // d already sits at index 0, so putting it at index 1 is refused, and b stays in place
            // under both its index and its key.
            Assert.Throws<ArgumentException>(() => items[1] = d);
            Assert.Same(b, items[1]);
            Assert.Same(b, items[b.Key]);
            items.Remove(b);
            items.Clear();
            Assert.Equal(0, items.Count);
        });
    }

    class Page : BaseView
    {
        /// <summary>
        /// Ready and Finish are what CanNext and OnFinished return, and Reloads counts the calls of
        /// ReloadFunction.
        /// </summary>
        public bool Ready, Finish;
        public int Reloads;
        public override bool CanNext() { return Ready; }
        public override bool OnFinished() { return Finish; }
        public override void ReloadFunction() { Reloads++; }
    }

    [Fact]
    public void WizardMovesOnOnlyWhenThePageAllowsAndFinishesThroughIt()
    {
        Ui.Run(() =>
        {
            Page first = new Page(), second = new Page();
            WizardForm wizard = new WizardForm("Wizard", first, second);
            wizard.Show();
            // first's CanNext is false, so the wizard must stay on it.
            wizard.TurnTo(true);
            Assert.Same(first, wizard.CurrentView);
            first.Ready = true;
            wizard.TurnTo(true);
            Assert.Same(second, wizard.CurrentView);
            wizard.TurnTo(false);
            // Going back to first reloads it once.
            Assert.Equal(1, first.Reloads);
            wizard.TurnTo(true);
            // second has now been entered twice but is expected to have been reloaded only once.
            Assert.Equal(1, second.Reloads);
            wizard.VisibleOKButton = true;
            Button ok = Ui.Field<Button>(wizard, "btnOK");
            ok.PerformClick();
            // second's OnFinished returns false, so OK must leave the wizard open.
            Assert.False(wizard.IsDisposed);
            second.Finish = true;
            ok.PerformClick();
            // Once OnFinished returns true, OK closes the wizard with DialogResult OK.
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
        });
    }
}
