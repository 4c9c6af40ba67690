using System.Xml;

namespace Tellenia.DeskList
{
    /// <summary>
    /// A message the synchronization service sends with an answer, shown by FormSyncMessage.
    /// </summary>
    class SyncMessage
    {
        private readonly string version;

        public SyncMessage(XmlNode title, XmlNode text, XmlNode buttonText, XmlNode url, XmlNode version)
        {
            Title = title?.InnerText;
            Text = text?.InnerText;
            ButtonText = buttonText?.InnerText;
            Url = url?.InnerText;
            this.version = version?.InnerText;
        }

        public string Title { get; }

        public string Text { get; }

        public string ButtonText { get; }

        public string Url { get; }

        /// <summary>
        /// True when the message names no version or names this one.
        /// </summary>
        public bool ForVersion(string version)
        {
            return string.IsNullOrEmpty(this.version) || this.version == version;
        }
    }
}
