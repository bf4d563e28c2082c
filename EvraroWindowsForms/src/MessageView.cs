/*
 * Shows a one-line message with a close button at the right edge and draws link text in blue.
 * BindMessage parses each href/len tag into a Hyperlink that holds its URL and its count of
 * visible characters. MainDraw walks the same text, skips each span from '<' to '>', and gives
 * each link its screen bounds once that many characters are drawn. Mouse down opens a link or
 * hides the control at the close button, and mouse move shows a hand cursor over links. Link
 * bounds exist only after a paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Ax.Properties;

namespace Evraro.Windows.Forms
{
    public class MessageView : Control
    {
        private class Hyperlink
        {
            public String Url { get; private set; }
            public Int32 Length { get; private set; }
            public RectangleF Bounds { get; set; }
            public float Left;

            public Hyperlink(String url, int len)
            {
                Url = url;
                Length = len;
            }
        }

        RectangleF closeRect;
        List<Hyperlink> HyperlinkList;
        String MsgInfo;

        public MessageView()
        {
            HyperlinkList = new List<Hyperlink>();
        }

        public void BindMessage(String msg)
        {
            // Binding the same message again skips parsing and repainting.
            if (msg == MsgInfo) return;
            // On an empty message MsgInfo stays null, so painting draws only the close button and
            // a later bind of the old text is parsed again.
            MsgInfo = null;

            if (0 == msg.Length)
            {
                Visible = false;
                return;
            }

            HyperlinkList.Clear();
            int startIndex = 0, endIndex = 0, len = 0, lastStartIndex = -1;
            // The loop ends when the search position stops moving forward, or when no more link
            // tag is found.
            while (startIndex > lastStartIndex)
            {
                lastStartIndex = startIndex;
                if (startIndex > msg.Length - 1) break;

                // The offset 9 is the length of the href prefix being searched for, and 5 below is
                // the length of the len prefix. For example, an href of "u" with len "3" yields
                // url "u" and Length 3.
                startIndex = msg.IndexOf("<a href=\"", startIndex);
                if (startIndex < 0) break;

                endIndex = msg.IndexOf("\"", startIndex + 9);
                String url = msg.Substring(startIndex + 9, endIndex - startIndex - 9);

                startIndex = msg.IndexOf("len=\"", endIndex + 1);
                endIndex = msg.IndexOf("\"", startIndex + 5);
                len = int.Parse(msg.Substring(startIndex + 5, endIndex - startIndex - 5));

                HyperlinkList.Add(new Hyperlink(url, len));
            }
            MsgInfo = msg;
            this.Visible = true;
            this.Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The close rectangle is aligned to the right edge and centered vertically, and it is
            // recomputed on each resize.
            using (var img = Resources.closeButton)
                closeRect = new RectangleF(Width - img.Width, (Height - img.Height) / 2.0F, img.Width, img.Height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Hiding on the close button does not return, so links are still checked afterwards.
            if (closeRect.Contains(e.Location))
            {
                Visible = false;
            }

            foreach (Hyperlink h in HyperlinkList)
            {
                if (h.Bounds.Contains(e.Location))
                {
                    try
                    {
                        // Any failure to open the URL is swallowed.
                        Process.Start(h.Url);
                    }
                    catch { }
                    return;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            foreach (Hyperlink h in HyperlinkList)
            {
                if (h.Bounds.Contains(e.Location))
                {
                    Cursor = Cursors.Hand;
                    return;
                }
            }
            Cursor = Cursors.Default;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                MainDraw(e.Graphics);
            }
            catch
            {
            }
        }

        private void MainDraw(Graphics g)
        {
            using (var img = Resources.closeButton)
                g.DrawImage(img, closeRect, new Rectangle(0, 0, img.Width, img.Height), GraphicsUnit.Pixel);
            // The close button is drawn even when no message is bound.
            if (MsgInfo == null) return;
            float h;
            // The row height comes from measuring one wide character, so it does not depend on the
            // message text.
            h = g.MeasureString("国", Font, Int32.MaxValue, StringFormat.GenericTypographic).Height;
            // The text row is centered vertically inside the padding.
            float left = Padding.Left, top = (Height - Padding.Vertical - h) / 2.0F + Padding.Top, wordWidth;
            Boolean buttonStart = false;
            int buttonIndex = 0, buttonCount = 0;
            Hyperlink buttonItem = null;
            Brush bs = new SolidBrush(Color.Blue), b = new SolidBrush(ForeColor);

            foreach (Char c in MsgInfo)
            {
                if (c.ToString() == "<")
                {
                    buttonStart = true;
                    continue;
                }

                if (buttonStart)
                {
                    if (c.ToString() == ">")
                    {
                        // Each '<'...'>' span takes the next parsed link in order, so the text
                        // needs one such span for each link.
                        buttonItem = HyperlinkList[buttonIndex];
                        buttonIndex++;
                        buttonItem.Left = left;
                        buttonCount = 0;
                        buttonStart = false;
                    }
                    continue;
                }

                // Characters are measured and drawn one at a time with the typographic format, so
                // the x positions add up exactly.
                wordWidth = g.MeasureString(c.ToString(), Font, Int32.MaxValue, StringFormat.GenericTypographic).Width;

                g.DrawString(c.ToString(), Font, buttonItem == null ? b : bs, left, top, StringFormat.GenericTypographic);
                left += wordWidth;

                if (buttonItem != null)
                {
                    buttonCount++;
                    // After Length visible characters, the link's bounds run from its start x to
                    // the current x, at row height h.
                    if (buttonCount == buttonItem.Length)
                    {
                        buttonItem.Bounds = new RectangleF(buttonItem.Left, top, left - buttonItem.Left, h);
                        buttonItem = null;
                    }
                }
            }
            b.Dispose();
            bs.Dispose();
        }
    }
}
