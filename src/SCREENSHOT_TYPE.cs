/// <summary>
/// Screenshot content choice: image with text, image alone, or text alone.
/// </summary>
public enum SCREENSHOT_TYPE
{
    IMAGE_AND_TEXT,
    IMAGE_ONLY,
    TEXT_ONLY
}
