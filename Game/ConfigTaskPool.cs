/*
 * Maps task ids to description text read from XML, with a lookup that returns an empty entry on a
 * miss. SetConfig dispatches to SetTaskPool by name, and that method rebuilds the dictionary from
 * the document's item elements.
 */
using System.Xml;
using System.Reflection;
using System.Collections.Generic;


public class ConfigTaskPool {
	
    private Dictionary<int, TaskPool> taskPoolDic;

    public ConfigTaskPool()
    {
        Init();
    }
    private void Init()
    {
    }
	
	public void Destroy() {
	}
	
	public void SetConfig(string _fun, params object[] _data) {
		MethodInfo mi = this.GetType().GetMethod(_fun);
		if (mi != null)
			mi.Invoke(this,_data);
	}

    public void SetTaskPool(XmlDocument xmlDoc)
    {
        taskPoolDic = new Dictionary<int,TaskPool>();
        if (xmlDoc != null)
        {
            int desIndex;
            XmlNodeList nodes = xmlDoc.GetElementsByTagName("item");
            foreach (XmlElement node in nodes)
            {
                TaskPool taskPool = new TaskPool();
                taskPool.TaskId = int.Parse(node.GetAttribute("taskID"));

                desIndex = int.Parse(node.GetAttribute("des"));
                taskPool.TaskInfo = Main.config.language.GetInfoByIndex(desIndex);


                // Dictionary.Add throws on a repeated taskID, which aborts the rest of the load.
                taskPoolDic.Add(taskPool.TaskId, taskPool);
            }
        }
    }
    public TaskPool GetTaskInfoById(int taskId)
    {
        if (taskPoolDic.ContainsKey(taskId))
        {
            return taskPoolDic[taskId];
        }
        // A miss yields a default TaskPool with TaskId 0 and TaskInfo null.
        return new TaskPool();
    }
    public struct TaskPool
    {
        public int TaskId;
        public string TaskInfo;
    }
}
