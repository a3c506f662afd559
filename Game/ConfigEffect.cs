/*
 * Loads effect definitions from an XML document into a list and looks them up by ID and type. Each
 * "item" element becomes one EffectData: fixed attributes are parsed directly, and three packed
 * string attributes are broken into pre-cast effect calls, casting effect calls and timed sounds.
 * SetConfig reaches the loader by method name through reflection. The lookup methods read the list
 * that the last SetEffectData call filled.
 */
using System.Xml;
using System.Collections.Generic;
using System.Globalization;
using static DefEffect;
using System.Reflection;

public class ConfigEffect {

    /// <summary>
    /// Filled only by SetEffectData, in document order, so later lookups see entries in the order
    /// the items appear in the XML.
    /// </summary>
    private List<EffectData> effectDataList = new List<EffectData> ();

    public ConfigEffect () {
        Init ();
    }

    private void Init () {

    }

    public void Destroy () {

    }

    /// <summary>
    /// Finds a public method of this class whose name equals _fun and calls it with _data as its
    /// arguments, so SetConfig("SetEffectData", new object[] { doc }) runs the loader. An unknown
    /// name does nothing; a wrong argument count or type makes Invoke throw.
    /// </summary>
    public void SetConfig (string _fun, object[] _data) {
        MethodInfo method = this.GetType ().GetMethod (_fun);
        if (method != null) {
            method.Invoke (this, _data);
        }
    }

    /// <summary>
    /// Clears the list first, so loading the same document again replaces every entry. A missing
    /// or non-numeric ID, type or time1 attribute makes Parse throw and stops the load partway.
    /// </summary>
    public void SetEffectData (XmlDocument _xmlDoc) {
        effectDataList.Clear ();
        if (_xmlDoc != null) {
            XmlNodeList tmpNodeList = _xmlDoc.GetElementsByTagName ("item");
            foreach (XmlElement tmpNode in tmpNodeList) {
                string tmpString = string.Empty;
                List<string> tmpList;
                EffectData tmpData;
                tmpData = new EffectData ();
                tmpData.ID = int.Parse (tmpNode.GetAttribute ("ID"));
                tmpData.type = int.Parse (tmpNode.GetAttribute ("type"));
                tmpData.skillStartTime = float.Parse (tmpNode.GetAttribute ("time1"), CultureInfo.InvariantCulture);

                //自己跟对方攻击开始特效
                tmpData.myStartEffect = tmpNode.GetAttribute ("myEffect");
                tmpData.enemyStartEffect = tmpNode.GetAttribute ("enemyEffect");

                //技能开始前特效
                tmpData.startCastingList = new List<EffectCasting> ();
                tmpString = tmpNode.GetAttribute ("effectName1");
                // A value of "0" marks an item with no pre-cast effects and leaves
                // startCastingList empty.
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString (tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            // Each piece has the form name(args), e.g. "shake(0.5,2)": leftIndex
                            // is 5, the name is "shake", and the arguments are Substring(6,
                            // 12-2-5) = "0.5,2". This drops the last character, assumed to be ')'.
                            // A piece without '(' makes Substring throw.
                            int leftIndex = tmpList [i].IndexOf ('(');
                            string fun = tmpList [i].Substring (0, leftIndex);
                            string par = tmpList [i].Substring (leftIndex + 1, tmpList [i].Length - 2 - leftIndex);
                            EffectCasting tmpCasting;
                            tmpCasting = new EffectCasting ();
                            tmpCasting.function = fun;
                            tmpCasting.parList = Main.monoTool.CutStringToFloat (par, ',');
                            tmpData.startCastingList.Add (tmpCasting);
                        }
                    }
                }


                // Casting entries also carry an effect name as their first argument, e.g.
                // "play(fx_hit,1,2)" gives the function "play", effectName "fx_hit" and parList
                // from "1,2".
                tmpData.castingList = new List<EffectCasting> ();
                tmpString = tmpNode.GetAttribute ("effectCasting");
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString (tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            int leftIndex = tmpList [i].IndexOf ('(');
                            string fun = tmpList [i].Substring (0, leftIndex);
                            string par = tmpList [i].Substring (leftIndex + 1, tmpList [i].Length - 2 - leftIndex);
                            EffectCasting tmpCasting;
                            tmpCasting = new EffectCasting ();
                            tmpCasting.function = fun;

                            // Splits at the first comma only, so par "fx_hit,1,2" leaves "1,2" for
                            // the float list. With no comma, IndexOf returns -1 and Substring
                            // throws.
                            leftIndex = par.IndexOf (',');
                            tmpCasting.effectName = par.Substring (0, leftIndex);
                            par = par.Substring (leftIndex + 1, par.Length - 1 - leftIndex);

                            tmpCasting.parList = Main.monoTool.CutStringToFloat (par, ',');
                            tmpData.castingList.Add (tmpCasting);
                        }
                    }
                }

                //获取特效音效
                tmpData.soundList = new List<EffectSoundData> ();
                tmpString = tmpNode.GetAttribute ("sound");
                if (tmpString != "0") {
                    tmpList = Main.monoTool.CutString (tmpString, '-');
                    if (tmpList != null) {
                        for (int i = 0; i < tmpList.Count; i++) {
                            // Each sound entry is name,time, e.g. "hit,0.3" gives the sound "hit"
                            // at 0.3. The time is read with a dot as the decimal separator, whatever
                            // the culture.
                            int leftIndex = tmpList [i].IndexOf (',');
                            string soundName = tmpList [i].Substring (0, leftIndex);
                            string time = tmpList [i].Substring (leftIndex + 1, tmpList [i].Length - 1 - leftIndex);
                            EffectSoundData tmpSoundData;
                            tmpSoundData = new EffectSoundData ();
                            tmpSoundData.soundName = soundName;
                            tmpSoundData.time = float.Parse (time, CultureInfo.InvariantCulture);
                            tmpData.soundList.Add (tmpSoundData);
                        }
                    }
                }

                // Items are added without checking for duplicates, so a repeated ID and type pair
                // is stored twice and GetEffectData returns the first one.
                effectDataList.Add (tmpData);
            }
        }
    }

    /// <summary>
    /// 获取特效列表
    /// </summary>
    /// <returns>The effect data list.</returns>
    public List<EffectData> GetEffectDataList () {
        // Returns the list held by this object, not a copy, so changes made by a caller show up in
        // later lookups.
        return effectDataList;
    }

    /// <summary>
    /// Linear search that returns the first entry matching both ID and type.
    /// </summary>
    public EffectData GetEffectData (int _ID, int _type) {
        for (int i = 0; i < effectDataList.Count; i++) {
            if (effectDataList [i].ID == _ID) {
                if (effectDataList [i].type == _type) {
                    return effectDataList [i];
                }
            }
        }
        // When nothing matches, a newly constructed EffectData is returned instead of null, so
        // callers cannot use null to detect a missing entry.
        return new EffectData ();
    }
}
