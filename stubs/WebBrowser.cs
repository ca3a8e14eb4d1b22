// Stand-in for System.Windows.Forms.WebBrowser, compiled in its place off Windows: Mono has no
// HTML engine behind the real control, so its Document stays null and every script call throws.
// This control loads no page. It writes each script call to standard output as one line,
// name(arg, arg, ...), and keeps the calls in order; it reads page links from standard input,
// such as javascript:window.external.NavSelectDevice(1);, and calls that method of
// ObjectForScripting on the window's thread.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace TorneBex
{
    public class WebBrowser : Control
    {
        // script calls, in the order they were made
        public List<string> m_script_calls = new List<string>();

        private string m_url;
        private bool m_completed_pending = false;
        private Thread m_link_reader;

        public object ObjectForScripting { get; set; }

        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        // the loaded document, null before Navigate
        public WebBrowser Document
        {
            get
            {
                return m_url == null ? null : this;
            }
        }

        // the page is "loaded" at once: DocumentCompleted is raised on the window's thread
        public void Navigate(string urlString)
        {
            m_url = urlString;
            if (IsHandleCreated)
            {
                BeginInvoke(new MethodInvoker(raiseDocumentCompleted));
            }
            else
            {
                m_completed_pending = true;
            }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_completed_pending)
            {
                m_completed_pending = false;
                BeginInvoke(new MethodInvoker(raiseDocumentCompleted));
            }
        }

        private void raiseDocumentCompleted()
        {
            if (DocumentCompleted != null)
            {
                DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(null));
            }
            // links can be clicked once the page is there
            if (m_link_reader == null)
            {
                m_link_reader = new Thread(readLinks);
                m_link_reader.IsBackground = true;
                m_link_reader.Start();
            }
        }

        public object InvokeScript(string scriptName)
        {
            return InvokeScript(scriptName, new object[0]);
        }

        public object InvokeScript(string scriptName, object[] args)
        {
            string strCall = scriptName + "(" + string.Join(", ", args) + ")";
            m_script_calls.Add(strCall);
            Console.WriteLine(strCall);
            return null;
        }

        // each line of standard input that holds external.Name(args) is a click on a page link
        private void readLinks()
        {
            Regex rxLink = new Regex(@"external\.(\w+)\((.*?)\)");
            string strLine;
            while ((strLine = Console.In.ReadLine()) != null)
            {
                Match link = rxLink.Match(strLine);
                if (link.Success && IsHandleCreated)
                {
                    BeginInvoke(new MethodInvoker(() => callExternal(link.Groups[1].Value, link.Groups[2].Value)));
                }
            }
        }

        private void callExternal(string strName, string strArgs)
        {
            try
            {
                MethodInfo method = ObjectForScripting.GetType().GetMethod(strName);
                ParameterInfo[] parameters = method.GetParameters();
                string[] values = strArgs.Split(',');
                object[] args = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    args[i] = Convert.ChangeType(values[i].Trim().Trim('\'', '"'), parameters[i].ParameterType);
                }
                method.Invoke(ObjectForScripting, args);
            }
            catch (Exception e)
            {
                // a script error: the page goes on
                Console.Error.WriteLine("external." + strName + ": " + (e.InnerException ?? e).Message);
            }
        }
    }
}
