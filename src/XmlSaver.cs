/// <summary>
/// The XML helper LocalDataManager keeps a field of; the manager stores its data through
/// StateStorage and calls nothing on it.
/// </summary>
public class XmlSaver
{
}
