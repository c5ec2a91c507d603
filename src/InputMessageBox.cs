/*
 * Shows a text-input panel through the UI manager and sets its title and callback. OK passes the
 * typed text to the callback, while Cancel and the Android back button pass null; either way the
 * panel is then hidden and destroyed.
 */
using UnityEngine;
using SyreVik.Framework;
using SyreVik.UI;

public class InputMessageBox : UIBasePanel
{
	public Dynamic3DText m_TitleLabel;
	public tk2dUIGuiTextInput m_TextInput;
	public System.Action<string> m_Callback;
	
	public static void ShowInputBox(string inTitle,System.Action<string> inCallback)
	{
		InputMessageBox tmpControl =  GameManager.GetFramework<UIManager>().ShowPanel("InputMessageBox", "AnchorCenter") as InputMessageBox;
		
		tmpControl.m_TitleLabel.Text = inTitle;
		tmpControl.m_Callback = inCallback;
	}
	
	// Use this for initialization
	void Start () {
	
	}

	protected override void OnShow(object data)
	{
		base.OnShow(data);
		AndroidBackButtonManager.Instance.AddListener(gameObject,()=>{OnCancel();});
	}
	
	private void OnCancel()
	{
		m_Callback(null);
		Hide();
		Destroy(gameObject);
	}
	
	private void OnOK()
	{
		m_Callback(m_TextInput.Text);
		Hide();
		Destroy(gameObject);
	}
}
