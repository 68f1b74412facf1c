/*
 * Wraps one FakeDropInfo reference named fake_drop, which defaults to null.
 */
namespace NetProtocol
{
    public class FakeDropsResp
    {
        public FakeDropInfo fake_drop;
    }
}
