/*
 * Calls methods of this class by name through reflection, and walks the item elements of an XML
 * document.
 */
using UnityEngine;
using System.Xml;
using System.Reflection;

public class ConfigAi {

	public ConfigAi (){
		Init ();
	}

	void Init (){
	}
	
	public void Destroy (){
	}

	/// <summary>
	/// GetMethod finds only public methods, and an unknown name is ignored. _data must match the
	/// method's parameters, or Invoke throws.
	/// </summary>
	public void SetConfig (string _fun,object[] _data){
		MethodInfo methodinfo = this.GetType ().GetMethod (_fun);
		if (methodinfo != null) {
			methodinfo.Invoke (this, _data);
		}
	}

	public void SetAiData(XmlDocument _xmlDoc) {
		if(_xmlDoc !=null)
		{
			XmlNodeList nodes = _xmlDoc.GetElementsByTagName("item");
			
			foreach (XmlElement node in nodes)
			{

			}
		}
	}
}
