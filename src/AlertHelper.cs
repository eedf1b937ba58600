/*
 * Shows a blocking AppKit alert with a message, informative text and the caller's buttons, and
 * returns the response code of the button that was clicked.
 */
using System.Collections.Generic;
using AppKit;
using Solsalor.Core.Interfaces;

namespace Solsalor.Mac
{
    public class AlertHelper : IAlertHelper
    {
        // Returns 1000 for the first button, 1001 for the second, and so on.
        public int ShowAlert(string message, List<string> buttons, string informativeText = "", int style = 0)
        {
            var alert = new NSAlert { MessageText = message, InformativeText = informativeText };
            // Buttons are added in list order, so the chosen button's list index is the returned
            // value minus 1000.
            foreach (var button in buttons)
            {
                alert.AddButton(button);
            }
            return (int)alert.RunModal();
        }
    }
}
