using System.Windows.Forms;

/// <summary>
/// Panel with double buffering enabled to avoid flicker.
/// </summary>
public sealed class DoubleBufferedPanel : Panel
{
    public DoubleBufferedPanel()
    {
        // Painting goes to an off-screen buffer first, so redraws do not flicker.
        DoubleBuffered = true;
    }
}
