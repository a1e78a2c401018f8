/*
 * Shows a one-time cookie notice. On awake it loads localized strings from an XML text asset into
 * two static tables. It keeps the system-language table if that table got any entries, and the
 * English table otherwise. On start it fills the dialog text and the link button label from that
 * table. The dialog stays visible only while the "isFirstRun" player preference is absent. The OK
 * button saves that key and hides the dialog, and the link button opens the policy page in the
 * browser.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Xml;

public class Alert_dialog_cookie : MonoBehaviour
{
    public TextAsset strings;
    /// <summary>
    /// These are static, so every instance shares them, and each Awake replaces them. After
    /// ReadXml, exactly one of the two is null.
    /// </summary>
    private static Hashtable stringsEng;
    private static Hashtable stringsSpec;

    const string URL_COOKIES = "http://www.google.com/policies/technologies/ads/";
    int maxLangs = 2;

    void Awake()
    {
        stringsEng = new Hashtable();
        stringsSpec = new Hashtable();
        ReadXml();
    }

 	void Start () 
	{
        Text txt = GameObject.Find("Text_dialog").GetComponent<Text>();
        txt.text = GetString("cookies");

        Button btn = GameObject.Find("Button_Ok").GetComponent<Button>();
        btn.onClick.AddListener(OnClickOk);

        Button btn2 = GameObject.Find("Button_link_policy").GetComponent<Button>();
        btn2.onClick.AddListener(onClickLink);
        btn2.GetComponentInChildren<Text>().text = GetString("link_policy");

        Debug.Log( "is first run " + PlayerPrefs.HasKey("isFirstRun") );
        // The dialog is active only when the key has never been saved, so it appears on every
        // launch until OK is pressed.
        gameObject.SetActive( !PlayerPrefs.HasKey("isFirstRun") );
    }

    void OnClick()
    {
        Debug.Log( "ONCLICK" );
    }

    void OnClickOk()
    {
        PlayerPrefs.SetString("isFirstRun", "isFirstRun");
        PlayerPrefs.Save ();
        gameObject.SetActive( false );
    }

    void onClickLink()
    {
        Debug.Log("onclicklink");
        Application.OpenURL(URL_COOKIES);
    }

    void ReadXml()
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, external entities or DTDs that the asset references are not fetched
        // during the load.
        doc.XmlResolver = null;
        doc.LoadXml(strings.text);

        XmlNodeList langs = doc.GetElementsByTagName("language");

        int i = 0;
        foreach (XmlNode lang in langs)
        {
            XmlNodeList langItems = lang.ChildNodes;

            bool isEng = false, isSpec = false;

            foreach (XmlNode langItem in langItems)
            {

                if (langItem.Name == "Name")
                {
                    if (langItem.InnerText == "English")
                    {
                        isEng = true;
                        i++;
                    }
                    else if (langItem.InnerText == "" + Application.systemLanguage)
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

            if (i == maxLangs) break;

            isEng = false;
            isSpec = false;
        }

        // For example, if the system language is French and the asset has a "French" block, the
        // French strings are kept and English is dropped. If no block matches, only English is
        // kept.
        if (stringsSpec.Count > 0)
        {
            stringsEng.Clear();
            stringsEng = null;
        }
        else
        {
            stringsSpec.Clear();
            stringsSpec = null;
        }
    }

    public string GetString(string name)
    {
        string ret = string.Empty;

        // When the specific table exists it is the only source. A key missing there returns an
        // empty string, not the English text, because the English table has been discarded.
        if (stringsSpec != null)
        {
            if (stringsSpec.Count > 0 && stringsSpec.ContainsKey(name))
            {
                ret = stringsSpec[name].ToString();
            }
        }
        else if (stringsEng != null && stringsEng.ContainsKey(name))
        {
            ret = stringsEng[name].ToString();
        }

        return ret;
    }
}
