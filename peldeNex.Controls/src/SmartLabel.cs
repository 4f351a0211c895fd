using System.Windows.Forms;
using System.ComponentModel;
using peldeNex.Controls.Utilities;
using System.Drawing.Drawing2D;

namespace peldeNex.Controls {
    /// <summary>
    /// SmartLabel 的摘要说明
    /// </summary>
    public class SmartLabel : Label {

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public SmartLabel() {
            InitializeComponent();
        }

        /// <summary>
        /// The label is added to container before InitializeComponent, so the container disposes
        /// it. A null container throws before anything else is set up.
        /// </summary>
        public SmartLabel(System.ComponentModel.IContainer container) {
            ///
            /// 必需的 Windows.Forms 类撰写设计器支持
            ///
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// The override is empty and never calls base.OnPaint. Neither the text nor the Paint event
        /// handlers are drawn, so the control shows only its background.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is set by InitializeComponent, so it is null only if construction
                // failed before that call.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
