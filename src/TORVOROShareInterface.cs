using UnityEngine;

/// <summary>
/// Panel that can hand a text and a picture to the system share sheet. This host has no share
/// sheet, so the shared content goes to the log.
/// </summary>
public class TORVOROShareInterface : TORVOROGuiPanelInterface
{
    protected void shareMediaWithPhoto(string text, Texture2D image)
    {
        string picture = image != null ? " with a " + image.width + "x" + image.height + " picture" : string.Empty;
        TORVOROBaseAbstract.i("Sharing: " + text + picture);
    }
}
