// Stand-in for Outlook, the mail program: its mail item writes the mail it would open to a file.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem) throw new NotSupportedException("The Outlook stand-in makes mail items only.");
            return new MailItem();
        }
    }

    public class MailItem : _MailItem
    {
        public string Subject { get; set; }

        public string HTMLBody { get; set; }

        /// <summary>Writes the subject and HTML body to a file in the temporary folder and names it on the console.</summary>
        public void Display(object Modal)
        {
            string file = Path.Combine(Path.GetTempPath(), "outlook-mail-" + DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".html");
            File.WriteAllText(file, "<!-- Subject: " + Subject + " -->" + Environment.NewLine + HTMLBody, Encoding.UTF8);
            Console.WriteLine("Outlook stand-in: mail \"{0}\" written to {1}", Subject, file);
        }
    }
}
