// Stand-in for the Introloop music player (E7.Introloop), not the real library: playing or
// stopping a song is printed.
using UnityEngine;

namespace E7.Introloop
{
    public class IntroloopAudio : Object { }

    public class IntroloopPlayer
    {
        public static readonly IntroloopPlayer Instance = new IntroloopPlayer();

        public void Play(IntroloopAudio audio) => World.Print("music " + audio.name);
        public void Stop() => World.Print("music stop");
        public void StopFade(float fadeLengthSeconds) => World.Print("music stop");
    }
}
