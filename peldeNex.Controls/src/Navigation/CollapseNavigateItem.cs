/*
 * A small WinForms list entry that shows an icon and a caption, paints itself by mouse state, and
 * marks itself as the selection of the navigation control that owns it. The hover, pressed and
 * selected looks each set the background colour and a PnlBody background image picked from imgs by
 * index. InitializeComponent wires the mouse handlers on both the label and the control itself. A
 * click clears the highlight of every other item under the same top control, then stores this item
 * as that control's SelectedItem.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace peldeNex.Controls.Navigation
{
    public class CollapseNavigateItem : UserControl
    {
        private Label lblItemText;
        private Panel PnlBody;
        private System.ComponentModel.IContainer components = null;

        public CollapseNavigateItem()
        {
            InitializeComponent();
        }

        ImageList imgs;
        PictureBox picLogo;

        [System.ComponentModel.Category("外观")]
        public System.Drawing.Image Logo
        {
            get { return this.picLogo.Image; }
            set { this.picLogo.Image = value; }
        }

        [System.ComponentModel.Category("外观")]
        public PictureBoxSizeMode ImageSizeMode
        {
            get { return this.picLogo.SizeMode; }
            set { this.picLogo.SizeMode = value; }
        }

        private string _key;

        /// <summary>
        /// 行为
        /// </summary>
        [System.ComponentModel.Category("行为")]
        public string ActionId { get; set; }


        /// <summary>
        /// 用于唯一标识。
        /// </summary>
        [System.ComponentModel.Category("标识")]
        public string Key
        {
            // The key is a new GUID made on first read and kept after that, and there is no
            // setter, so each item gets its own value and keeps it for its whole life. The item
            // collection files items under this key.
            get { if (_key == null) _key = Guid.NewGuid().ToString(); return _key; }
        }


        public CollapseNavigateChild ParentNav
        {
            // Expects the item to sit three levels below its CollapseNavigateChild; the cast gives
            // null if the control found there is of another type.
            get { return this.Parent.Parent.Parent as CollapseNavigateChild; }
        }

        public CollapseNavigate TopParent
        {
            get
            {
                // Each step up the chain is checked, so an item not yet placed in a full
                // navigation tree gets null and the mouse handlers below do nothing.
                if (this.Parent == null) return null;
                if (this.Parent.Parent == null) return null;
                if (this.ParentNav == null) return null;
                if ((this.Parent.Parent.Parent as CollapseNavigateChild).ParentNavForm == null) return null;
                if ((this.Parent.Parent.Parent as CollapseNavigateChild).ParentNavForm.Parent == null) return null;
                return (this.Parent.Parent.Parent as CollapseNavigateChild).ParentNavForm.Parent as CollapseNavigate;
            }
        }

        /// <summary>
        /// 标题名称
        /// </summary>
        [System.ComponentModel.Category("设计")]
        public string Caption
        {
            get { return this.lblItemText.Text; }
            set { this.lblItemText.Text = value; }
        }


        private void lblItemText_MouseLeave(object sender, EventArgs e)
        {
            // On leaving, an unselected item drops back to a transparent look, and the selected
            // item returns to its selected image at index 0.
            if (this.TopParent == null) return;

            if (this != this.TopParent.SelectedItem)
            {
                this.BackColor = Color.Transparent;
                this.PnlBody.BackgroundImage = null;
            }
            else
            {
                this.BackColor = Color.Goldenrod;
                this.PnlBody.BackgroundImage = imgs.Images[0];
            }
        }

        private void lblItemText_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.Goldenrod;
            this.PnlBody.BackgroundImage = imgs.Images[1];
        }

        private void lblItemText_MouseDown(object sender, MouseEventArgs e)
        {
            this.BackColor = Color.Goldenrod;
            this.PnlBody.BackgroundImage = imgs.Images[2];
        }

        private void lblItemText_MouseUp(object sender, MouseEventArgs e)
        {
            // WinForms raises Click before MouseUp, so after a click this item is already
            // SelectedItem here and keeps the selected look rather than the pressed one.
            if (this.TopParent == null) return;

            if (this != this.TopParent.SelectedItem)
            {
                this.BackColor = Color.Transparent;
                this.PnlBody.BackgroundImage = null;
            }
            else
            {
                this.BackColor = Color.Goldenrod;
                this.PnlBody.BackgroundImage = imgs.Images[0];
            }
        }

        private void lblItemText_Click(object sender, EventArgs e)
        {
            if (this.TopParent == null) return;

            foreach (CollapseNavigateChild child in this.TopParent.CollapseNavigateChildCollection)
            {
                foreach (CollapseNavigateItem item in child.CollapseNavigateItemCollection)
                {
                    if (item != this) { item.BackColor = Color.Transparent; item.PnlBody.BackgroundImage = null; }
                }
            }
            // The other items are reset first so that only this item ends up highlighted;
            // SelectedItem is set last, after the visuals.
            this.BackColor = Color.Goldenrod;
            this.PnlBody.BackgroundImage = imgs.Images[0];

            TopParent.SelectedItem = this;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CollapseNavigateItem));
            this.lblItemText = new System.Windows.Forms.Label();
            this.PnlBody = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.imgs = new System.Windows.Forms.ImageList(this.components);
            this.PnlBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // lblItemText
            // 
            this.lblItemText.BackColor = System.Drawing.Color.Transparent;
            this.lblItemText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.lblItemText.Location = new System.Drawing.Point(27, 1);
            this.lblItemText.Name = "lblItemText";
            this.lblItemText.Size = new System.Drawing.Size(142, 20);
            this.lblItemText.TabIndex = 0;
            this.lblItemText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblItemText.MouseLeave += new System.EventHandler(this.lblItemText_MouseLeave);
            this.lblItemText.Click += new System.EventHandler(this.lblItemText_Click);
            this.lblItemText.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lblItemText_MouseDown);
            this.lblItemText.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lblItemText_MouseUp);
            this.lblItemText.MouseEnter += new System.EventHandler(this.lblItemText_MouseEnter);
            // 
            // PnlBody
            // 
            this.PnlBody.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PnlBody.BackColor = System.Drawing.Color.Transparent;
            this.PnlBody.Controls.Add(this.picLogo);
            this.PnlBody.Controls.Add(this.lblItemText);
            this.PnlBody.Location = new System.Drawing.Point(1, 1);
            this.PnlBody.Name = "PnlBody";
            this.PnlBody.Size = new System.Drawing.Size(173, 22);
            this.PnlBody.TabIndex = 1;
            // 
            // picLogo
            // 
            this.picLogo.Location = new System.Drawing.Point(3, 0);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(21, 22);
            this.picLogo.TabIndex = 1;
            this.picLogo.TabStop = false;
            // 
            // imgs
            // 
            this.imgs.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgs.ImageStream")));
            this.imgs.TransparentColor = System.Drawing.Color.Transparent;
            this.imgs.Images.SetKeyName(0, "u1.bmp");
            this.imgs.Images.SetKeyName(1, "11.bmp");
            this.imgs.Images.SetKeyName(2, "u2.bmp");
            // 
            // CollapseNavigateItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.PnlBody);
            this.Name = "CollapseNavigateItem";
            this.Size = new System.Drawing.Size(175, 24);
            this.MouseLeave += new System.EventHandler(this.lblItemText_MouseLeave);
            this.MouseEnter += new System.EventHandler(this.lblItemText_MouseEnter);
            this.PnlBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
