/*
 * Draws label text itself when AutoSize is off, splitting it into paragraphs at line breaks and
 * wrapping each paragraph character by character to the control's width. Each drawn line moves the
 * pen down by the paragraph's measured height plus LineDistance. With AutoSize on, drawing is left
 * entirely to the base Label. The components container is created in the constructor and released
 * in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

namespace SOLTAVEL.Controls
{
    public class dxLabel : Label
    {
        /// <summary>
        /// Extra vertical gap added after every drawn line, in the Graphics units used by
        /// MeasureString; it has no effect while AutoSize is true.
        /// </summary>
        private int lineDistance = 5;
        public int LineDistance
        {
            get { return lineDistance; }
            set { lineDistance = value; }
        }

        private System.ComponentModel.IContainer components = null;

        public dxLabel()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (this.AutoSize)
            {
                base.OnPaint(e);
            }
            else
            {
                Graphics g = e.Graphics;
                string text = this.Text;
                Font font = this.Font;
                SolidBrush fontBrush = new SolidBrush(this.ForeColor);
                SizeF textSize;
                int stringCount;
                float x = 0f;
                StringFormat format = new StringFormat();

                // Holds the length of the next line to cut. It keeps its value across lines and
                // paragraphs and is reset only when an overflow point is found.
                int c = 1;
                float yy = 0f;

                // Empty entries are removed, so a CRLF pair does not become two breaks, and blank
                // lines add no vertical space.
                foreach (string s in text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    text = s;
                    textSize = g.MeasureString(text, this.Font);
                    stringCount = (int)(textSize.Width / this.Width) + 1;
                    // This caps the number of wrapped lines per paragraph: each line consumes at
                    // least one character, so the text cannot need more passes than its length.
                    stringCount = text.Length;
                    for (int i = 0; i < stringCount; i++)
                    {
                        int j;
                        for (j = 0; j < text.Length; j++)
                        {
                            string txtA = text.Substring(0, j);
                            string txtB = text.Substring(0, j + 1);
                            // Finds the longest prefix that fits: j is the first length whose next
                            // character would overflow the width. A line holds at least one character.
                            if (g.MeasureString(txtA, this.Font).Width <= this.Width && g.MeasureString(txtB, this.Font).Width > this.Width)
                            {
                                // For example, if each character measured 30 wide in a 100-wide
                                // label, "abc" fits and "abcd" does not, so j is 3. A single
                                // character wider than the label gives j = 0 and is forced to 1.
                                c = j == 0 ? 1 : j;
                                break;
                            }
                        }

                        // j reaches the end only when no overflow point was found, meaning the
                        // remainder fits. It is drawn whole and the paragraph ends.
                        if (j == text.Length)
                        {
                            e.Graphics.DrawString(text, font, fontBrush, x, yy, format);
                            // The step uses the height of the whole paragraph measured on one
                            // line, not the height of this line.
                            yy += textSize.Height + LineDistance;
                            break;
                        }

                        string line = text.Substring(0, c);
                        text = text.Substring(c);
                        e.Graphics.DrawString(line, font, fontBrush, x, yy, format);
                        yy += textSize.Height + LineDistance;
                    }
                }
                fontBrush.Dispose();
                format.Dispose();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


    }
}
