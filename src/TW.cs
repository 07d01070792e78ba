using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The dialog and loading screen. A yes/no panel shows a text; its buttons hide it and call back.
/// </summary>
public class TW : MonoBehaviour {
	public static TW I;
	public GameObject PANEL_YN;
	public Text TEXT_YN;
	public GameObject LOADING;
	System.Action ON_YES, ON_NO;

	void Awake()
	{
		I = this;
	}

	public void AddWarningYN(string title, string text, System.Action onYes, System.Action onNo = null)
	{
		TEXT_YN.text = text;
		ON_YES = onYes;
		ON_NO = onNo;
		PANEL_YN.SetActive(true);
	}

	public static void AddLoading(string text, float timeout)
	{
		I.LOADING.SetActive(true);
	}

	public void OnClickYes()
	{
		PANEL_YN.SetActive(false);
		if (ON_YES != null)
			ON_YES();
	}

	public void OnClickNo()
	{
		PANEL_YN.SetActive(false);
		if (ON_NO != null)
			ON_NO();
	}
}
