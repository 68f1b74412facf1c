/*
 * Wraps a TitleProcess array named title_procesess, which is null until set.
 */
namespace NetProtocol
{
    public class TitleProcessResp
    {
        public TitleProcess[] title_procesess;
    }
}
