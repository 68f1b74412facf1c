/*
 * Wraps a PlayerWybq array named powers, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerWybqResp
    {
        public PlayerWybq[] powers;
    }
}
