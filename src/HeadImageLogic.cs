/// <summary>
/// Builds image upload and download URLs by appending one shared path to base URLs read from two
/// config sections.
/// </summary>
public class HeadImageLogic
{
    private string GetImageDownloadUrl()
    {
        return ManagerTemplate<ConfigManager>.instance.GetValue("Voice", "Url") + "rs/updown/img_sound";
    }

    private string GetImageUploadUrl()
    {
        return ManagerTemplate<ConfigManager>.instance.GetValue("ResourceUpload", "Url") + "rs/updown/img_sound";
    }
	
}
