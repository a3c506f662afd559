using UnityEngine;
using ProtocolClient;
using VALBEZA;

/// <summary>
/// Bag module (4): the item bag, composing items, and the item replies.
/// </summary>
public class CmdBag : CmdBase
{
	public CmdBag()
	{
	}

	public void GetBagList()
	{
		CS_Bag buff = new CS_Bag();
		buff.sheet = 0;
		buff.page = 0;
		// The largest sbyte page size on page 0, and version -1 for the whole bag, as the equip bag.
		buff.pageSize = 127;
		buff.version = -1;

		Message msg = new Message(buff);
		NetService.LoginService.CurrentService().SendCmd(msg.ToBytes());
	}

	/// <summary>
	/// SaveBagData itself counts the reply for the loading scene.
	/// </summary>
	public void RtGetBagList(SC_Bag _buff)
	{
		Main.data.bag.SaveBagData(_buff.items);
		_updateUi();
	}

	public void ComposeItem(int _itemId, bool _oneKey)
	{
		CS_SynthesisItem buff = new CS_SynthesisItem();
		buff.itemId = _itemId;
		buff.oneKey = _oneKey;

		Message msg = new Message(buff);
		NetService.LoginService.CurrentService().SendCmd(msg.ToBytes());
	}

	/// <summary>
	/// The page takes the segments off before the reply: on success the new equipment is fetched,
	/// on failure the bag is fetched again to put them back.
	/// </summary>
	public void RtComposeItem(SC_SynthesisItem _buff)
	{
		if (_buff.result == 0)
		{
			_setItems(_buff.items);
			Main.cmd.equip.GetEquipBag();
		}
		else
		{
			Debug.Log("compose failed : " + _buff.result);
			GetBagList();
		}
		_updateUi();
	}

	public void RtGetBagItem(SC_GetItems _buff)
	{
		_setItems(_buff.items);
		_updateUi();
	}

	public void RtSellItem(SC_SellItems _buff)
	{
		if (_buff.result == 0)
		{
			_setItems(_buff.list);
			_updateUi();
		}
	}

	public void RtUseItem(SC_UseBagItem _buff)
	{
		if (_buff.result == 0)
		{
			_setItems(_buff.items);
			_updateUi();
		}
	}

	/// <summary>
	/// Each entry carries the item's new count in the bag.
	/// </summary>
	private void _setItems(BagItem[] _items)
	{
		for (int i = 0; i < _items.Length; i++)
		{
			Main.data.bag.AddCount(_items[i].itemId, _items[i].count - Main.data.bag.GetCount(_items[i].itemId));
		}
	}

	private void _updateUi()
	{
		if (Main.scene.ui != null)
		{
			Main.scene.ui.topBar.SetBarBaseInfo();
		}
	}
}
