/*
 * Shows the skin colour choices and marks the one currently selected. OnEnable subscribes the
 * title to language changes, wires the buttons, sets the selection markers from
 * DataManager.skinType and fills each SkinItem. OnDisable undoes the subscription and the button
 * wiring, so repeated enables do not add duplicate listeners. A colour click stores the new skin
 * type in DataManager, then refreshes the markers from that stored value rather than from the
 * button pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MyPageSkin : MonoBehaviour 
{
    public Text m_textTitle;
    
    public Button m_btnInfo;

    public Button m_btnBlue;

    public Button m_btnOrange;

    public Button m_btnYellow;

    public Button m_btnGreen;
    
    public Button m_btnViolet;

    public GameObject m_objSelectBlue;

    public GameObject m_objSelectOrange;

    public GameObject m_objSelectYellow;

    public GameObject m_objSelectGreen;

    public GameObject m_objSelectViolet;

    public SkinItem[] m_arraySkinItems;

    private void OnEnable()
    {
		Singleton<DataManager>.Instance.event_change_languege.AddListener(SetTranslateText);
		SetTranslateText();
		
        AddButtonEvent();

        SetSelectSkinIcon();
        SetSkinData();
    }

    private void OnDisable()
    {
        Singleton<DataManager>.Instance.event_change_languege.RemoveListener(SetTranslateText);
        RemoveButtonEvent();
    }

    private void AddButtonEvent()
    {
        // Only these four buttons get listeners here; the same four are removed in
        // RemoveButtonEvent, and the two lists must stay matched.
        m_btnInfo.onClick.AddListener(OnClickInfo);
        m_btnBlue.onClick.AddListener(OnClickBlue);
        m_btnGreen.onClick.AddListener(OnClickGreen);
        m_btnViolet.onClick.AddListener(OnClickViolet);
    }

    private void RemoveButtonEvent()
    {
        m_btnInfo.onClick.RemoveListener(OnClickInfo);
        m_btnBlue.onClick.RemoveListener(OnClickBlue);
        m_btnGreen.onClick.RemoveListener(OnClickGreen);
        m_btnViolet.onClick.RemoveListener(OnClickViolet);
    }

    private void OnClickInfo()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        MonoSingleTon<UIManager>.Instance.OpenPopup<PopupExplainSkin>();
    }

    private void OnClickBlue()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        // The marker refresh reads the skin type back from DataManager, so the marker shows
        // whatever SetSkinType actually stored.
        Singleton<DataManager>.Instance.SetSkinType(SKIN_TYPE.SKYBLUE);
        SetSelectSkinIcon();
    }

    private void OnClickOrange()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        Singleton<DataManager>.Instance.SetSkinType(SKIN_TYPE.ORANGE);
        SetSelectSkinIcon();
    }

    private void OnClickYellow()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        Singleton<DataManager>.Instance.SetSkinType(SKIN_TYPE.YELLOW);
        SetSelectSkinIcon();
    }

    private void OnClickGreen()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        Singleton<DataManager>.Instance.SetSkinType(SKIN_TYPE.GREEN);
        SetSelectSkinIcon();
    }

    private void OnClickViolet()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        Singleton<DataManager>.Instance.SetSkinType(SKIN_TYPE.VIOLET);
        SetSelectSkinIcon();
    }

    private void SetSelectSkinIcon()
    {
        // At most one marker is active, the one equal to the stored skin type; a type outside
        // these five leaves all of them hidden.
        m_objSelectBlue.SetActive(Singleton<DataManager>.Instance.skinType == SKIN_TYPE.SKYBLUE);
        m_objSelectOrange.SetActive(Singleton<DataManager>.Instance.skinType == SKIN_TYPE.ORANGE);
        m_objSelectYellow.SetActive(Singleton<DataManager>.Instance.skinType == SKIN_TYPE.YELLOW);
        m_objSelectGreen.SetActive(Singleton<DataManager>.Instance.skinType == SKIN_TYPE.GREEN);
        m_objSelectViolet.SetActive(Singleton<DataManager>.Instance.skinType == SKIN_TYPE.VIOLET);
    }

    private void SetSkinData()
    {
        // The loop index is cast to SKIN_TYPE, so m_arraySkinItems must be ordered like the enum.
        // A type missing from the dictionary passes null to that item's SetData.
        for (int i = 0, max = m_arraySkinItems.Length; i < max; i++)
        {
            SkinData data = null;

            if (Singleton<DataManager>.Instance.skin.m_dicSkin.ContainsKey((SKIN_TYPE)i))
            {
                data = Singleton<DataManager>.Instance.skin.m_dicSkin[(SKIN_TYPE)i];
            }

            m_arraySkinItems[i].SetData(data);
        }
    }
    
    private void SetTranslateText()
    {
        m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Info26");
    }
}
