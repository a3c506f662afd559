/*
 * Holds blocked words loaded from XML "item" elements. It can test text for any of them, or mask
 * each match with asterisks. SetWordsData must run before IsHave or ReplaceWords can find
 * anything.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Reflection;

/*
	创建时间：	2015/1/29 11:41:32
	功能描述：	屏蔽词配置
*/

public class ConfigWords
{
	private List<DefWords.WordData> wordDataList = new List<DefWords.WordData>();
	public ConfigWords()
	{
		Init();
	}
	private void Init()
	{
	}
	public void Destroy()
	{
	}
	public void SetConfig(string _fun, object[] _data)
	{
		// GetMethod finds public methods only. A name that matches nothing is skipped without
		// error, and _data becomes the argument list.
		MethodInfo method = this.GetType().GetMethod(_fun);
        if (method != null)
		{
			method.Invoke(this, _data);
		}
	}

	public void SetWordsData(XmlDocument _xmlDoc)
	{
		// Each load replaces the whole list. A null document leaves it empty.
		wordDataList.Clear();
		if(_xmlDoc != null)
		{
			XmlNodeList nodeList=_xmlDoc.GetElementsByTagName("item");
			foreach(XmlElement node in nodeList)
			{
				DefWords.WordData _data= new DefWords.WordData();
				// int.Parse throws if the index attribute is missing or not a number.
				_data.index =int.Parse(node.GetAttribute("index"));
				//以下根据配置表参数不同而修改
				_data.word=node.GetAttribute("word");
				wordDataList.Add(_data);
			}
		}
	}

	public bool IsHave(string _str)
	{
		for(int i=0; i<wordDataList.Count; i++)
		{
			if(_str.Contains(wordDataList[i].word))
			{
				return true;
			}
		}
		return false;
	}

	public string ReplaceWords(string str)
	{
		for(int i=0, max=wordDataList.Count; i<max; i++)
		{
			if(str.Contains(wordDataList[i].word))
			{
				// Each match becomes one asterisk per character, so "abc" with the word "b" gives
				// "a*c". Words are applied in list order to the already masked text.
				str = str.Replace(wordDataList[i].word, _getWords(wordDataList[i].word.Length));
			}
		}
		return str;
	}

	private string _getWords(int length)
	{
		string result = string.Empty;
		for(int i=0; i<length; i++)
		{
			result += "*";
		}
		return result;
	}
}
