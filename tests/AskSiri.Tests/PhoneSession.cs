using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using StandIns;
using Xunit;

// Xamarin.Forms keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AskSiri.Tests
{
    /// <summary>
    /// Drives the real App through the phone stand-in as a user would, from empty settings, and
    /// keeps what the stand-ins print.
    /// </summary>
    public abstract class PhoneSession : IDisposable
    {
        protected readonly StringWriter Output = new StringWriter();
        readonly string settingsFile = Path.GetTempFileName();
        Phone phone;
        protected string Screen;

        protected PhoneSession()
        {
            Environment.SetEnvironmentVariable("SETTINGS_FILE", settingsFile);
            SynchronizationContext.SetSynchronizationContext(null);
            Console.SetOut(Output);
        }

        public void Dispose() => File.Delete(settingsFile);

        protected void Start(string platform = "Android")
        {
            phone = new Phone(platform);
            Screen = phone.Screen();
        }

        /// <summary>Taps the first tappable whose label starts with <paramref name="label"/>, from
        /// the row that holds <paramref name="near"/> on.</summary>
        protected void Tap(string label, string near = null) => Do("tap", label, near, "");

        protected void Type(string label, string text) => Do("type", label, null, " " + text);

        void Do(string verb, string label, string near, string text)
        {
            var lines = Screen.Split('\n');
            int from = near == null ? 0 : Array.FindIndex(lines, l => l.Contains(near)) - 1;
            var number = lines.Skip(Math.Max(0, from)).Select(l => Regex.Match(l, @"^\s*\[(\d+)\] (.*)"))
                .First(m => m.Success && m.Groups[2].Value.StartsWith(label)).Groups[1].Value;
            Assert.True(phone.Command($"{verb} {number}{text}"));
            Screen = phone.Screen();
        }

        protected string LineAfter(string text)
        {
            var lines = Screen.Split('\n');
            return lines[Array.FindIndex(lines, l => l.Contains(text)) + 1].Trim();
        }

        protected int Count(string text) => Regex.Matches(Output.ToString(), Regex.Escape(text)).Count;
    }
}
