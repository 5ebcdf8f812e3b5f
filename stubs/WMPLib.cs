// Stand-in for WMPLib, the COM interop of Windows Media Player, which Processor uses to play music on Windows only.
// The interop assembly cannot be had on this platform; these types let the program build and keep the state the game reads:
// a player set to a file is stopped until told to play, and no sound is made.
namespace WMPLib
{
    enum WMPPlayState
    {
        wmppsUndefined,
        wmppsStopped,
        wmppsPaused,
        wmppsPlaying
    }

    interface WindowsMediaPlayer
    {
        string URL { get; set; }
        IWMPControls controls { get; }
        WMPPlayState playState { get; }
    }

    interface IWMPControls
    {
        void play();
        void stop();
    }

    class WindowsMediaPlayerClass : WindowsMediaPlayer, IWMPControls
    {
        public string URL { get; set; }
        public IWMPControls controls => this;
        public WMPPlayState playState { get; private set; } = WMPPlayState.wmppsUndefined;

        public void play()
        {
            playState = WMPPlayState.wmppsPlaying;
        }

        public void stop()
        {
            playState = WMPPlayState.wmppsStopped;
        }
    }
}
