using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace XGD.Extract.ControlsEx
{
    /// <summary>
    /// Panneau au fond en dégradé vertical, de PageStartColor en haut à PageEndColor en bas ; une
    /// image de fond est étirée par-dessus.
    /// </summary>
    public class PanelEx : Panel
    {
        public Color PageStartColor { get; set; } = Color.White;

        public Color PageEndColor { get; set; } = Color.White;

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
                return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, PageStartColor, PageEndColor, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            if (BackgroundImage != null)
                e.Graphics.DrawImage(BackgroundImage, ClientRectangle);
        }
    }
}
