/*
 * Builds guild requests (create, join or leave, approve or reject, search) and sends them as
 * serialized Messages through the current login service. All searches share one CS_UnionInfo
 * message whose type field selects the query, and only the fields that query needs are filled in
 * before _sendServerData sends it. Reply handlers only log result codes and change no state.
 */
using UnityEngine;
using ProtocolClient;

public class CmdUnion : CmdBase
{
    //创建公会
    public void CreateUnion(VALBEZA.UnionInfoCS unionInfo)
    {
        CS_CreateUnion req = new CS_CreateUnion();
        req.unionInfo = unionInfo;
        Message msg = new Message(req);

        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }

    public void RtCreateUnion(SC_CreateUnion buffer)
    {
        Debug.Log(buffer.result);
        // Result 0 is success and does nothing. Results -1 and -2 only log, and any other value is
        // ignored apart from the log above.
        if (buffer.result.Equals((sbyte)0))
        {
            //公会创建成功
        }
        else if (buffer.result.Equals((sbyte)-1))
        {
            Debug.Log("玩家已有公会");
            //玩家已有公会
        }
        else if (buffer.result.Equals((sbyte)-2))
        {
            Debug.Log("公会名字重复");
            //公会名字重复
        }
    }

    //申请加入/退出公会
    public void PlayerUnionFunction(int targetId,sbyte type)
    {
        CS_PlayerUnionFunction req = new CS_PlayerUnionFunction();
        req.targetid = targetId;
        req.type = type;
        Message msg = new Message(req);
        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }

    public void RtPlayerUnionFunction(SC_PlayerUnionFunction buffer)
    {

    }

    //批准，拒绝玩家加入公会，退出公会
    public void UnionFunction(int targetId, sbyte type, VALBEZA.UnionInfoCS unionInfo)
    {
        CS_UnionFunction req = new CS_UnionFunction();
        req.targetid = targetId;
        req.type = type;
        req.unionInfoCS = unionInfo;
        Message msg = new Message(req);
        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }

    public void UnionFunction(int playerId, sbyte type)
    {
        CS_UnionFunction req = new CS_UnionFunction();
        req.targetid = playerId;
        req.type = type;
        Message msg = new Message(req);
        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }
    public void RtUnionFunction(SC_UnionFunction buffer)
    { 
    }

    /// <summary>
    /// 根据名字搜索公会
    /// </summary>
    /// <param name="name"></param>
    public void SearchUnionByName(string name)
    {
        CS_UnionInfo req = new CS_UnionInfo();
        // Type 1 sends only the name; the limit fields stay at their defaults.
        req.type = 1;
        req.unionname = name;
        _sendServerData(req);
    }

    /// <summary>
    /// 根据Id搜索公会详细信息
    /// </summary>
    /// <param name="id"></param>
    public void SearchUnionDetailInfoById(int id)
    {
        CS_UnionInfo req = new CS_UnionInfo();
        // Type 10 looks up one guild by id; unionname is left unset.
        req.type = 10;
        req.unionId = id;
        _sendServerData(req);
    }


    /// <summary>
    /// 获取邀请信息
    /// </summary>
    public void GetInviteInfo()
    {
        CS_UnionInfo req = new CS_UnionInfo();
        // Type 19 needs no extra fields.
        req.type = 19;
        _sendServerData(req);
    }


    /// <summary>
    /// 根据条件搜索公会
    /// </summary>
    /// <param name="searchCondition">搜索条件</param>
    public void SearchUnionByHigh(DefUnion.SearchCondition searchCondition)
    {
        CS_UnionInfo req = new CS_UnionInfo();
        // Type 2 copies every condition field, including the name, into the same message.
        req.type = 2;
        req.unionname = searchCondition.unionname;
        req.limitposition = searchCondition.limitposition;
        req.limitpoints = searchCondition.limitpoints;
        req.nextlimit = searchCondition.nextlimit;
        req.prelimit = searchCondition.prelimit;
        _sendServerData(req);
    }

    /// <summary>
    /// Shared send path for every CS_UnionInfo query: serialize, then hand the bytes to the current
    /// service.
    /// </summary>
    private void _sendServerData(CS_UnionInfo info)
    {
        Message msg = new Message(info);
        byte[] reqData = msg.ToBytes();
        NetService.LoginService.CurrentService().SendCmd(reqData);
    }

    public void RtUnionInfo(SC_UnionInfo buffer)
    { 
        if (buffer.result.Equals((sbyte)0))
        { 
            
        }
        else
        {
            // Any nonzero result lands here, whatever the query type was.
            Debug.Log("未找到对应的公会");
        }
    }

}
