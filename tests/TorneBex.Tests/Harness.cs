using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// the tests share the window system, the mounts and the output folder
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TorneBex.Tests
{
    public static class Repo
    {
        // a path under the checkout: the first folder above the tests that holds stubs/
        public static string Path(params string[] parts)
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(System.IO.Path.Combine(strRoot, "stubs")))
            {
                strRoot = System.IO.Path.GetDirectoryName(strRoot.TrimEnd('/'));
            }
            return System.IO.Path.Combine(strRoot, System.IO.Path.Combine(parts));
        }
    }

    // The Dashboard as Program makes it, shown; the script calls are the stand-in renderer's
    public sealed class Window : IDisposable
    {
        public readonly Dashboard m_dashboard;

        public Window(params string[] args)
        {
            m_dashboard = new Dashboard(CommonUtils.parseArguments(args));
            m_dashboard.Show();
            WaitFor(() => Inner("dropdown2") != null);
        }

        public List<string> Calls
        {
            get { return m_dashboard.webBrowser1.m_script_calls; }
        }

        public CCulture.texts Texts
        {
            get { return m_dashboard.getCultureInstance().getTexts(); }
        }

        // the html last put into the element, null when none was
        public string Inner(string strId)
        {
            return Last("putinner(" + strId + ", ");
        }

        // the arguments of the last call that starts with the prefix, after the prefix
        public string Last(string strPrefix)
        {
            string strCall = Calls.FindLast(call => call.StartsWith(strPrefix));
            return strCall == null ? null : strCall.Substring(strPrefix.Length, strCall.Length - strPrefix.Length - 1);
        }

        // pumps the window's messages (helper threads Invoke it) until the condition holds
        public void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed.TotalSeconds > 30)
                {
                    throw new TimeoutException("last calls: " + string.Join("\n", Calls.GetRange(Math.Max(0, Calls.Count - 5), Math.Min(5, Calls.Count))));
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public void WaitForMessage(string strMessage)
        {
            WaitFor(() => Inner("MainMessage") == strMessage);
        }

        public void Dispose()
        {
            m_dashboard.Dispose();
        }
    }

    // A copy of a player of stubs/players, mounted on itself so that it is a drive
    public sealed class Player : IDisposable
    {
        public readonly string m_folder;

        public Player(string strModel)
        {
            m_folder = Path.Combine(Path.GetTempPath(), "player-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_folder);
            File.Copy(Repo.Path("stubs", "players", strModel, "version.txt"), Path.Combine(m_folder, "version.txt"));
            Run("mount", "--bind " + m_folder + " " + m_folder);
        }

        public static void Run(string strProgram, string strArguments)
        {
            Process process = Process.Start(new ProcessStartInfo(strProgram, strArguments) { UseShellExecute = false });
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
        }

        public void Dispose()
        {
            Run("umount", m_folder);
            Directory.Delete(m_folder, true);
        }
    }

    // A copy of stubs/server in a temporary folder, for tests that change its files
    public sealed class ServerFiles : IDisposable
    {
        public readonly string m_folder;

        public ServerFiles()
        {
            m_folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
            Player.Run("cp", "-r " + Repo.Path("stubs", "server") + " " + m_folder);
        }

        // a file of the copy's mp3updater folder
        public string Path(params string[] parts)
        {
            return System.IO.Path.Combine(System.IO.Path.Combine(m_folder, "mp3updater"), System.IO.Path.Combine(parts));
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }
    }

    // An HTTP server on 127.0.0.1 that serves the files of a folder, 404 for the rest
    public sealed class Server : IDisposable
    {
        private readonly HttpListener m_listener = new HttpListener();
        public readonly string m_url;

        public Server(string strRoot)
        {
            m_url = ClosedUrl();
            m_listener.Prefixes.Add(m_url);
            m_listener.Start();
            new Thread(() => Serve(strRoot)) { IsBackground = true }.Start();
        }

        // a URL of this machine that nothing answers
        public static string ClosedUrl()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        private void Serve(string strRoot)
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string strFile = Path.Combine(strRoot, Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/'));
                if (File.Exists(strFile))
                {
                    byte[] data = File.ReadAllBytes(strFile);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            m_listener.Close();
        }
    }
}
