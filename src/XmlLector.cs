/*
 * Loads localized strings from an XML text asset on each Awake and serves them through a static
 * lookup that any script can call. The Name child of each "language" element decides whether its
 * other children go into the English table or the system-language table. Only the first value for
 * each tag name is kept. After parsing, only one table survives: the system-language table if it
 * has entries, otherwise English. Calls made before Awake find both tables null and get the
 * fallback.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class XmlLector : MonoBehaviour {

    public TextAsset strings;
    private static Hashtable stringsEng;
    private static Hashtable stringsSpec;

    int maxLangs = 2;
    
    void Awake()
    {
        stringsEng = new Hashtable();
        stringsSpec = new Hashtable();
        ReadXml();
    }

	// Use this for initialization
	void Start () 
    {
	}

	// Update is called once per frame
	void Update () 
    {
	}

    void ReadXml()
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(strings.text);

        XmlNodeList langs = doc.GetElementsByTagName("language");

        int i = 0;
        foreach (XmlNode lang in langs)
        {
            XmlNodeList langItems = lang.ChildNodes;
            
            bool isEng = false, isSpec = false;

            // Children that come before Name are skipped, because both flags are still false at
            // that point.
            foreach (XmlNode langItem in langItems) {

                if (langItem.Name == "Name")
                {
                    if (langItem.InnerText == "English")
                    {
                        isEng = true;
                        i++;
                    }
                    else if (langItem.InnerText == ""+Application.systemLanguage )
                    {
                        isSpec = true;
                        i++;
                    }
                    continue;
                }

                if (isEng)
                {
                    if( !stringsEng.ContainsKey(langItem.Name) ) stringsEng.Add(langItem.Name, langItem.InnerText);
                }
                else if (isSpec)
                {
                    if (!stringsSpec.ContainsKey(langItem.Name)) stringsSpec.Add(langItem.Name, langItem.InnerText);
                }
            }

            // The scan stops after the second matched Name. An English block listed twice also
            // reaches 2, so the scan ends before any later system-language block is read.
            if (i == maxLangs) break;

            isEng = false;
            isSpec = false;
        }

        if (stringsSpec.Count > 0)
        {
            stringsEng.Clear();
            stringsEng = null;
        }
        else {
            stringsSpec.Clear();
            stringsSpec = null;
        }
    }

    /// <summary>
    /// Missing keys give the fallback, an empty string when none is passed.
    /// </summary>
    public static string GetString(string name, string fallback = "")
    {
        string ret = fallback;

        if (stringsSpec != null)
        {
            if (stringsSpec.Count > 0 && stringsSpec.ContainsKey(name))
            {
                ret = stringsSpec[name].ToString();
            }
        }
        else if( stringsEng != null && stringsEng.ContainsKey(name) )
        {
            ret = stringsEng[name].ToString();
        }       

        return ret;
    }
}
