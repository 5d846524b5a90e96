using System.Windows.Forms;

namespace Calvetix.XB.Epma.Manager
{
    /// <summary>
    /// Messages to the user
    /// </summary>
    public static class ResMan
    {
        /// <summary>
        /// Shows an error message box and waits until the user closes it
        /// </summary>
        /// <param name="message">the message</param>
        public static void ShowMsgBox(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
