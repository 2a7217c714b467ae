/// <summary>
/// Pairs a local file path with its credits text.
/// </summary>
public class MediaInfo
{
    public string credits;
    public string LocalUrl;
}
