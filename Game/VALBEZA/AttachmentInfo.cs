/*
 * Plain record of an item id, a count and an item name.
 */
namespace VALBEZA
{
    public class AttachmentInfo
    {
        public int itemId;//id
        public int count;//数量
        public string itemName;//邮件的宝物道具名称
    }
}
