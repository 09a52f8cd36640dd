using System.Windows.Forms;

namespace XGD.Extract.ControlsEx
{
    /// <summary>
    /// Barre de progression dont le style se règle par ProgressStyle.
    /// </summary>
    public class ProgressBarEx : ProgressBar
    {
        public ProgressBarStyle ProgressStyle
        {
            get { return Style; }
            set { Style = value; }
        }
    }
}
