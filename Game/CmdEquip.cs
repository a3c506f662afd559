/*
 * Requests the equip bag from the server and stores the reply, then refreshes the skill list and
 * top bar when the skill page is open.
 */
using UnityEngine;
using ProtocolClient;
using static NetService;

public class CmdEquip : CmdBase
{
    public CmdEquip()
    {

    }

    /// <summary>
    /// Asks for sheet 0, page 0 with up to 127 entries and version -1 in one request.
    /// </summary>
    public void GetEquipBag()
    {
        CS_EquipBag buff = new CS_EquipBag();
        buff.sheet = 0;
        buff.page = 0;
        buff.pageSize = 127;
        buff.version = -1;

        Message msg = new Message(buff);
        byte[] bytes = msg.ToBytes();

        LoginService.CurrentService().SendCmd(bytes);
    }

    public void RtGetEquipBag(SC_EquipBag _buff)
    {
        if (Main.data.equipData != null)
        {
            Main.data.equipData.SaveEquipData(_buff.items);
        }

        if (Main.scene.ui != null)
        {
            UiPageSkill pageSkill = Main.scene.ui.pageSkill;
            if (pageSkill != null)
            {
                pageSkill.skillList.UpdateUi();
                Main.scene.ui.topBar.SetBarBaseInfo();
            }
        }
       
    }

}
