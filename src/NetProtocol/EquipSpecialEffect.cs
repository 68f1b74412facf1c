/*
 * Pairs an equipment special effect id with its int argument array.
 */
namespace NetProtocol
{
    public class EquipSpecialEffect
    {
        public int id;
        public int[] args;
    }
}
