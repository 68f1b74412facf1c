/*
 * Wraps a PlayerChangeInt64 array named attrs, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerFruitAttrsResp
    {
        public PlayerChangeInt64[] attrs;
    }
}
