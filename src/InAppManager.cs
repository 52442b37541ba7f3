using UnityEngine;
using UnityEngine.Purchasing;

public class InAppManager : IStoreListener
{
	private static InAppManager instance;

	public static InAppManager Instance{
		get{ 
			if( instance == null){
				instance = new InAppManager();
			}

			return instance;
		}
	}

	private IStoreController m_storeController;
	private UnityEngine.Events.UnityAction m_actionSuccess;

	public void Init(){
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		foreach(var consume in Singleton<TableManager>.Instance.inapp.m_arrayConsume){
			builder.AddProduct(consume.id, ProductType.Consumable);
		}
		foreach(var nonConsume in Singleton<TableManager>.Instance.inapp.m_arrayNonConsume){
			builder.AddProduct(nonConsume.id, ProductType.NonConsumable);
		}

		UnityPurchasing.Initialize(this, builder);
	}

	public void Puchase(string id, UnityEngine.Events.UnityAction onSuccess){
		m_actionSuccess = onSuccess;
		m_storeController.InitiatePurchase(id);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions){
		m_storeController = controller;
	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e){
		string id = e.purchasedProduct.definition.id;

		foreach(var consume in Singleton<TableManager>.Instance.inapp.m_arrayConsume){
			if(consume.id == id){
				Singleton<DataManager>.Instance.AddHint(consume.hint);
				Singleton<SaveDataManager>.Instance.SaveGameData();
			}
		}

		foreach(var nonConsume in Singleton<TableManager>.Instance.inapp.m_arrayNonConsume){
			if(nonConsume.id == id){
				GiveNonConsume(nonConsume.index);
			}
		}

		if(m_actionSuccess != null){
			m_actionSuccess();
		}
		m_actionSuccess = null;

		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason){
		m_actionSuccess = null;

		Singleton<DataManager>.Instance.m_noticeText = string.Format(Singleton<TranslateManager>.Instance.GetTranslateText("Notice(1)"), reason);
		Singleton<DataManager>.Instance.m_noticeCommonType = NOTICE_COMMOM_TYPE.OK;
		MonoSingleTon<UIManager>.Instance.OpenPopup<PopupCommonNotice>();
	}

	// inapp index 20: remove ads; otherwise the theme or the daily mission that names this inapp index
	private void GiveNonConsume(int inappIndex){
		if(inappIndex == 20){
			Singleton<DataManager>.Instance.SetRemoveAD(true);
			AdManager.Instance.HideBanner();
			return;
		}

		ThemeData theme = Singleton<DataManager>.Instance.stage.GetThemeDataByInAppIndex(inappIndex);
		if(theme != null){
			Singleton<DataManager>.Instance.stage.OpenThemeByPurchase(theme.index);
			return;
		}

		foreach(var mission in Singleton<DataManager>.Instance.dailyMission.m_arrayDailyMissions){
			if(mission.m_arrayDailyMissionStages[0].m_tableData.inapp == inappIndex){
				Singleton<DataManager>.Instance.dailyMission.OpenMissionByPurchase(mission.type);
			}
		}
	}
}
