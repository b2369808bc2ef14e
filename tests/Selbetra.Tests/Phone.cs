using System.Collections.Concurrent;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Selbetra.Session;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selbetra.Tests
{
    /// <summary>
    /// Drives the app as a user does: the phone's screen (stubs/Host) in this process, against the
    /// server stand-in (stubs/Backend) started once on a free loopback port.
    /// </summary>
    public class Phone
    {
        public static readonly string Server;
        public static readonly string Settings = Path.Combine(Path.GetTempPath(), "selbetra-tests-" + Guid.NewGuid().ToString("N") + ".settings");
        /// <summary>Every address the server was asked for, as a server's log records it.</summary>
        public static readonly ConcurrentQueue<string> Addresses = new ConcurrentQueue<string>();

        static Phone()
        {
            var app = Backend.Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.Use((context, next) => { Addresses.Enqueue(context.Request.Path + context.Request.QueryString); return next(context); });
            app.StartAsync().GetAwaiter().GetResult();
            Server = ((IServer)app.Services.GetService(typeof(IServer))).Features.Get<IServerAddressesFeature>().Addresses.First() + "/";
            Environment.SetEnvironmentVariable("SELBETRA_HOST", Server);
            Environment.SetEnvironmentVariable("SELBETRA_SETTINGS", Settings);
            Environment.SetEnvironmentVariable("LANG", "en_GB.UTF-8");
        }

        public readonly StringWriter Log = new StringWriter();
        public readonly Host.Screen Screen;
        public string Last;

        /// <summary>A fresh start of the app, signed out, with the phone at the given place (or none).</summary>
        public Phone(string location = "38.71,-9.14")
        {
            Environment.SetEnvironmentVariable("SELBETRA_LOCATION", location);
            SelbetraSession.Instance.ClearSessionData();
            Screen = new Host.Screen(Log) { Quiet = TimeSpan.FromMilliseconds(700) };
            Last = Screen.Run("show");
        }

        public string Do(string command) => Last = Screen.Run(command);

        /// <summary>The number of the first element on the screen whose line holds the text.</summary>
        public int Find(string text)
        {
            foreach (Match line in Regex.Matches(Last, @"\[(\d+)\] (.*)"))
            {
                if (line.Groups[2].Value.Contains(text)) return int.Parse(line.Groups[1].Value);
            }
            throw new Xunit.Sdk.XunitException($"'{text}' is not on the screen:\n{Last}");
        }

        public string Tap(string text) => Do("tap " + Find(text));

        public string Type(string field, string value) => Do($"type {Find(field)} {value}");

        public void Shows(string page, params string[] texts)
        {
            Assert.True(Last.StartsWith("== " + page + " "), Last);
            foreach (var text in texts) Assert.Contains(text, Last);
        }

        public static string NewEmail() => Guid.NewGuid().ToString("N").Substring(0, 10) + "@example.pt";

        /// <summary>Creates an account from the home page; the app signs in and goes home.</summary>
        public Phone SignUp(string email, string password = "pw1")
        {
            Tap("[usericon]");
            Type("(Email)", email);
            Type("(Password)", password);
            Type("(Confirm password)", password);
            Tap("CREATE ACCOUNT");
            Shows("MainPage");
            return this;
        }

        /// <summary>Runs the phone as its own process (stubs/Host), as the README starts it.</summary>
        public static string RunHost(string settings, string commands, string lang = "en_GB.UTF-8")
        {
            var start = new ProcessStartInfo("dotnet", typeof(Host.Screen).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
            start.Environment["SELBETRA_HOST"] = Server;
            start.Environment["SELBETRA_SETTINGS"] = settings;
            start.Environment["LANG"] = lang;
            start.Environment.Remove("SELBETRA_LOCATION");
            using var host = Process.Start(start);
            host.StandardInput.Write(commands);
            host.StandardInput.Close();
            var output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }
}
