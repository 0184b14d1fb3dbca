/*
 * Keeps I2 localization in step with AppState's language string and highlights the chosen
 * language's child object in a selection list. The highlight colours its text yellow, disables its
 * collider and copies its text to selectionGO. Awake sets the localization code, and Start draws
 * the initial highlight. SetLang switches language and moves the highlight from the old child to
 * the new one.
 */
using UnityEngine;
using I2.Loc;

public class Total_SetLanguage : MonoBehaviour {

    public GameObject selectionGO;
	private TMPro.TextMeshPro textComponent;
	private GameObject textGO;

	void Awake ()
    {
        LocalizationManager.CurrentLanguageCode = LanguageCode();
        Debug.Log(LocalizationManager.CurrentLanguageCode);
	}

	private static string LanguageCode()
	{
		// AppState stores Malay as "msMY" and Traditional Chinese as "zh_tw", but I2 expects
		// "ms-MY" and "zh-TW", as in Total_SetSystemLanguage. Every other string passes through
		// unchanged; SetLang uses the same mapping.
		string localLanguage = GlobalSingletonBehaviour<AppState>.instance.currentLangStr;

		// Special treatment for Malay language
		if (localLanguage == "msMY")
			return "ms-MY";

		if (localLanguage == "zh_tw")
			return "zh-TW";

		return localLanguage;
	}

	public void Start()
	{
		// For CN the "zh" child is shown, for TW it is hidden, and for other countries it is left
		// as it is.
		if (InAppProducts.instance.CountryCode == MageAppCountryCode.CN)
		{
			transform.gameObject.GetChildByName("zh").gameObject.SetActive(true);
		}
		else if (InAppProducts.instance.CountryCode == MageAppCountryCode.TW)
		{
			transform.gameObject.GetChildByName("zh").gameObject.SetActive(false);
		}

        // Children are named by AppState language strings, so the current string locates the
        // highlighted entry directly.
        textGO = transform.gameObject.GetChildByName(GlobalSingletonBehaviour<AppState>.instance.currentLangStr);
        textGO.GetComponent<BoxCollider>().enabled = false;

		textComponent = textGO.GetChildByName("Text").GetComponent<TMPro.TextMeshPro>();
		textComponent.color = Color.yellow;

		// The "msMY" and "id" entries have a second label, "Text (1)". It is also coloured, and
		// its text is the one copied to selectionGO.
		if (textGO.name == "msMY" || textGO.name == "id")
		{
			textComponent = textGO.GetChildByName("Text (1)").GetComponent<TMPro.TextMeshPro>();
			textComponent.color = Color.yellow;
		}

		if (selectionGO != null)
		{
			selectionGO.GetComponent<TMPro.TextMeshPro>().text = textComponent.text;
		}
	}

    public void SetLang(GameObject go)
    {
        // The old language must be captured before it is overwritten, because the restore steps
        // below need its child. If go is already the current language, those steps run on the same
        // child and leave it white with its collider enabled.
        var previousLanqVar = GlobalSingletonBehaviour<AppState>.instance.currentLangStr;
        GlobalSingletonBehaviour<AppState>.instance.currentLangStr = go.name;
        LocalizationManager.CurrentLanguageCode = LanguageCode();
        textComponent = go.GetChildByName("Text").GetComponent<TMPro.TextMeshPro>();
        textComponent.color = Color.yellow;

        if (go.name == "msMY" || go.name == "id")
        {
            textComponent = go.GetChildByName("Text (1)").GetComponent<TMPro.TextMeshPro>();
            textComponent.color = Color.yellow;
        }

        transform.gameObject.GetChildByName(GlobalSingletonBehaviour<AppState>.instance.currentLangStr).GetComponent<BoxCollider>().enabled = false;
        if (selectionGO != null)
        {
            selectionGO.GetComponent<TMPro.TextMeshPro>().text = textComponent.text;
        }
        transform.gameObject.GetChildByName(previousLanqVar).GetChildByName("Text").GetComponent<TMPro.TextMeshPro>().color = Color.white;

        if (previousLanqVar == "msMY" || previousLanqVar == "id")
        {
            transform.gameObject.GetChildByName(previousLanqVar).GetChildByName("Text (1)").GetComponent<TMPro.TextMeshPro>().color = Color.white;
        }      
        transform.gameObject.GetChildByName(previousLanqVar).GetComponent<BoxCollider>().enabled = true;

        // GameObject.Find returns null when no active object has that name, so SetActive then
        // throws and the empty catch ignores it.
        try
        {
            GameObject.Find("Cross_White_Inside").SetActive(false);
        }
        catch
        {
        }
        try
        {
            GameObject.Find("Cross_White_Inside (1)").SetActive(false);
        }
        catch
        {
        }
    }
}
