/*
 * Decodes a mail: a result sbyte, an optional MailHead with its own counted item list, then the
 * content string and two counted AttachmentInfo lists. content and both lists are read whether or
 * not the head was present, so a missing head shifts nothing after it.
 */
namespace ProtocolClient
{
    public class SC_ReadMail: IReadMessage
    {
		public sbyte result;
		public VALBEZA.MailHead head;
		public string content;
		public VALBEZA.AttachmentInfo[] items;
		public VALBEZA.AttachmentInfo[] equips;
		public SC_ReadMail(VALBEZA.OutStream buffer)
		{
result=buffer.ReadSByte();
sbyte select_head=buffer.ReadSByte();
if(select_head==1)
{
head=new VALBEZA.MailHead();
head.mailId=buffer.ReadInt();
head.mailType=buffer.ReadSByte();
head.fromUserId=buffer.ReadInt();
head.fromUser=buffer.ReadString();
head.title=buffer.ReadString();
head.time=buffer.ReadLong();
head.status=buffer.ReadSByte();
// Head items use the five-int Item layout, unlike the attachment lists below, which read itemId,
// count and itemName.
short size_itemList=buffer.ReadShort();
head.itemList=new VALBEZA.Item[size_itemList];
for(short i_itemList=0;i_itemList<size_itemList;i_itemList++)
{
head.itemList[i_itemList]=new VALBEZA.Item();
head.itemList[i_itemList].itemId=buffer.ReadInt();
head.itemList[i_itemList].count=buffer.ReadInt();
head.itemList[i_itemList].itemType=buffer.ReadInt();
head.itemList[i_itemList].skillid=buffer.ReadInt();
head.itemList[i_itemList].level=buffer.ReadInt();
}
}
content=buffer.ReadString();
// items and equips share the AttachmentInfo layout; each entry consumes two ReadInt calls and one
// ReadString.
short size_items=buffer.ReadShort();
items=new VALBEZA.AttachmentInfo[size_items];
for(short i_items=0;i_items<size_items;i_items++)
{
items[i_items]=new VALBEZA.AttachmentInfo();
items[i_items].itemId=buffer.ReadInt();
items[i_items].count=buffer.ReadInt();
items[i_items].itemName=buffer.ReadString();
}
short size_equips=buffer.ReadShort();
equips=new VALBEZA.AttachmentInfo[size_equips];
for(short i_equips=0;i_equips<size_equips;i_equips++)
{
equips[i_equips]=new VALBEZA.AttachmentInfo();
equips[i_equips].itemId=buffer.ReadInt();
equips[i_equips].count=buffer.ReadInt();
equips[i_equips].itemName=buffer.ReadString();
}
}    
    }
} 
