/*
 * Loads task guide entries from XML and looks them up by task id. SetConfig dispatches to
 * SetTaskGuidData by name, and that method rebuilds the list from the document's item elements.
 * Destroy drops the list, so GetTaskGuidById throws until data is loaded again.
 */
using System.Xml;
using System.Reflection;
using System.Collections.Generic;
using static DefTaskGuid;

public class ConfigTask
{
    private List<TaskGuid> taskGuidList;

    public ConfigTask()
    {
        Init();
    }

    private void Init()
    {
    }

    public void Destroy()
    {
        taskGuidList = null;
    }

    public void SetConfig(string _fun, params object[] _data)
    {
        MethodInfo mi = this.GetType().GetMethod(_fun);
        if (mi != null)
            mi.Invoke(this, _data);
    }

    public void SetTaskGuidData(XmlDocument xmlDoc)
    {
        // Each load starts a new list, and a null document leaves it empty.
        taskGuidList = new List<TaskGuid>();
        if (xmlDoc != null)
        {
            int desIndex;
            ConfigLanguage language = Main.config.language;
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement node in nodes)
            {
                TaskGuid info = new TaskGuid();
                info.TaskId = int.Parse(node.GetAttribute("Id"));
                info.TriType = int.Parse(node.GetAttribute("TriType"));
                info.TriCondition = int.Parse(node.GetAttribute("TriCondition"));
                // InfoWords and LinkInfo hold language indices that are turned into text, while
                // icon is stored as raw text. A missing or non-numeric numeric attribute makes
                // int.Parse throw partway through the load.
                desIndex = int.Parse(node.GetAttribute("InfoWords"));
                info.GuidInfo = language.GetInfoByIndex(desIndex);
                info.ConditionId = int.Parse(node.GetAttribute("ConditionId"));
                desIndex = int.Parse(node.GetAttribute("LinkInfo"));
                info.LinkInfo = language.GetInfoByIndex(desIndex);
                info.IconStr = node.GetAttribute("icon");
                taskGuidList.Add(info);
            }
        }
    }
    public TaskGuid GetTaskGuidById(int taskId)
    {
        // A linear search returns the first entry with a matching TaskId.
        for (int i = 0, cnt = taskGuidList.Count; i < cnt; i++)
        {
            if (taskGuidList[i].TaskId == taskId)
            {
                return taskGuidList[i];
            }
        }

        // A miss returns a new TaskGuid instead of null.
        return new TaskGuid();
    }
}
