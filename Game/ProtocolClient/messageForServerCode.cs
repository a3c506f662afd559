/*
 * Decodes replies and notifications sent by the server. Each class reads all of its fields from an
 * OutStream inside its constructor, so building the object consumes that message's values in one
 * fixed order. Arrays arrive as a short count followed by that many elements. Optional sub-objects
 * arrive as an sbyte flag, and their fields are read only when the flag equals 1. Several classes
 * repeat the same nested layouts for Reward, EquipDetail, Item, Skill, Stage and MailHead, so a
 * change to one of those wire layouts has to be made in every class that reads it.
 */
using UnityEngine;
using VALBEZA;

namespace ProtocolClient
{
	/// <summary>
	/// Reads a one-byte result, then a short-prefixed list of GoldRewardInfo records. A count of 0
	/// yields a zero-length array, not null.
	/// </summary>
	public class SC_GetBuyGoldRewardList : IReadMessage{
		public sbyte result;
		public GoldRewardInfo[] GoldRewardInfoList;
		public SC_GetBuyGoldRewardList(OutStream buffer){
			result = buffer.ReadSByte();
			// The count is a signed short, so at most 32767 entries fit. A negative count makes
			// the array allocation throw before any element is read.
			short GoldRewardInfoList_length = buffer.ReadShort();
			GoldRewardInfoList = new GoldRewardInfo[GoldRewardInfoList_length];
			for(short GoldRewardInfoList_i=0;GoldRewardInfoList_i<GoldRewardInfoList_length;GoldRewardInfoList_i++){
				// Each element's six fields are read in the order group, id, itemIds, itemCount,
				// name, type. Swapping any two would misalign every field read after them.
				GoldRewardInfoList[GoldRewardInfoList_i] = new GoldRewardInfo();
				GoldRewardInfoList[GoldRewardInfoList_i].group = buffer.ReadInt();
				GoldRewardInfoList[GoldRewardInfoList_i].id = buffer.ReadInt();
				GoldRewardInfoList[GoldRewardInfoList_i].itemIds = buffer.ReadString();
				GoldRewardInfoList[GoldRewardInfoList_i].itemCount = buffer.ReadString();
				GoldRewardInfoList[GoldRewardInfoList_i].name = buffer.ReadString();
				GoldRewardInfoList[GoldRewardInfoList_i].type = buffer.ReadInt();
			}
		}
	}
	
	//领取关卡奖励
	public class SC_GetChapterReward : IReadMessage{
		public sbyte result;
		/// <summary>
		/// chapterId and index are read before the reward flag, so they are filled even when no
		/// reward follows.
		/// </summary>
		public int chapterId;
		public short index;
		public Reward reward;
		public SC_GetChapterReward(OutStream buffer){
			result = buffer.ReadSByte();
			chapterId = buffer.ReadInt();
			index = buffer.ReadShort();
			// Only a flag value of exactly 1 builds the Reward. Any other value leaves reward null
			// and reads no reward fields.
			sbyte reward_null = buffer.ReadSByte();
			if(reward_null==1){
				reward = new Reward();
				// Reward layout is sliver, exp, the items list, the equips list, then gold last.
				// For 2 items and 1 equip without properties it reads int, int, short 2, ten ints,
				// short 1, a string, an int, a short, flag 0, two ints and finally gold.
				reward.sliver = buffer.ReadInt();
				reward.exp = buffer.ReadInt();
				short reward_items_length = buffer.ReadShort();
				reward.items = new Item[reward_items_length];
				// Each Item is five ints in the order itemId, count, itemType, skillid, level.
				for(short reward_items_i=0;reward_items_i<reward_items_length;reward_items_i++){
					reward.items[reward_items_i] = new Item();
					reward.items[reward_items_i].itemId = buffer.ReadInt();
					reward.items[reward_items_i].count = buffer.ReadInt();
					reward.items[reward_items_i].itemType = buffer.ReadInt();
					reward.items[reward_items_i].skillid = buffer.ReadInt();
					reward.items[reward_items_i].level = buffer.ReadInt();
				}
				short reward_equips_length = buffer.ReadShort();
				reward.equips = new EquipDetail[reward_equips_length];
				for(short reward_equips_i=0;reward_equips_i<reward_equips_length;reward_equips_i++){
					reward.equips[reward_equips_i] = new EquipDetail();
					// Each EquipDetail reads pId as a string, then itemId, a short strengthenTimes
					// and an optional properties block, then sellGold and sellSliver. The two sell
					// fields are read whether or not properties is present.
					reward.equips[reward_equips_i].pId = buffer.ReadString();
					reward.equips[reward_equips_i].itemId = buffer.ReadInt();
					reward.equips[reward_equips_i].strengthenTimes = buffer.ReadShort();
					sbyte reward_equips_properties_null = buffer.ReadSByte();
					// With flag 1, five doubles follow in the order atk, hp, doubleAtk, luckly,
					// morale. Otherwise properties stays null and reading moves straight to
					// sellGold.
					if(reward_equips_properties_null==1){
						reward.equips[reward_equips_i].properties = new EquipmentProperties();
						reward.equips[reward_equips_i].properties.atk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.hp = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.luckly = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.morale = buffer.ReadDouble();
					}
					reward.equips[reward_equips_i].sellGold = buffer.ReadInt();
					reward.equips[reward_equips_i].sellSliver = buffer.ReadInt();
				}
				// gold comes after both lists, so it lands correctly only if every item and equip
				// above consumed exactly its own fields.
				reward.gold = buffer.ReadInt();
			}
		}
	}
	
