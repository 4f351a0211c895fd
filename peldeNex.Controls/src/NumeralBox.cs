/*
 * Filters typed characters in WndProc so that only digits, one decimal point, backspace and space
 * take effect, then normalises the text by reparsing it through Value. Value reads the text as an
 * invariant-culture decimal and falls back to 0 for empty or non-numeric text.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace peldeNex.Controls
{
   /// <summary>
   /// 识别输入数字的控件
   /// </summary>
	public class NumeralBox :  TextBox
   {
      public NumeralBox()
      {
      }
        /// <summary>
        /// 获得值
        /// </summary>
        public decimal Value
        {
            get
            {
                if (string.IsNullOrEmpty(this.Text))
                {
                    return 0;
                }
                // Text whose first character is not a digit, such as "-5" or ".5", reads as 0.
                if (!Char.IsNumber(this.Text, 0))
                {
                    return 0;
                }
                if (string.IsNullOrEmpty(this.Text))
                {
                    return 0;
                }
                // The box always uses '.', whatever the culture; text that is no number, such as
                // pasted letters, is read as 0 as well.
                decimal value;
                return decimal.TryParse(this.Text, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value) ? value : 0;//符合标准输出
            }
            set
            {
                this.Text = value.ToString(CultureInfo.InvariantCulture);
            }

        }
        

      protected override void WndProc(ref Message m)
      {

          int wmChar = 0x102;
          // 0x102 is the Win32 WM_CHAR message, whose WParam carries the typed character code.
          if (m.Msg == wmChar)
          {

              if ((int)m.WParam == 46)//小数点
              {
                  // A second point is dropped because base.WndProc is not called for it.
                  if (Text.IndexOf('.') == -1)
                  {
                      base.WndProc(ref m);
                      // A point typed at the start gets a leading 0, so ".5" becomes "0.5".
                      if (Text.IndexOf('.') == 0)
                      {
                          this.Text = "0" + this.Text;
                          this.SelectionStart = this.Text.Length;
                      }
                      // A trailing point gets a 0 that is left selected, so "12." becomes "12.0"
                      // and the next digit replaces the 0.
                      if (Text.IndexOf('.') == Text.Length - 1)
                      {
                          this.Text += '0';
                          this.SelectionStart = this.Text.Length - 1;
                          this.SelectionLength = 1;
                      }
                  }
              }
              else if ((int)m.WParam == 8) //backspace
              {
                  base.WndProc(ref m);
                  if (string.IsNullOrEmpty(this.Text))
                      this.Text = "0";

                  // An emptied box becomes "0". The text is then reparsed unless its first '0' is
                  // the last character or its point is second to last; deleting the 5 of "1.5"
                  // leaves "1.", which becomes "1".
                  if (Text.IndexOf('0') != (Text.Length - 1) && Text.IndexOf('.') != (Text.Length - 2))
                  {
                      this.Text = Value.ToString(CultureInfo.InvariantCulture);
                      this.SelectionStart = this.Text.Length;
                  }

              }
              else
              {
                  if ((ushort)m.WParam >= 48 && (ushort)m.WParam <= 57) //number
                  {
                      // A digit is accepted only while the text has 20 characters or fewer; other
                      // characters not handled above are swallowed, and a space resets the text to
                      // "0".
                      if (Text.Length <= 20)
                          base.WndProc(ref m);
                  }
                  else
                  {
                      if ((int)m.WParam == 32)//空格
                      {
                          Text = "0";
                      }
                  }

              }

              // Strips leading zeros after every non-point character, so "05" becomes "5", while a
              // lone "0" stays "0".
              if (Text.IndexOf('0') == 0 && (int)m.WParam != 46)
              {
                  this.Text = Value.ToString(CultureInfo.InvariantCulture);
                  this.SelectionStart = this.Text.Length;
              }
          }
          else
          {
              // Other messages pass through unchanged; afterwards, if one with WParam 46 left the
              // box empty, the text becomes "0".
              base.WndProc(ref m);
              if ((int)m.WParam == 46)
              {
                  if (string.IsNullOrEmpty(this.Text))
                      this.Text = "0";
              }
          }
      }
    }
}
