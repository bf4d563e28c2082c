/*
 * Provides a plain WebBrowser subclass and a COM-visible object whose sendData passes a string to
 * any SendData handlers, and does nothing when none are attached.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Evraro.Windows.Forms
{
    public class WebBrowser : System.Windows.Forms.WebBrowser
    {
    }

    [ComVisible(true)]
    public class WebJs 
    {
        public void sendData(String data)
        {
            if (SendData == null) return;
            SendData(data);
        }

        public event SendDataEventHandler SendData;
    }
}
