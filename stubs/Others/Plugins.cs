// Stand-ins for the device plug-ins: SocialConnector (the share sheet) and MasterAudio (the audio
// device). Each prints what it would do.
using System;
using System.IO;
using UnityEngine;

namespace SocialConnector {
    public static class SocialConnector {
        public static void Share(string text, string url, string textureUrl) =>
            Console.WriteLine($"[share] {text} {url} image {new FileInfo(textureUrl).Length} bytes");
    }
}

namespace DarkTonic.MasterAudio {
    public class MasterAudio {
        public static void PlaySound(string sType) => Console.WriteLine($"[sound] {sType} at volume {AudioListener.volume}");
    }
}
