namespace Config
{
	public static partial class CityTemplateManager
	{
	}
	
}