	//获取完成的新手指引
	public class SC_GetGuideStep : IReadMessage{
		public short step;
		/// <summary>
		/// The message is one short and carries no result code.
		/// </summary>
		public SC_GetGuideStep(OutStream buffer){
			step = buffer.ReadShort();
		}
	}
	
	//领取邀请卡牌奖励
	public class SC_GetInviteFriendReward : IReadMessage{
		/// <summary>
		/// result is a short here, while most replies in this file use an sbyte. Its width must
		/// match what the server writes.
		/// </summary>
		public short result;
		public string list;
		public Reward rewardItems;
		public SC_GetInviteFriendReward(OutStream buffer){
			result = buffer.ReadShort();
			// list is kept as a single raw string and is not split or parsed here.
			list = buffer.ReadString();
			// Same optional Reward layout as in SC_GetChapterReward. When the flag is not 1,
			// rewardItems stays null.
			sbyte rewardItems_null = buffer.ReadSByte();
			if(rewardItems_null==1){
				rewardItems = new Reward();
				rewardItems.sliver = buffer.ReadInt();
				rewardItems.exp = buffer.ReadInt();
				short rewardItems_items_length = buffer.ReadShort();
				rewardItems.items = new Item[rewardItems_items_length];
				for(short rewardItems_items_i=0;rewardItems_items_i<rewardItems_items_length;rewardItems_items_i++){
					rewardItems.items[rewardItems_items_i] = new Item();
					rewardItems.items[rewardItems_items_i].itemId = buffer.ReadInt();
					rewardItems.items[rewardItems_items_i].count = buffer.ReadInt();
					rewardItems.items[rewardItems_items_i].itemType = buffer.ReadInt();
					rewardItems.items[rewardItems_items_i].skillid = buffer.ReadInt();
					rewardItems.items[rewardItems_items_i].level = buffer.ReadInt();
				}
				short rewardItems_equips_length = buffer.ReadShort();
				rewardItems.equips = new EquipDetail[rewardItems_equips_length];
				for(short rewardItems_equips_i=0;rewardItems_equips_i<rewardItems_equips_length;rewardItems_equips_i++){
					rewardItems.equips[rewardItems_equips_i] = new EquipDetail();
					rewardItems.equips[rewardItems_equips_i].pId = buffer.ReadString();
					rewardItems.equips[rewardItems_equips_i].itemId = buffer.ReadInt();
					rewardItems.equips[rewardItems_equips_i].strengthenTimes = buffer.ReadShort();
					sbyte rewardItems_equips_properties_null = buffer.ReadSByte();
					if(rewardItems_equips_properties_null==1){
						rewardItems.equips[rewardItems_equips_i].properties = new EquipmentProperties();
						rewardItems.equips[rewardItems_equips_i].properties.atk = buffer.ReadDouble();
						rewardItems.equips[rewardItems_equips_i].properties.hp = buffer.ReadDouble();
						rewardItems.equips[rewardItems_equips_i].properties.doubleAtk = buffer.ReadDouble();
						rewardItems.equips[rewardItems_equips_i].properties.luckly = buffer.ReadDouble();
						rewardItems.equips[rewardItems_equips_i].properties.morale = buffer.ReadDouble();
					}
					rewardItems.equips[rewardItems_equips_i].sellGold = buffer.ReadInt();
					rewardItems.equips[rewardItems_equips_i].sellSliver = buffer.ReadInt();
				}
				// gold closes the reward block and is the last value of this message.
				rewardItems.gold = buffer.ReadInt();
			}
		}
	}
	
