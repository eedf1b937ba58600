/*
 * Launches the built app as a child dotnet process with its own temporary HOME, so everything in
 * the app folder lands there and Dispose deletes it. SignIn writes Login.json and Settings.json
 * before a run. Run writes all input at once and closes stdin, so the stub app exits once its
 * lines and pending work are used up, and returns all it printed. SignatureServer serves the files
 * of stubs/server on a loopback port, answering 404 for missing ones, until it is disposed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Solsalor.Mac;
using Xunit;

namespace Solsalor.Tests
{
    // Runs the built app as a user does: typed lines on its standard input, a HOME of its own.
    public class AppRunner : IDisposable
    {
        public static readonly string Stubs = FindStubs();

        public string Home { get; } = Directory.CreateTempSubdirectory("solsalor-").FullName;

        /// <summary>
        /// Matches App.AppFolder only when MELVALIN is undefined; that build uses another folder
        /// name.
        /// </summary>
        public string AppFolder => Path.Combine(Home, "Library", "solsalor");

        public string Diagnosis => Path.Combine(AppFolder, "Diagnosis");

        public string ScriptsLog => Path.Combine(Home, "Library", "osascript", "scripts.log");

        // The sample login with this user; the settings point at the server.
        public void SignIn(string username, string serverUrl)
        {
            Directory.CreateDirectory(AppFolder);
            // Every quoted "anna" in the sample login becomes the given name, inserted as it is.
            File.WriteAllText(Path.Combine(AppFolder, "Login.json"), File.ReadAllText(Path.Combine(Stubs, "app", "Login.json")).Replace("\"anna\"", "\"" + username + "\""));
            // Only ServerUrl is written, so Daignosis reads as false and no diagnosis files
            // appear; SignatureServer.Url already ends in the slash that the sync URL needs.
            File.WriteAllText(Path.Combine(AppFolder, "Settings.json"), "{\"ServerUrl\": \"" + serverUrl + "\"}");
        }

        public string Run(string input, bool osascriptOnPath = true)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            // Runs the app's own assembly under dotnet, found through a type it defines.
            info.ArgumentList.Add(typeof(AppDelegate).Assembly.Location);
            info.Environment["HOME"] = Home;
            if (osascriptOnPath)
            {
                // Stubs goes first on PATH so that an osascript there wins; with the flag off,
                // only the inherited PATH is searched.
                info.Environment["PATH"] = Stubs + ":" + info.Environment["PATH"];
            }
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                // Reading starts before the wait so the child does not block on a full output
                // pipe.
                var output = process.StandardOutput.ReadToEndAsync();
                // Fails the test if the app has not exited within one minute.
                Assert.True(process.WaitForExit(60000));
                return output.Result;
            }
        }

        public void Dispose()
        {
            // Removes the whole temporary HOME, including the app folder.
            Directory.Delete(Home, true);
        }

        static string FindStubs()
        {
            var folder = AppContext.BaseDirectory;
            // Walks up from the test binaries to the first folder holding stubs; past the root,
            // GetDirectoryName gives null and Path.Combine throws.
            while (!Directory.Exists(Path.Combine(folder, "stubs")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return Path.Combine(folder, "stubs");
        }
    }

    // The signature server on 127.0.0.1 on a free port, serving stubs/server.
    public class SignatureServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();

        public SignatureServer()
        {
            // Port 0 lets the system pick a free loopback port, which is freed again for
            // HttpListener.
            Url = "http://127.0.0.1:" + FreePort() + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            // Requests are served on a pool thread while the constructor returns.
            Task.Run(Serve);
        }

        public string Url { get; }

        public static int FreePort()
        {
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            var port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                var context = await listener.GetContextAsync();
                // The request path maps under stubs/server, so /signatures/x.json is read from
                // stubs/server/signatures/x.json.
                var file = Path.Combine(AppRunner.Stubs, "server", context.Request.Url.AbsolutePath.TrimStart('/'));
                context.Response.StatusCode = File.Exists(file) ? 200 : 404;
                // Close sends the bytes and ends the response; false means it does not wait for
                // the sending to finish.
                context.Response.Close(File.Exists(file) ? File.ReadAllBytes(file) : new byte[0], false);
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
