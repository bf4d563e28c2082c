/*
 * Declares the delegate types for click and data events. Each one passes a date, info, share data
 * or a string, or nothing at all.
 */
using System;
using System.Windows.Forms;
using Evraro.Entity;

namespace Evraro.Windows.Forms {
	public delegate void ClickDateEventHandler(String date);

	public delegate void ClickInfoEventHandler(String sites, InfoBase info);

	public delegate void ClickMoreEventHandler();

	public delegate void ClickSetEventHandler();

	public delegate void ClickShareEventHandler(InfoBase info, InfoShare share);

	public delegate void SendDataEventHandler(String data);

}