	//同步物品
	public class SC_GetItems : IReadMessage{
		public int version;
		public BagItem[] items;
		public SC_GetItems(OutStream buffer){
			// version is a separate int read before the item count.
			version = buffer.ReadInt();
			short items_length = buffer.ReadShort();
			items = new BagItem[items_length];
			for(short items_i=0;items_i<items_length;items_i++){
				// Each BagItem is four ints in the order bagIndex, itemId, count, targetId.
				items[items_i] = new BagItem();
				items[items_i].bagIndex = buffer.ReadInt();
				items[items_i].itemId = buffer.ReadInt();
				items[items_i].count = buffer.ReadInt();
				items[items_i].targetId = buffer.ReadInt();
			}
		}
	}
	
	//领取邮件附件
	public class SC_GetMailAttachment : IReadMessage{
		public sbyte result;
		public int[] mailId;
		public AttachmentInfo[] items;
		public SC_GetMailAttachment(OutStream buffer){
			result = buffer.ReadSByte();
			// Two short-prefixed arrays follow, each with its own count: first the mail ids as
			// bare ints, then the attachment records.
			short mailId_length = buffer.ReadShort();
			mailId = new int[mailId_length];
			for(short mailId_i=0;mailId_i<mailId_length;mailId_i++){
				mailId[mailId_i] = buffer.ReadInt();
			}
			short items_length = buffer.ReadShort();
			items = new AttachmentInfo[items_length];
			for(short items_i=0;items_i<items_length;items_i++){
				// Each AttachmentInfo reads itemId, count and then an itemName string.
				items[items_i] = new AttachmentInfo();
				items[items_i].itemId = buffer.ReadInt();
				items[items_i].count = buffer.ReadInt();
				items[items_i].itemName = buffer.ReadString();
			}
		}
	}
	
	//领取副本星级奖励
	public class SC_GetStarReward : IReadMessage{
		public sbyte result;
		public Reward reward;
		public SC_GetStarReward(OutStream buffer){
			result = buffer.ReadSByte();
			// Only result precedes the optional Reward, whose layout matches the other reward
			// replies in this file.
			sbyte reward_null = buffer.ReadSByte();
			if(reward_null==1){
				reward = new Reward();
				reward.sliver = buffer.ReadInt();
				reward.exp = buffer.ReadInt();
				short reward_items_length = buffer.ReadShort();
				reward.items = new Item[reward_items_length];
				for(short reward_items_i=0;reward_items_i<reward_items_length;reward_items_i++){
					reward.items[reward_items_i] = new Item();
					reward.items[reward_items_i].itemId = buffer.ReadInt();
					reward.items[reward_items_i].count = buffer.ReadInt();
					reward.items[reward_items_i].itemType = buffer.ReadInt();
					reward.items[reward_items_i].skillid = buffer.ReadInt();
					reward.items[reward_items_i].level = buffer.ReadInt();
				}
				short reward_equips_length = buffer.ReadShort();
				reward.equips = new EquipDetail[reward_equips_length];
				for(short reward_equips_i=0;reward_equips_i<reward_equips_length;reward_equips_i++){
					reward.equips[reward_equips_i] = new EquipDetail();
					reward.equips[reward_equips_i].pId = buffer.ReadString();
					reward.equips[reward_equips_i].itemId = buffer.ReadInt();
					reward.equips[reward_equips_i].strengthenTimes = buffer.ReadShort();
					sbyte reward_equips_properties_null = buffer.ReadSByte();
					if(reward_equips_properties_null==1){
						reward.equips[reward_equips_i].properties = new EquipmentProperties();
						reward.equips[reward_equips_i].properties.atk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.hp = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.luckly = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.morale = buffer.ReadDouble();
					}
					reward.equips[reward_equips_i].sellGold = buffer.ReadInt();
					reward.equips[reward_equips_i].sellSliver = buffer.ReadInt();
				}
				// gold is read only when the reward flag was 1. With any other flag, the message
				// ends after that flag.
				reward.gold = buffer.ReadInt();
			}
		}
	}
	
	//暂停返回
	public class SC_HomePause : IReadMessage{
		public sbyte result;
		public SC_HomePause(OutStream buffer){
			// The whole message is this single sbyte.
			result = buffer.ReadSByte();
		}
	}
	
