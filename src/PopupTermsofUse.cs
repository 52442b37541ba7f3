/*
 * Asks the player to accept both the terms of use and the privacy text before going on. Each
 * button toggles one agreement. Once both are on, a flag is stored in PlayerPrefs, the callback
 * from SetAgreeCallBack runs and the panel hides itself. Escape quits the app while the panel is
 * active.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupTermsofUse : MonoBehaviour {

	public Text m_textTermUse; 
	public Text m_textPrivacy;

	public Button m_btnTermUse;
	public Button m_btnPrivacy;
	
	public GameObject m_objAgreeTermUse;
	public GameObject m_objAgreePrivacy;
	
	bool m_agreeTerm;
	bool m_agreePrivacy;

	public Transform m_transTermContent;
	public Transform m_transPrivacyContent;

	private UnityEngine.Events.UnityAction m_actionComplete;

	private void OnEnable()
	{
		m_btnTermUse.onClick.AddListener (OnClickAgreeTerm);
		m_btnPrivacy.onClick.AddListener (OnClickAgreePrivacy);

		SetText();
		// Applies the current flags right away; if both were already agreed when the panel is
		// enabled again, it completes at once.
		CheckAgree ();
	}
	
	private void OnDisable()
	{
		m_btnTermUse.onClick.RemoveListener (OnClickAgreeTerm);
		m_btnPrivacy.onClick.RemoveListener (OnClickAgreePrivacy);
	}

	private void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
	        Application.Quit();
		}
	}
	private void SetText()
	{
		TextAsset t_Term = Resources.Load<TextAsset> ("TAbles/Terms_Use");
		TextAsset t_Privacy = Resources.Load<TextAsset> ("TAbles/Terms_Person");

		m_textTermUse.text = t_Term.text; 
		m_textPrivacy.text = t_Privacy.text; 

		m_textTermUse.gameObject.GetComponent<RectTransform> ().sizeDelta = new Vector2 (560f, m_textTermUse.preferredHeight);
		m_textPrivacy.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2 (560f, m_textPrivacy.preferredHeight);

		// Offsets each content block by half its text height less 180; for example, a
		// preferredHeight of 1000 gives y = -(500 - 180) = -320.
		m_transTermContent.localPosition = new Vector3 (0f, -(m_textTermUse.preferredHeight / 2f - 180f), 0f);
		m_transPrivacyContent.localPosition = new Vector3 (0f, -(m_textPrivacy.preferredHeight / 2f - 180f), 0f);
	}

	private void OnClickAgreeTerm()
	{
		m_agreeTerm = !m_agreeTerm;
		CheckAgree ();
	}

	private void OnClickAgreePrivacy()
	{
		m_agreePrivacy = !m_agreePrivacy;
		CheckAgree ();
	}

	private void CheckAgree()
	{
		m_objAgreeTermUse.SetActive (m_agreeTerm);
		m_objAgreePrivacy.SetActive (m_agreePrivacy);

		// Completion fires each time both flags become true, and SetAgreeCallBack must be called
		// before then or the callback is missed.
		if (m_agreeTerm && m_agreePrivacy){
			PlayerPrefs.SetInt(DataManager.KEY_CHECK_TERM_USE, 1);

			if(m_actionComplete != null){
				m_actionComplete();
			}

			gameObject.SetActive(false);
		}
	}

	public void SetAgreeCallBack(UnityEngine.Events.UnityAction actionComplete)
	{
		m_actionComplete = actionComplete;		
	}
}
