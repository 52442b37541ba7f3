using UnityEngine;
using UnityEngine.UI;

public class SceneShop : SceneBase
{
	public Button m_btnBack;

	public Button[] m_arrayBtnHint;

	public Text[] m_arrayTextHint;

	public Text[] m_arrayTextHintPrice;

	public Button m_btnRemoveAD;

	public Text m_textRemoveADPrice;

	public Button m_btnShowAD;

	public Text m_textShowADHint;

	public Text m_textHintCount;

	public Text m_textTitle;

	public Text m_textTitleExplain;

	public Text m_textRemoveAD;

	public Text m_textShowAD;

	public override void AndroidBackKey()
	{
		if (UIManager.Instance.m_fade_type != UIManager.FADE_TYPE.NONE)
			return;

		Close();
		base.AndroidBackKey();
	}

	void Awake()
	{
		for (int i = 0; i < m_arrayBtnHint.Length; i++)
		{
			ShopData data = DataManager.Instance.shop.m_listShop[i];
			m_arrayBtnHint[i].onClick.AddListener(() => OnClickBuy(data));
		}

		m_btnRemoveAD.onClick.AddListener(() => OnClickBuy(DataManager.Instance.shop.GetShopDataByType(ShopData.SHOP_TYPE.REMOVE_AD)));
		m_btnShowAD.onClick.AddListener(OnClickShowAD);
		m_btnBack.onClick.AddListener(OnClickBack);
	}

	void OnEnable()
	{
		DataManager.Instance.event_change_languege.AddListener(SetTranslateText);
		DataManager.Instance.event_change_hint.AddListener(SetHintCount);
		SetTranslateText();
		SetHintCount(DataManager.Instance.hint);
		SetData();
		DataManager.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_SHOP);
	}

	void OnDisable()
	{
		DataManager.Instance.event_change_languege.RemoveListener(SetTranslateText);
		DataManager.Instance.event_change_hint.RemoveListener(SetHintCount);
	}

	void Close()
	{
		UIManager.Instance.ShowFadeInOut(0.1f, () => {
			UIManager.Instance.OpenScene(UIManager.Instance.GetPreviousScene);
			UIManager.Instance.CloseScene(this);
		});
	}

	void SetData()
	{
		for (int i = 0; i < m_arrayBtnHint.Length; i++)
		{
			ShopData data = DataManager.Instance.shop.m_listShop[i];
			m_arrayTextHint[i].text = string.Format("x{0}", data.hint);
			m_arrayTextHintPrice[i].text = data.price.ToString();
		}

		m_textRemoveADPrice.text = DataManager.Instance.shop.GetShopDataByType(ShopData.SHOP_TYPE.REMOVE_AD).price.ToString();
		m_btnRemoveAD.gameObject.SetActive(!DataManager.Instance.isRemoveAD);
		m_textShowADHint.text = string.Format("x{0}", DataManager.Instance.shop.GetShopDataByType(ShopData.SHOP_TYPE.SHOW_AD).hint);
	}

	void SetHintCount(int hint)
	{
		m_textHintCount.text = hint.ToString();
	}

	void OnClickBack()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.CANCEL);
		Close();
	}

	void OnClickBuy(ShopData data)
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		if (data.type == ShopData.SHOP_TYPE.HINT)
			InAppManager.Instance.Puchase(data.inappID, () => UIManager.Instance.OpenPopup<PopupBuyHint>());
		else
			InAppManager.Instance.Puchase(data.inappID, SetData);
	}

	void OnClickShowAD()
	{
		SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);

		AdManager.Instance.SetShowResultAction(CallBackShowADResult);
		AdManager.Instance.ShowRewarded();
	}

	void CallBackShowADResult(bool isSuccess)
	{
		if (isSuccess == true)
		{
			DataManager.Instance.AddHint(DataManager.Instance.shop.GetShopDataByType(ShopData.SHOP_TYPE.SHOW_AD).hint);
			DataManager.Instance.mission.ClearVisitPage(DataManager.GameMissionData.MISSION_VISIT_TYPE.VISIT_VIEWADS);
			DataManager.Instance.mypage.AddViewAD();
			UIManager.Instance.OpenPopup<PopupShowADReward>();
		}
	}

	void SetTranslateText()
	{
		m_textTitle.text = Singleton<TranslateManager>.Instance.GetTranslateText("Shop_page1");
		m_textTitleExplain.text = Singleton<TranslateManager>.Instance.GetTranslateText("Shop_page2");
		m_textRemoveAD.text = Singleton<TranslateManager>.Instance.GetTranslateText("Shop_page3");
		m_textShowAD.text = Singleton<TranslateManager>.Instance.GetTranslateText("Shop_page4");
	}
}