	//CDK邀请信息
	public class SC_InviteFriendCDK : IReadMessage{
		public sbyte type;
		public short result;
		public string listGet;
		public string listAwait;
		public string name;
		public int iconID;
		public string cdkey;
		public sbyte count;
		public SC_InviteFriendCDK(OutStream buffer){
			// Eight values are read in fixed order with mixed widths: sbyte type, short result,
			// three strings, int iconID, string cdkey, and sbyte count. count therefore spans only
			// -128 to 127.
			type = buffer.ReadSByte();
			result = buffer.ReadShort();
			listGet = buffer.ReadString();
			listAwait = buffer.ReadString();
			name = buffer.ReadString();
			iconID = buffer.ReadInt();
			cdkey = buffer.ReadString();
			count = buffer.ReadSByte();
		}
	}
	
	//本地化语言类型
	public class SC_LanguageType : IReadMessage{
		public int result;
		public SC_LanguageType(OutStream buffer){
			// result is read with ReadInt, unlike the sbyte or short results of most other
			// replies.
			result = buffer.ReadInt();
		}
	}
	
	//手机绑定游戏账号成功
	public class SC_LinkDevice : IReadMessage{
		public short result;
		public string originId;
		public SC_LinkDevice(OutStream buffer){
			// A short result is followed by the originId string.
			result = buffer.ReadShort();
			originId = buffer.ReadString();
		}
	}
	
	//大章节列表
	public class SC_ListChapter : IReadMessage{
		public Chapter[] list;
		public SC_ListChapter(OutStream buffer){
			// There is no result code. The message is a short count followed by that many Chapter
			// records, each with an int id then a name string.
			short list_length = buffer.ReadShort();
			list = new Chapter[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new Chapter();
				list[list_i].id = buffer.ReadInt();
				list[list_i].name = buffer.ReadString();
			}
		}
	}
	
	//副本列表
	public class SC_ListScene : IReadMessage{
		public sbyte result;
		public int chapaterId;
		public Scene[] list;
		public SC_ListScene(OutStream buffer){
			result = buffer.ReadSByte();
			// chapaterId sits between result and the list and must be read before the count.
			chapaterId = buffer.ReadInt();
			short list_length = buffer.ReadShort();
			list = new Scene[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new Scene();
				// Each Scene is an int sceneId followed by a name string.
				list[list_i].sceneId = buffer.ReadInt();
				list[list_i].name = buffer.ReadString();
			}
		}
	}
	
	//技能列表
	public class SC_ListSkills : IReadMessage{
		public sbyte type;
		public Skill[] skill;
		public SC_ListSkills(OutStream buffer){
			// type precedes the list. Each Skill is skillId then skillLevel, the same two-int
			// layout that SC_MySkills and SC_MySkillSlotList read.
			type = buffer.ReadSByte();
			short skill_length = buffer.ReadShort();
			skill = new Skill[skill_length];
			for(short skill_i=0;skill_i<skill_length;skill_i++){
				skill[skill_i] = new Skill();
				skill[skill_i].skillId = buffer.ReadInt();
				skill[skill_i].skillLevel = buffer.ReadInt();
			}
		}
	}
	
	//关卡列表
	public class SC_ListStage : IReadMessage{
		public sbyte result;
		public int sceneId;
		public Stage[] list;
		public SC_ListStage(OutStream buffer){
			result = buffer.ReadSByte();
			sceneId = buffer.ReadInt();
			short list_length = buffer.ReadShort();
			list = new Stage[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new Stage();
				// Each Stage reads stageId, name, the bools finished and open, then the sbytes
				// remainTimes and star. SC_ListStageByChapter reads the identical layout, so the
				// two must change together.
				list[list_i].stageId = buffer.ReadInt();
				list[list_i].name = buffer.ReadString();
				list[list_i].finished = buffer.ReadBool();
				list[list_i].open = buffer.ReadBool();
				list[list_i].remainTimes = buffer.ReadSByte();
				list[list_i].star = buffer.ReadSByte();
			}
		}
	}
	
	//大章节中的关卡列表
	public class SC_ListStageByChapter : IReadMessage{
		public sbyte result;
		public int chapaterId;
		public Stage[] list;
		public SC_ListStageByChapter(OutStream buffer){
			result = buffer.ReadSByte();
			// This class differs from SC_ListStage only in storing the int after result as
			// chapaterId rather than sceneId.
			chapaterId = buffer.ReadInt();
			short list_length = buffer.ReadShort();
			list = new Stage[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new Stage();
				list[list_i].stageId = buffer.ReadInt();
				list[list_i].name = buffer.ReadString();
				list[list_i].finished = buffer.ReadBool();
				list[list_i].open = buffer.ReadBool();
				list[list_i].remainTimes = buffer.ReadSByte();
				list[list_i].star = buffer.ReadSByte();
			}
		}
	}
	
