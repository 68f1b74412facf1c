using System.Linq;
using NetProtocol;
using PrireLin.Managers;
using Xunit;

/// <summary>
/// The character's growth as the client reads it: what the level and the worn equipment give reaches
/// PlayerManager's attributes (the role sheet's values) through the client's own bag command.
/// </summary>
public class ItemsGrowthTests
{
    /// <summary>Attributes: the level's PlayerlvcfgTbl row gives the base values; a worn helmet adds its armour, taking it off takes it away.</summary>
    [Fact]
    public void LevelAndWornEquipmentGiveTheAttributes()
    {
        using (var world = new ServerItemsTests.World("Sturdy"))
        {
            ItemManager items = ServerItemsTests.EnterWithBag(world);
            try
            {
                Assert.Equal(new[] { 12, 5 }, new[] { PlayerManager.me.attack, PlayerManager.me.armor });
                ServerItemsTests.Gm("!level 2");
                ServerItemsTests.Pump(() => PlayerManager.me.attack == 24 && PlayerManager.me.armor == 10, world.Log);
                ServerItemsTests.Bag(BackPackNotes.BACKPACK_ADD_ITEM, new GoodsAddTestReq { goods_id = 100021 });
                ServerItemsTests.Pump(() => items.SpecifyItemCount(100021) == 1, world.Log);
                long helmet = items.BackpackList.First(i => i.miteminfo.goods_id == 100021).miteminfo.id;
                ServerItemsTests.Bag(BackPackNotes.EQUIP_ITEM, new GoodsLoadEquipReq { id = helmet });
                ServerItemsTests.Pump(() => PlayerManager.me.armor == 20, world.Log);
                ServerItemsTests.Bag(BackPackNotes.UNLOAD_EQUIPMENT, new GoodsUnloadEquipReq { id = helmet });
                ServerItemsTests.Pump(() => PlayerManager.me.armor == 10 && items.SpecifyItemCount(100021) == 1, world.Log);
                Assert.Equal(24, PlayerManager.me.attack);
            }
            finally
            {
                ServerItemsTests.LeaveBag();
            }
        }
    }
}
