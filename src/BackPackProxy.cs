/*
 * Carries the backpack's server traffic. Each request method sends its body unchanged under a
 * protocol command code. OnRegister attaches the response listeners, which play the equip sound or
 * raise PureMVC notifications. OnRegister also bridges the event manager's trade-cancel event into
 * a notification.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using PrireLin.Managers;
using NetProtocol;


public class BackPackProxy : Proxy
{
		public static string NAME = "BackPackProxy";
		public BackPackProxy() : base(NAME)
		{

		}

		
		public override void OnRegister ()
		{
				base.OnRegister ();
				
				ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_LOAD_EQUIP_RESP, new EventListener (_OnEquipment));
				ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_UNLOAD_EQUIP_RESP, new EventListener (_OnUnloadEquipment));
				// 出售物品返回
                ProtocolManager.instance.AddProtocolListent(CommandCode.GOODS_SELL_GOODS_RESP, new EventListener(_OnSellItem));

				EventManager.instance.AddEventListener (EventManager.instance, "TRADE_CANCE_ITEM", _OnPlayerCancelItem);
		}



		public override void OnRemove ()
		{
        		EventManager.instance.RemoveEventListener (EventManager.instance, "TRADE_CANCE_ITEM", _OnPlayerCancelItem);
		}


        /// <summary>
        /// Forwards args[0] unchanged as the notification body, so the event must carry at least
        /// one argument.
        /// </summary>
        private void _OnPlayerCancelItem(params object[] args)
		{
			SendNotification (BackPackNotes.BACKPACK_PUT_TRADE_ITEM_BACK, args [0]);
		}

	#region Req

        /// <summary>
        /// Uses the same request code as getEquipmentInfo; only the body passed in differs between
        /// the two calls.
        /// </summary>
        public void getBackpackInfo(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_PLAYER_GOODS_REQ, body);
		}

        public void getEquipmentInfo(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_PLAYER_GOODS_REQ, body);
		}

        public void Equip(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_LOAD_EQUIP_REQ, body);
		}

        /// <summary>
        /// Equip and unequip responses are not inspected. Each of them only plays the equip sound.
        /// </summary>
        private void _OnEquipment(params object[] args)
        {
            MusicManager.instance.playerEquipMusic();
        }

        public void UnloadEquipment(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_UNLOAD_EQUIP_REQ, body);
		}

        private void _OnUnloadEquipment(params object[] args)
        {
            MusicManager.instance.playerEquipMusic();
        }

        public void ArrangeBackPack(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_SORT_REQ, body);
		}

        /// <summary>
        /// Raises BACKPACK_SELL_ITEMS_SUCCESS only when args[0] is 0 and the GoodsSellGoodsResp in
        /// args[1] has status 1. Any other code or status is dropped with no notification.
        /// </summary>
        private void _OnSellItem(params object[] args)
		{
			if ((int)args[0] == 0)
			{
                GoodsSellGoodsResp resp = args[1] as GoodsSellGoodsResp;
                if (resp.status == 1)
				{
					SendNotification(BackPackNotes.BACKPACK_SELL_ITEMS_SUCCESS);
				}
			}
		}
		
        public void UseItem(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_USE_GOODS_REQ, body);
		}

        public void DestoryItem(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_DESTORY_GOODS_REQ, body);
		}

		public void AddItem(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_ADD_TEST_REQ, body);
		}

		/// <summary>
		/// Unlike the other request methods, this sends nothing to the server. It dispatches
		/// TRADE_CHOOSE_ITEMS on the event manager, wrapping the body in a one-element array.
		/// </summary>
		public void SendTradItem(object body)
		{
			EventManager.instance.DispatchEvent (EventManager.instance, "TRADE_CHOOSE_ITEMS", new object[] { body });
		}

		public void SellItems(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_SELL_GOODS_REQ, body);
		}

		public void MoveToWarehouse(object body)
		{
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_MOVE_BAG_TO_STORE_REQ, body);
		}

        public void reqBuyCell(object body)
        {
            ProtocolManager.instance.SendMessage(CommandCode.GOODS_BUY_CELL_REQ, body);
        }
	#endregion
}
