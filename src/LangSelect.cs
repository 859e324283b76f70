using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class LangSelect : MonoBehaviour
{
    public string Language;
    private Config conf;
    
    
    // Start is called before the first frame update
    void Start()
    {
        conf = GameObject.Find("Config").GetComponent<Config>();


    }

    // Update is called once per frame
    void Update()
    {
        // Languages other than the current one are dimmed to 30% opacity.
        if(LocalizationManager.CurrentLanguage != Language)
        {
            GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 0.3f);
        }
        else
        {
            GetComponentInChildren<Image>().color = new Color(1f, 1f, 1f, 1f);
        }
    }

    public void ChangeLanguage()
    {
        conf.SetLang(Language);
    }
}
