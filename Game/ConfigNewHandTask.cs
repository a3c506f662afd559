/*
 * Loads new-hand task rows from XML item elements into a dictionary keyed by ID, then serves
 * lookups by ID. SetNewHandTask, called directly or through SetConfig by method name, must run
 * before either getter, since only it creates the dictionary.
 */
using System.Collections.Generic;
using System.Xml;
using System.Reflection;

public class ConfigNewHandTask
{
	private Dictionary<int, NewHandTask> newHandTaskDic;

	public struct NewHandTask
	{
		public int			TaskId;
		public string		DataIndex;
		public int			MissionRewardId;
		public int			MissionRewardAmount;
		public int			Quota;
		public string     	des;
		public int			SignRewardId;
		public int			SignRewardCount;
	}


	public ConfigNewHandTask()
	{
		Init();
	}
	
	private void Init()
	{}
	
	public void Destroy()
	{}
	
	public void SetConfig(string _fun, object[] _data)
	{
	   	// GetMethod finds only public methods with this exact name. An unknown name is silently
	   	// ignored, and _data must match the target's parameters.
	   	MethodInfo info = this.GetType().GetMethod(_fun);
	   	if(info != null)
	       	info.Invoke(this,_data);
	}

	public void SetNewHandTask(XmlDocument xmlDoc)
	{
        // Each call replaces the dictionary, so rows from an earlier load are dropped.
        newHandTaskDic = new Dictionary<int, NewHandTask>();
        
        int id;
		ConfigLanguage lanConfig = Main.config.language;

		if (xmlDoc != null)
		{
			XmlNodeList xNodeItem = xmlDoc.GetElementsByTagName("item");
			foreach (XmlElement xmlItem in xNodeItem) 
			{
				NewHandTask task;
				task = new NewHandTask();
				id = int.Parse(xmlItem.GetAttribute("ID"));
				task.TaskId = id;
				task.DataIndex = xmlItem.GetAttribute("index");
				task.MissionRewardId = int.Parse(xmlItem.GetAttribute("reward"));
				task.MissionRewardAmount = int.Parse(xmlItem.GetAttribute("amount"));
				task.Quota = int.Parse(xmlItem.GetAttribute("quota"));
				// The des attribute holds a numeric index, which the language config resolves to
				// text.
				task.des = lanConfig.GetInfoByIndex(int.Parse(xmlItem.GetAttribute("des")));
                task.SignRewardId = int.Parse(xmlItem.GetAttribute("signReward"));
				task.SignRewardCount = int.Parse(xmlItem.GetAttribute("signAmount"));
				
				// Add throws if an ID repeats.
				newHandTaskDic.Add(id, task);

			}

		}

		
	}

	public NewHandTask GetNewHandTaskById(int dayIndex)
	{
		if (newHandTaskDic.ContainsKey(dayIndex))
		{
			return newHandTaskDic[dayIndex];
		}

		// A missing ID returns a zeroed task, with TaskId 0 and null strings.
		return new NewHandTask();
	}

    public int GetNewHandTaskCount()
    {
        return newHandTaskDic.Count;
    }

}
