/*
 * Pops up a scrolling message window loaded from a Resources prefab and placed under the center
 * anchor, with its message laid out by a DynamicTextArea. The Action overload of ShowMessage
 * leaves only the Close button. The Action<bool> overload leaves OK and Cancel, which report true
 * or false. Every button handler runs its callback when one is set and then destroys the window.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.UI;

public class ScrollConfirmWindow : MonoBehaviour 
{
	public DynamicTextArea DynamicTextArea;
	public Dynamic3DText TitleText;
	public GameObject OKButton;
	public GameObject CloseButton;
	public GameObject CancelButton;

	private static string PanelName = "UIPrefabs/new/System/ScrollConfirmWindow";
	private System.Action m_CloseCallback;
	private System.Action<bool> m_ConfirmCallback;

	public static void ShowMessage(string inTitle,string inMessage,System.Action inCallback)
	{
		ScrollConfirmWindow tmpInstance = CreateForm(inTitle,inMessage);
		tmpInstance.m_CloseCallback = inCallback;
		tmpInstance.OKButton.SetActive(false);
		tmpInstance.CancelButton.SetActive(false);
	}

	public static void ShowMessage(string inTitle,string inMessage,System.Action<bool> inCallback)
	{
		ScrollConfirmWindow tmpInstance = CreateForm(inTitle,inMessage);
		tmpInstance.m_ConfirmCallback = inCallback;
		tmpInstance.CloseButton.SetActive(false);
	}

	/// <summary>
	/// The Confirm form titled with the app name; OK runs inOk and Cancel runs inCancel (either may be null).
	/// </summary>
	public static void ShowWithMsg(string inMessage, System.Action inOk, System.Action inCancel)
	{
		// The typed bool lambda binds this call to the Action<bool> overload, so OK and Cancel are
		// shown; a null inOk or inCancel is simply skipped.
		ShowMessage(SyreVik.Localization.WelviraLocalization.Localize("APP_NAME"), inMessage, (bool inIsOK) =>
		{
			System.Action tmpAction = inIsOK ? inOk : inCancel;
			if (tmpAction != null)
				tmpAction();
		});
	}

	private static ScrollConfirmWindow CreateForm(string inTitle,string inMessage)
	{
		GameObject tmpObj = Instantiate(Resources.Load(PanelName)) as GameObject;
		tmpObj.SetActive(true);
		
		ScrollConfirmWindow tmpControl =  tmpObj.GetComponent<ScrollConfirmWindow>();
		
		tmpControl.TitleText.Text = inTitle;
		// Setting Text rebuilds the message pieces right away, before the window's own Start runs.
		tmpControl.DynamicTextArea.Text = inMessage;
		
		tmpControl.transform.parent = GameManager.GetFramework<UIManager>().GetAnchor("AnchorCenter");
		return tmpControl;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	private void OnClose()
	{
		if (m_CloseCallback != null)
			m_CloseCallback();
		Destroy(gameObject);
	}
	
	private void OnCancel()
	{
		if (m_ConfirmCallback != null)
			m_ConfirmCallback(false);
		Destroy(gameObject);
	}
	
	private void OnOK()
	{
		if (m_ConfirmCallback != null)
			m_ConfirmCallback(true);
		Destroy(gameObject);
	}
}