	//登录（游服）
	public class SC_Login : IReadMessage{
		public sbyte result;
		public LoginInfo info;
		public SC_Login(OutStream buffer){
			result = buffer.ReadSByte();
			// When the flag is not 1, info stays null and only result is set.
			sbyte info_null = buffer.ReadSByte();
			if(info_null==1){
				info = new LoginInfo();
				// LoginInfo reads an int accountId, the account and chargeList strings, then an
				// sbyte firstChangeType. chargeList is stored unparsed.
				info.accountId = buffer.ReadInt();
				info.account = buffer.ReadString();
				info.chargeList = buffer.ReadString();
				info.firstChangeType = buffer.ReadSByte();
			}
		}
	}
	
	//邮件列表
	public class SC_MailList : IReadMessage{
		public sbyte page;
		public sbyte pageSize;
		public sbyte totalPage;
		public short totalMail;
		public MailHead[] list;
		public short newMailNum;
		public SC_MailList(OutStream buffer){
			// The paging header comes first: page, pageSize and totalPage as sbytes, then
			// totalMail as a short. Each sbyte holds only -128 to 127.
			page = buffer.ReadSByte();
			pageSize = buffer.ReadSByte();
			totalPage = buffer.ReadSByte();
			totalMail = buffer.ReadShort();
			short list_length = buffer.ReadShort();
			list = new MailHead[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				// Each MailHead reads mailId, mailType, fromUserId, fromUser, title, a long time
				// and status, then its own nested item list. SC_NewMailNotify reads the same
				// layout.
				list[list_i] = new MailHead();
				list[list_i].mailId = buffer.ReadInt();
				list[list_i].mailType = buffer.ReadSByte();
				list[list_i].fromUserId = buffer.ReadInt();
				list[list_i].fromUser = buffer.ReadString();
				list[list_i].title = buffer.ReadString();
				list[list_i].time = buffer.ReadLong();
				list[list_i].status = buffer.ReadSByte();
				// This count applies to the current mail only. Its elements use the five-int Item
				// layout.
				short list_itemList_length = buffer.ReadShort();
				list[list_i].itemList = new Item[list_itemList_length];
				for(short list_itemList_i=0;list_itemList_i<list_itemList_length;list_itemList_i++){
					list[list_i].itemList[list_itemList_i] = new Item();
					list[list_i].itemList[list_itemList_i].itemId = buffer.ReadInt();
					list[list_i].itemList[list_itemList_i].count = buffer.ReadInt();
					list[list_i].itemList[list_itemList_i].itemType = buffer.ReadInt();
					list[list_i].itemList[list_itemList_i].skillid = buffer.ReadInt();
					list[list_i].itemList[list_itemList_i].level = buffer.ReadInt();
				}
			}
			// newMailNum follows the whole list. For example, 2 mails holding 1 and 0 items read
			// two headers, one count of 1 with five ints, one count of 0, and only then this
			// short.
			newMailNum = buffer.ReadShort();
		}
	}
	
	//修改玩家头像返回
	public class SC_ModifyIconId : IReadMessage{
		public sbyte result;
		public int IconId;
		public SC_ModifyIconId(OutStream buffer){
			result = buffer.ReadSByte();
			// The sbyte result is followed by the int IconId.
			IconId = buffer.ReadInt();
		}
	}
	
	//修改玩家昵称
	public class SC_ModifyName : IReadMessage{
		public sbyte result;
		public string name;
		public SC_ModifyName(OutStream buffer){
			result = buffer.ReadSByte();
			// The sbyte result is followed by the name string.
			name = buffer.ReadString();
		}
	}
	
