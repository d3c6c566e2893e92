// Stand-in for the Xam.Plugins.TextToSpeech package (not served by NuGet): hands the text to
// Debian's espeak-ng with the pitch, rate and volume it is given (1 is the normal pitch and rate,
// 1 full volume) and, with no sound device here, writes the speech to a WAV file whose path it prints.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using Plugin.TextToSpeech.Abstractions;

namespace Plugin.TextToSpeech.Abstractions
{
    public struct CrossLocale
    {
    }
}

namespace Plugin.TextToSpeech
{
    public class CrossTextToSpeech
    {
        public static CrossTextToSpeech Current { get; } = new CrossTextToSpeech();

        public void Speak(string text, bool queue, CrossLocale? crossLocale, float? pitch, float? speakRate, float? volume)
        {
            string wav = Path.Combine(Path.GetTempPath(), "speech-" + Guid.NewGuid().ToString("N") + ".wav");
            string args = string.Format(CultureInfo.InvariantCulture, "--stdin -p {0:0} -s {1:0} -a {2:0} -w {3}",
                Math.Min(99, 50 * (pitch ?? 1)), 175 * (speakRate ?? 1), 100 * (volume ?? 1), wav);
            using (var espeak = Process.Start(new ProcessStartInfo("espeak-ng", args) { RedirectStandardInput = true, UseShellExecute = false }))
            {
                espeak.StandardInput.Write(text);
                espeak.StandardInput.Close();
                espeak.WaitForExit();
            }
            Console.WriteLine($"Spoke \"{text}\" with espeak-ng {args}");
        }
    }
}
