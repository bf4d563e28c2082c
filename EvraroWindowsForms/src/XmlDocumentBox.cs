/*
 * A scrollable control that loads XML text into an XmlDocument and keeps a selection range; each
 * selection setter repaints only when the value changes. MainPaint falls back to the base paint
 * when there is no document. Otherwise it works out padding-based layout values and reports the
 * painted size back to the scroll base through the ref parameter.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace Evraro.Windows.Forms
{
    public class XmlDocumentBox : ScrollBarControlBase
    {
        /// <summary>
        /// The virtual-key code for Shift, for use with GetKeyState. A negative result, meaning the
        /// high bit is set, means the key is down.
        /// </summary>
        private const int VK_SHIFT = 0x10;
        [DllImport("user32.dll", EntryPoint = "GetKeyState", ExactSpelling = true, CharSet = CharSet.Auto)]
        internal static extern short GetKeyState(int nVirtKey);

        XmlDocument xmlDoc;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionStart
        {
            get
            {
                return selectionStart;
            }
            set
            {
                // Skipping equal values avoids a repaint when nothing changed.
                if (selectionStart == value) return;

                selectionStart = value;
                Invalidate();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectionLength
        {
            get
            {
                return selectionLength;
            }
            set
            {
                if (selectionLength == value) return;

                selectionLength = value;

                Invalidate();
            }
        }

        int selectionStart, selectionLength;
        public int LineSpace { get; set; }

        public XmlDocumentBox()
        {
            xmlDoc = new XmlDocument();
        }

        public void BindXml(String xml)
        {
            // Malformed XML text throws an XmlException to the caller.
            xmlDoc.LoadXml(xml);
        }

        protected override void MainPaint(Graphics g, float xOrigin, float yOrigin, ref SizeF fullSize)
        {
            if (xmlDoc == null)
            {
                base.MainPaint(g, xOrigin, yOrigin, ref fullSize);
                return;
            }

            // The usable width is the control width minus the left and right padding.
            int left = Padding.Left, width = Width - Padding.Horizontal;
            // yDelta turns the scroll origin into a drawing offset that starts below the top
            // padding.
            float yDelta = Padding.Top - yOrigin;
            float maxWidth = 0;
            Brush bk = new SolidBrush(BackColor), fr;
            fr = new SolidBrush(ForeColor);
            fr.Dispose();
            bk.Dispose();
            // The full size is reported back through the ref parameter so the scroll base can size
            // its range.
            fullSize = new SizeF(0, maxWidth);
        }
    }
}