	//领取月签到
	public class SC_MonthSignNum : IReadMessage{
		public sbyte result;
		public int num;
		public Reward reward;
		public SignDetail detail;
		public SC_MonthSignNum(OutStream buffer){
			result = buffer.ReadSByte();
			// num is read before either optional block, so it is set regardless of the flags.
			num = buffer.ReadInt();
			sbyte reward_null = buffer.ReadSByte();
			if(reward_null==1){
				reward = new Reward();
				reward.sliver = buffer.ReadInt();
				reward.exp = buffer.ReadInt();
				short reward_items_length = buffer.ReadShort();
				reward.items = new Item[reward_items_length];
				for(short reward_items_i=0;reward_items_i<reward_items_length;reward_items_i++){
					reward.items[reward_items_i] = new Item();
					reward.items[reward_items_i].itemId = buffer.ReadInt();
					reward.items[reward_items_i].count = buffer.ReadInt();
					reward.items[reward_items_i].itemType = buffer.ReadInt();
					reward.items[reward_items_i].skillid = buffer.ReadInt();
					reward.items[reward_items_i].level = buffer.ReadInt();
				}
				short reward_equips_length = buffer.ReadShort();
				reward.equips = new EquipDetail[reward_equips_length];
				for(short reward_equips_i=0;reward_equips_i<reward_equips_length;reward_equips_i++){
					reward.equips[reward_equips_i] = new EquipDetail();
					reward.equips[reward_equips_i].pId = buffer.ReadString();
					reward.equips[reward_equips_i].itemId = buffer.ReadInt();
					reward.equips[reward_equips_i].strengthenTimes = buffer.ReadShort();
					sbyte reward_equips_properties_null = buffer.ReadSByte();
					if(reward_equips_properties_null==1){
						reward.equips[reward_equips_i].properties = new EquipmentProperties();
						reward.equips[reward_equips_i].properties.atk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.hp = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.luckly = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.morale = buffer.ReadDouble();
					}
					reward.equips[reward_equips_i].sellGold = buffer.ReadInt();
					reward.equips[reward_equips_i].sellSliver = buffer.ReadInt();
				}
				reward.gold = buffer.ReadInt();
			}
			// The detail flag is read whether or not a reward was present, so the two optional
			// blocks are independent. Flags 0 then 1 give a null reward and a filled detail.
			sbyte detail_null = buffer.ReadSByte();
			if(detail_null==1){
				detail = new SignDetail();
				// weekSignNum is a short-prefixed array of sbytes. It is followed by the sbytes
				// monthSignNum and monthSignFixNum and the short monthSignFixGold.
				short detail_weekSignNum_length = buffer.ReadShort();
				detail.weekSignNum = new sbyte[detail_weekSignNum_length];
				for(short detail_weekSignNum_i=0;detail_weekSignNum_i<detail_weekSignNum_length;detail_weekSignNum_i++){
					detail.weekSignNum[detail_weekSignNum_i] = buffer.ReadSByte();
				}
				detail.monthSignNum = buffer.ReadSByte();
				detail.monthSignFixNum = buffer.ReadSByte();
				detail.monthSignFixGold = buffer.ReadShort();
			}
		}
	}
	
	//我的技能列表
	public class SC_MySkills : IReadMessage{
		public Skill[] list;
		public SC_MySkills(OutStream buffer){
			// There is no result code. The message is only the short count and that many two-int
			// Skill records.
			short list_length = buffer.ReadShort();
			list = new Skill[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new Skill();
				list[list_i].skillId = buffer.ReadInt();
				list[list_i].skillLevel = buffer.ReadInt();
			}
		}
	}
	
	//我的技能栏信息
	public class SC_MySkillSlotList : IReadMessage{
		public SkillSlot[] list;
		public SC_MySkillSlotList(OutStream buffer){
			short list_length = buffer.ReadShort();
			list = new SkillSlot[list_length];
			for(short list_i=0;list_i<list_length;list_i++){
				list[list_i] = new SkillSlot();
				// Each slot reads slotIndex as an sbyte, locked as a bool and unlockLevel as a
				// short, then an optional skill.
				list[list_i].slotIndex = buffer.ReadSByte();
				list[list_i].locked = buffer.ReadBool();
				list[list_i].unlockLevel = buffer.ReadShort();
				sbyte list_skill_null = buffer.ReadSByte();
				// A slot whose flag is not 1 keeps skill null, so code reading list must allow a
				// slot without a skill.
				if(list_skill_null==1){
					list[list_i].skill = new Skill();
					list[list_i].skill.skillId = buffer.ReadInt();
					list[list_i].skill.skillLevel = buffer.ReadInt();
				}
			}
		}
	}
	
	//创建账号
	public class SC_NewAccount : IReadMessage{
		public sbyte result;
		public SC_NewAccount(OutStream buffer){
			// The whole message is this single sbyte.
			result = buffer.ReadSByte();
		}
	}
	
