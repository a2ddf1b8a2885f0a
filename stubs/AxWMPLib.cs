// Stand-in for the Windows Media Player ActiveX control (AxWMPLib, WMPLib), a COM control that
// can't run here. It keeps only what Form1 uses: the URL, the play state, play, pause and the
// position in seconds. It decodes no video: it paints its state, URL and position as one line.
namespace WMPLib
{
    public enum WMPPlayState { wmppsStopped = 1, wmppsPaused = 2, wmppsPlaying = 3 }

    // With nothing loaded, play and the position do nothing, as in the real control.
    public class WMPControls
    {
        internal AxWMPLib.AxWindowsMediaPlayer Player;
        private double Position;

        public double currentPosition
        {
            get { return Position; }
            set { if (Player.URL != "") { Position = value; Player.Invalidate(); } }
        }

        public void play()
        {
            if (Player.URL != "") { Player.SetPlayState(WMPPlayState.wmppsPlaying); }
        }

        public void pause()
        {
            if (Player.playState == WMPPlayState.wmppsPlaying) { Player.SetPlayState(WMPPlayState.wmppsPaused); }
        }
    }
}

namespace AxWMPLib
{
    public class AxWindowsMediaPlayer : System.Windows.Forms.Control
    {
        private string TheURL = "";

        public AxWindowsMediaPlayer()
        {
            Ctlcontrols = new WMPLib.WMPControls { Player = this };
            playState = WMPLib.WMPPlayState.wmppsStopped;
        }

        public WMPLib.WMPControls Ctlcontrols { get; private set; }

        public WMPLib.WMPPlayState playState { get; private set; }

        // Setting the URL loads that file and starts it from 0, as the real control's autoStart does.
        public string URL
        {
            get { return TheURL; }
            set { TheURL = value; Ctlcontrols.currentPosition = 0d; Ctlcontrols.play(); }
        }

        internal void SetPlayState(WMPLib.WMPPlayState State)
        {
            playState = State;
            Invalidate();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Windows.Forms.TextRenderer.DrawText(e.Graphics, playState + "  " + URL + "  " + Ctlcontrols.currentPosition + " s", Font, new System.Drawing.Point(8, 8), ForeColor);
        }
    }
}
