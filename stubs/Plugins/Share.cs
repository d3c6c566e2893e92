// Stand-in for the Xam.Plugin.Share package (not served by NuGet): instead of the phone's share
// sheet, it writes the message it is handed to standard output.
using System;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Url { get; set; }
    }
}

namespace Plugin.Share
{
    public class CrossShare
    {
        public static CrossShare Current { get; } = new CrossShare();

        public void Share(ShareMessage message)
        {
            Console.WriteLine($"Share sheet: title \"{message.Title}\", url \"{message.Url}\", text:\n{message.Text}");
        }
    }
}