	//邮箱增加新邮件
	public class SC_NewMailNotify : IReadMessage{
		public MailHead mailHead;
		public SC_NewMailNotify(OutStream buffer){
			// The whole message is one optional MailHead. If the flag is not 1, mailHead stays
			// null and nothing more is read.
			sbyte mailHead_null = buffer.ReadSByte();
			if(mailHead_null==1){
				mailHead = new MailHead();
				mailHead.mailId = buffer.ReadInt();
				mailHead.mailType = buffer.ReadSByte();
				mailHead.fromUserId = buffer.ReadInt();
				mailHead.fromUser = buffer.ReadString();
				mailHead.title = buffer.ReadString();
				mailHead.time = buffer.ReadLong();
				mailHead.status = buffer.ReadSByte();
				// These items use the five-int Item layout and belong only to this mail.
				short mailHead_itemList_length = buffer.ReadShort();
				mailHead.itemList = new Item[mailHead_itemList_length];
				for(short mailHead_itemList_i=0;mailHead_itemList_i<mailHead_itemList_length;mailHead_itemList_i++){
					mailHead.itemList[mailHead_itemList_i] = new Item();
					mailHead.itemList[mailHead_itemList_i].itemId = buffer.ReadInt();
					mailHead.itemList[mailHead_itemList_i].count = buffer.ReadInt();
					mailHead.itemList[mailHead_itemList_i].itemType = buffer.ReadInt();
					mailHead.itemList[mailHead_itemList_i].skillid = buffer.ReadInt();
					mailHead.itemList[mailHead_itemList_i].level = buffer.ReadInt();
				}
			}
		}
	}
	
	//领取常规任务奖励
	public class SC_NormalTaskGetPrize : IReadMessage{
		public sbyte result;
		public Reward reward;
		public SC_NormalTaskGetPrize(OutStream buffer){
			result = buffer.ReadSByte();
			// Only result precedes the optional Reward. Its layout matches SC_GetChapterReward and
			// the other reward replies.
			sbyte reward_null = buffer.ReadSByte();
			if(reward_null==1){
				reward = new Reward();
				reward.sliver = buffer.ReadInt();
				reward.exp = buffer.ReadInt();
				short reward_items_length = buffer.ReadShort();
				reward.items = new Item[reward_items_length];
				for(short reward_items_i=0;reward_items_i<reward_items_length;reward_items_i++){
					reward.items[reward_items_i] = new Item();
					reward.items[reward_items_i].itemId = buffer.ReadInt();
					reward.items[reward_items_i].count = buffer.ReadInt();
					reward.items[reward_items_i].itemType = buffer.ReadInt();
					reward.items[reward_items_i].skillid = buffer.ReadInt();
					reward.items[reward_items_i].level = buffer.ReadInt();
				}
				short reward_equips_length = buffer.ReadShort();
				reward.equips = new EquipDetail[reward_equips_length];
				for(short reward_equips_i=0;reward_equips_i<reward_equips_length;reward_equips_i++){
					reward.equips[reward_equips_i] = new EquipDetail();
					reward.equips[reward_equips_i].pId = buffer.ReadString();
					reward.equips[reward_equips_i].itemId = buffer.ReadInt();
					reward.equips[reward_equips_i].strengthenTimes = buffer.ReadShort();
					sbyte reward_equips_properties_null = buffer.ReadSByte();
					if(reward_equips_properties_null==1){
						reward.equips[reward_equips_i].properties = new EquipmentProperties();
						reward.equips[reward_equips_i].properties.atk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.hp = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.luckly = buffer.ReadDouble();
						reward.equips[reward_equips_i].properties.morale = buffer.ReadDouble();
					}
					reward.equips[reward_equips_i].sellGold = buffer.ReadInt();
					reward.equips[reward_equips_i].sellSliver = buffer.ReadInt();
				}
				// gold ends the reward block and is the final value of this message.
				reward.gold = buffer.ReadInt();
			}
		}
	}
	
