/*
 * Shows a Windows toast notification built from the built-in image-and-two-texts template, under
 * the given application identifier.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Data.Xml.Dom;
using Windows.UI.Notifications;

namespace QualaTo.xSyncClassroom.Common.Utility
{
    public static class ToastHelper
    {
        public static void ShowToast(string appName, string title, string message, string iconPath)
        {
            XmlDocument toastXml = ToastNotificationManager.GetTemplateContent(ToastTemplateType.ToastImageAndText02);

            var textNodes = toastXml.GetElementsByTagName("text");
            // The template has two text elements: the first takes the title and the second the
            // message.
            textNodes[0].AppendChild(toastXml.CreateTextNode(title));
            textNodes[1].AppendChild(toastXml.CreateTextNode(message));

            var imageNodes = toastXml.GetElementsByTagName("image");
            // Index 1 relies on the attribute order of the template's image element to reach its
            // source attribute; this setup runs outside the try, so failures here reach the
            // caller.
            imageNodes[0].Attributes[1].NodeValue = iconPath;

            try
            {
                ToastNotification toast = new ToastNotification(toastXml);
                ToastNotifier notifier = ToastNotificationManager.CreateToastNotifier(appName);
                notifier.Show(toast);
            }
            catch
            {
            }
        }
    }
}
