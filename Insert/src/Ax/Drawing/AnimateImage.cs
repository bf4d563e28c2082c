using System;
using System.Drawing;

namespace Ax.Drawing
{
    /// <summary>
    /// Plays an animated image (such as a GIF): Image is the current frame, and OnFrameChanged is
    /// raised for each new frame. A still image is shown as it is.
    /// </summary>
    public class AnimateImage
    {
        private bool playing;

        public AnimateImage(Image image)
        {
            Image = image;
        }

        public Image Image { get; private set; }

        public event EventHandler OnFrameChanged;

        public void Play()
        {
            if (playing || !ImageAnimator.CanAnimate(Image)) return;
            playing = true;
            ImageAnimator.Animate(Image, FrameChanged);
        }

        private void FrameChanged(object sender, EventArgs e)
        {
            lock (Image) ImageAnimator.UpdateFrames(Image);
            EventHandler handler = OnFrameChanged;
            if (handler != null) handler(this, e);
        }
    }
}
