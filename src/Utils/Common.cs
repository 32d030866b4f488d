/*
 * Holds UI helpers: a blocking GET that decodes the body with a named encoding, a message box that
 * moves to the owner's UI thread, and a browser launch that ignores the failure when no handler is
 * registered.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Pdf2Images.Utils
{
    public static class Common
    {
        /// <summary>
        /// GET请求网页，按指定编码返回内容；请求失败时抛出异常
        /// </summary>
        public static string GetHtmlSource(string url, string encoding)
        {
            using (WebClient client = new WebClient())
            {
                // An unknown encoding name throws here, before any request is sent.
                client.Encoding = Encoding.GetEncoding(encoding);
                return client.DownloadString(url);
            }
        }

        /// <summary>
        /// 在owner之上显示消息框；从其他线程调用时转到界面线程显示
        /// </summary>
        public static DialogResult ShowMessageBox(Control owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (owner.InvokeRequired)
            {
                // Invoke blocks the worker thread until the user answers, so the chosen button can
                // be returned to it.
                return (DialogResult)owner.Invoke(new Func<DialogResult>(() => MessageBox.Show(owner, text, caption, buttons, icon)));
            }
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>
        /// 用默认浏览器打开网页；没有可用的浏览器时不打开，调用方照常继续（如强制更新后退出）
        /// </summary>
        public static void OpenWebPage(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Win32Exception) { }
        }
    }
}
