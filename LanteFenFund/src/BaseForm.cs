using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace LanteFen.Fund
{
    /// <summary>
    /// The program's window base: skins. A skin file (.yskn) holds lines "Name=R,G,B" for
    /// BackColor (the window), BarColor (its menu, tool and status bars) and ForeColor (their text).
    /// </summary>
    public class BaseForm : Form
    {
        private Dictionary<Control, Color[]> _defaultColors;

        /// <summary>
        /// Paints the window and its bars in the colours the skin file gives.
        /// </summary>
        public void RefreshStyle(string skinFile)
        {
            KeepDefaultStyle();
            Dictionary<string, Color> colors = new Dictionary<string, Color>();
            foreach (string line in File.ReadAllLines(skinFile))
            {
                string[] pair = line.Split('=');
                if (pair.Length != 2)
                    continue;
                string[] rgb = pair[1].Split(',');
                colors[pair[0].Trim()] = Color.FromArgb(int.Parse(rgb[0]), int.Parse(rgb[1]), int.Parse(rgb[2]));
            }
            foreach (Control control in _defaultColors.Keys)
            {
                ToolStrip bar = control as ToolStrip;
                if (bar == null && colors.ContainsKey("BackColor"))
                    control.BackColor = colors["BackColor"];
                if (bar != null && colors.ContainsKey("BarColor"))
                    SetColors(bar, colors["BarColor"], colors.ContainsKey("ForeColor") ? colors["ForeColor"] : bar.ForeColor);
            }
        }

        /// <summary>
        /// Puts back the colours the window had before any skin.
        /// </summary>
        public void DefaultStyle()
        {
            if (_defaultColors == null)
                return;
            foreach (KeyValuePair<Control, Color[]> pair in _defaultColors)
            {
                if (pair.Key is ToolStrip)
                    SetColors((ToolStrip)pair.Key, pair.Value[0], pair.Value[1]);
                else
                    pair.Key.BackColor = pair.Value[0];
            }
        }

        // Set through the ToolStrip type: Mono's ToolStrip hides Control's colours with its own.
        private static void SetColors(ToolStrip bar, Color back, Color fore)
        {
            bar.BackColor = back;
            bar.ForeColor = fore;
        }

        private void KeepDefaultStyle()
        {
            if (_defaultColors != null)
                return;
            _defaultColors = new Dictionary<Control, Color[]>();
            _defaultColors[this] = new Color[] { BackColor, ForeColor };
            Queue<Control> controls = new Queue<Control>(new Control[] { this });
            while (controls.Count > 0)
            {
                foreach (Control child in controls.Dequeue().Controls)
                {
                    ToolStrip bar = child as ToolStrip;
                    if (bar != null)
                        _defaultColors[bar] = new Color[] { bar.BackColor, bar.ForeColor };
                    controls.Enqueue(child);
                }
            }
        }
    }
}
