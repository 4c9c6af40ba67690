using System;
using System.Net;
using System.Windows.Forms;

namespace Tellenia.DeskList
{
    /// <summary>
    /// The proxy of one request to the synchronization service, with one retry when the
    /// system's proxy asks for credentials (407).
    /// </summary>
    class ProxyTransaction : IDisposable
    {
        /// <summary>
        /// Once the system's proxy asked for credentials, the logged-on user's are sent.
        /// </summary>
        private static bool useDefaultCredentials;

        private readonly bool isAutomatic;
        private readonly Form owner;
        private bool usedSystemProxy;
        private bool retry;

        public ProxyTransaction(bool isAutomatic, Form owner)
        {
            this.isAutomatic = isAutomatic;
            this.owner = owner;
        }

        public static void ResetDefaultProxyState()
        {
            useDefaultCredentials = false;
        }

        public IWebProxy GetProxy(Uri uri)
        {
            Settings.ProxySection settings = My.Settings.Proxy;
            usedSystemProxy = !settings.UseCustomProxy;
            if (settings.UseCustomProxy)
            {
                var proxy = new WebProxy(settings.CustomProxyHost, settings.CustomProxyPort);
                if (settings.CustomProxyRequiresAuthentication)
                {
                    proxy.Credentials = new NetworkCredential(settings.CustomProxyUsername, settings.CustomProxyPassword, settings.CustomProxyDomain);
                }
                return proxy;
            }

            IWebProxy systemProxy = WebRequest.GetSystemWebProxy();
            if (useDefaultCredentials)
            {
                systemProxy.Credentials = CredentialCache.DefaultCredentials;
            }
            return systemProxy;
        }

        /// <summary>
        /// True when the request is to be sent again; false for every error it does not retry.
        /// </summary>
        public bool CatchWebException(WebException e)
        {
            var response = e.Response as HttpWebResponse;
            if (response == null || response.StatusCode != HttpStatusCode.ProxyAuthenticationRequired)
            {
                return false;
            }

            if (usedSystemProxy && !useDefaultCredentials)
            {
                useDefaultCredentials = true;
                retry = true;
                return true;
            }

            if (!isAutomatic && !My.Settings.Proxy.DisableAuthenticationPrompt)
            {
                MessageBox.Show(owner, "The proxy server requires authentication. Please enter the proxy credentials in Settings, on the Proxy tab.",
                    "Proxy Authentication", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return false;
        }

        /// <summary>
        /// True once after a retry was arranged.
        /// </summary>
        public bool RetryOnce
        {
            get
            {
                bool value = retry;
                retry = false;
                return value;
            }
        }

        public void Dispose()
        {
        }
    }
}
