/*
 * Decodes a weekly sign-in reply: a result code and a day, then an optional reward and an optional
 * sign-in detail, each read only when its presence byte equals 1. The reward nests length-prefixed
 * item and equipment lists, and each equipment entry can carry its own optional properties block.
 * Every read must follow the exact wire order, or all later fields shift.
 */
using VALBEZA;

namespace ProtocolClient {

    public class SC_WeekSignNum: IReadMessage {
        public sbyte result;
        public int day;
        public Reward reward;
        public SignDetail detail;

        public SC_WeekSignNum(OutStream buffer) {
            this.result = buffer.ReadSByte();
            this.day = buffer.ReadInt();
            sbyte signSign = buffer.ReadSByte();
            // Only a sign of 1 builds the reward; any other value leaves reward null and consumes
            // no reward bytes.
            if(signSign == 1) {
                this.reward = new Reward();
                this.reward.sliver = buffer.ReadInt();
                this.reward.exp = buffer.ReadInt();
                // Items come as a 16-bit count followed by five ints per item.
                short itemsLength = buffer.ReadShort();
                this.reward.items = new Item[itemsLength];
                for(short i = 0; i < itemsLength; i++) {
                    this.reward.items[i] = new Item();
                    this.reward.items[i].itemId = buffer.ReadInt();
                    this.reward.items[i].count = buffer.ReadInt();
                    this.reward.items[i].itemType = buffer.ReadInt();
                    this.reward.items[i].skillid = buffer.ReadInt();
                    this.reward.items[i].level = buffer.ReadInt();
                }
                short equipsLength = buffer.ReadShort();
                this.reward.equips = new EquipDetail[equipsLength];
                for(short i = 0; i < equipsLength; i++) {
                    this.reward.equips[i] = new EquipDetail();
                    this.reward.equips[i].pId = buffer.ReadString();
                    this.reward.equips[i].itemId = buffer.ReadInt();
                    this.reward.equips[i].strengthenTimes = buffer.ReadShort();
                    // Properties form another nested optional block of five doubles; when it is
                    // absent, properties stays null and reading moves straight on to the sell
                    // prices.
                    sbyte propertiesSign = buffer.ReadSByte();
                    if(propertiesSign == 1) {
                        this.reward.equips[i].properties = new EquipmentProperties();
                        this.reward.equips[i].properties.atk = buffer.ReadDouble();
                        this.reward.equips[i].properties.hp = buffer.ReadDouble();
                        this.reward.equips[i].properties.doubleAtk = buffer.ReadDouble();
                        this.reward.equips[i].properties.luckly = buffer.ReadDouble();
                        this.reward.equips[i].properties.morale = buffer.ReadDouble();
                    }
                    this.reward.equips[i].sellGold = buffer.ReadInt();
                    this.reward.equips[i].sellSliver = buffer.ReadInt();
                }
                // gold is read after both lists, at the end of the reward block.
                this.reward.gold = buffer.ReadInt();
            }
            sbyte detailSign = buffer.ReadSByte();
            if(detailSign == 1) {
                this.detail = new SignDetail();
                // weekSignNum holds one signed byte per entry, and a count of 0 yields an empty
                // array.
                short weekSignNumLength = buffer.ReadShort();
                this.detail.weekSignNum = new sbyte[weekSignNumLength];
                for(short i = 0; i < weekSignNumLength; i++) {
                    this.detail.weekSignNum[i] = buffer.ReadSByte();
                }
                this.detail.monthSignNum = buffer.ReadSByte();
                this.detail.monthSignFixNum = buffer.ReadSByte();
                // monthSignFixGold is read as 16 bits, unlike the two single-byte counts before
                // it.
                this.detail.monthSignFixGold = buffer.ReadShort();
            }
        }

    }

}