	//获取常规任务
	public class SC_NormalTaskList : IReadMessage{
		public int result;
		public NormalTaskLimit[] taskIdList;
		public int score;
		public SC_NormalTaskList(OutStream buffer){
			// result is read as an int here, not an sbyte.
			result = buffer.ReadInt();
			short taskIdList_length = buffer.ReadShort();
			taskIdList = new NormalTaskLimit[taskIdList_length];
			for(short taskIdList_i=0;taskIdList_i<taskIdList_length;taskIdList_i++){
				// Each NormalTaskLimit reads taskId, curValue, compValue and an sbyte status, then
				// its own optional Reward. Some tasks can therefore carry a reward while others
				// keep it null.
				taskIdList[taskIdList_i] = new NormalTaskLimit();
				taskIdList[taskIdList_i].taskId = buffer.ReadInt();
				taskIdList[taskIdList_i].curValue = buffer.ReadInt();
				taskIdList[taskIdList_i].compValue = buffer.ReadInt();
				taskIdList[taskIdList_i].status = buffer.ReadSByte();
				sbyte taskIdList_reward_null = buffer.ReadSByte();
				if(taskIdList_reward_null==1){
					taskIdList[taskIdList_i].reward = new Reward();
					taskIdList[taskIdList_i].reward.sliver = buffer.ReadInt();
					taskIdList[taskIdList_i].reward.exp = buffer.ReadInt();
					short taskIdList_reward_items_length = buffer.ReadShort();
					taskIdList[taskIdList_i].reward.items = new Item[taskIdList_reward_items_length];
					for(short taskIdList_reward_items_i=0;taskIdList_reward_items_i<taskIdList_reward_items_length;taskIdList_reward_items_i++){
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i] = new Item();
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i].itemId = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i].count = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i].itemType = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i].skillid = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.items[taskIdList_reward_items_i].level = buffer.ReadInt();
					}
					short taskIdList_reward_equips_length = buffer.ReadShort();
					taskIdList[taskIdList_i].reward.equips = new EquipDetail[taskIdList_reward_equips_length];
					for(short taskIdList_reward_equips_i=0;taskIdList_reward_equips_i<taskIdList_reward_equips_length;taskIdList_reward_equips_i++){
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i] = new EquipDetail();
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].pId = buffer.ReadString();
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].itemId = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].strengthenTimes = buffer.ReadShort();
						sbyte taskIdList_reward_equips_properties_null = buffer.ReadSByte();
						if(taskIdList_reward_equips_properties_null==1){
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties = new EquipmentProperties();
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties.atk = buffer.ReadDouble();
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties.hp = buffer.ReadDouble();
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties.doubleAtk = buffer.ReadDouble();
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties.luckly = buffer.ReadDouble();
							taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].properties.morale = buffer.ReadDouble();
						}
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].sellGold = buffer.ReadInt();
						taskIdList[taskIdList_i].reward.equips[taskIdList_reward_equips_i].sellSliver = buffer.ReadInt();
					}
					// This gold closes the current task's reward, and the next task's taskId
					// follows immediately.
					taskIdList[taskIdList_i].reward.gold = buffer.ReadInt();
				}
			}
			// score follows the whole task list and is reached only after every task and its
			// nested reward have been consumed.
			score = buffer.ReadInt();
		}
	}
	
	//通知
	public class SC_NOTIFY : IReadMessage{
		public string message;
		public SC_NOTIFY(OutStream buffer){
			// The whole message is one string.
			message = buffer.ReadString();
		}
	}
	
	//通知好友添加、请求、确认
	public class SC_NotifyFriendLink : IReadMessage{
		public sbyte type;
		public int targetid;
		public sbyte status;
		public SC_NotifyFriendLink(OutStream buffer){
			// The values are read as sbyte type, int targetid and sbyte status, in that order.
			type = buffer.ReadSByte();
			targetid = buffer.ReadInt();
			status = buffer.ReadSByte();
		}
	}
	
	//获得buff通知
	public class SC_NotifyGetBuff : IReadMessage{
		public int buffId;
		public int remainSecs;
		public SC_NotifyGetBuff(OutStream buffer){
			// Two ints are read: buffId, then remainSecs.
			buffId = buffer.ReadInt();
			remainSecs = buffer.ReadInt();
		}
	}
	
	//获得装备信息通知
	public class SC_NotifyGetEquip : IReadMessage{
		public int itemId;
		public string pId;
		public SC_NotifyGetEquip(OutStream buffer){
			// itemId is read before the pId string, which is the reverse of the order inside
			// EquipDetail.
			itemId = buffer.ReadInt();
			pId = buffer.ReadString();
		}
	}
	
	//获得经验通知
	public class SC_NotifyGetExp : IReadMessage{
		public int exp;
		public int total;
		public int expMax;
		public bool levelUp;
		public short level;
		public SC_NotifyGetExp(OutStream buffer){
			// exp, total and expMax are read as ints, then levelUp as a bool and level as a short.
			exp = buffer.ReadInt();
			total = buffer.ReadInt();
			expMax = buffer.ReadInt();
			levelUp = buffer.ReadBool();
			level = buffer.ReadShort();
		}
	}
	
	//领取体力全退回
	public class SC_NotifyGetPower : IReadMessage{
		public int power;
		public int total;
		public SC_NotifyGetPower(OutStream buffer){
			// Two ints are read: power, then total.
			power = buffer.ReadInt();
			total = buffer.ReadInt();
		}
	}
	
	//通知新增头像列表
	public class SC_NotifyIconChanged : IReadMessage{
		public int add;
		public int[] iconList;
		public SC_NotifyIconChanged(OutStream buffer){
			// add is a single int read before iconList, which is a short-prefixed array of ints.
			add = buffer.ReadInt();
			short iconList_length = buffer.ReadShort();
			iconList = new int[iconList_length];
			for(short iconList_i=0;iconList_i<iconList_length;iconList_i++){
				iconList[iconList_i] = buffer.ReadInt();
			}
		}
	}
	

}
