/*
 * A scroll row that shows either one in-house ad image or a group of up to four stage buttons. The
 * public SetData picks between the two from the StageListData. Stage entities are created lazily,
 * the first time either path needs them, from a prefab in Resources. They are then reused each
 * time the row is filled again. The ad and stage-group roots are switched on and off opposite to
 * each other. When the ad is shown, its image is scaled to fit a 550 by 126 box with its aspect
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class StageListItem : Custom_Scrollrect_Item 
{
    public Transform m_transItemRoot;

    public Button m_btnAD;

    public Image m_imgInhouse;

    public RectTransform m_rectInHouse;

    private StageListItemEntity[] m_arrayStageItemEntitys;

    private GameBoostInHouseData m_inhouseData;

    private readonly float inhouseWidth = 550f;
    private readonly float inhouseHeight = 126f;

    /// <summary>
    /// The AD listener is added on enable and removed on disable, so reuse of the row never stacks
    /// listeners. The base Custom_Scrollrect_Item hooks still run after this.
    /// </summary>
    protected override void OnEnable()
    {
        AddButtonEvent();

        base.OnEnable();
    }

    protected override void OnDisable()
    {
        RemoveButtonEvent();

        base.OnDisable();
    }
    
    private void AddButtonEvent()
    {
        m_btnAD.onClick.AddListener(OnClickAD);
    }

    private void RemoveButtonEvent()
    {
        m_btnAD.onClick.RemoveListener(OnClickAD);
    }

    private void OnClickAD()
    {
        SoundManager.Instance.PlayUISound(SoundManager.SOUND_UI_TYPE.OK);
        
        // Opens the link of the ad most recently set by SetADData.
        Application.OpenURL(m_inhouseData.adlink);
    }

    private void Create()
    {
        // The four entities match the largest stage group one row can show.
        m_arrayStageItemEntitys = new StageListItemEntity[4];

        GameObject loadItem = Resources.Load<GameObject>("EntityItem/StageListItemEntity");

        for (int i = 0, max = m_arrayStageItemEntitys.Length; i < max; i++)
        {
            StageListItemEntity item = Instantiate(loadItem).GetComponent<StageListItemEntity>();
            item.transform.SetParent(m_transItemRoot);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = Vector3.one;
            m_arrayStageItemEntitys[i] = item;
        }
    }

    private void SetData(int minIndex, int maxIndex, UnityAction<StageData> actionSelectStage)
    {
        if (m_arrayStageItemEntitys == null)
        {
            Create();
        }

        m_btnAD.gameObject.SetActive(false);
        m_transItemRoot.gameObject.SetActive(true);

        for (int i = 0, max = m_arrayStageItemEntitys.Length; i < max; i++)
        {
            // maxIndex is inclusive. With min 4 and max 6, entities 0 to 2 show stages 4, 5 and 6
            // of the selected theme, and entity 3 is hidden.
            if (maxIndex - minIndex < i)
            {
                m_arrayStageItemEntitys[i].gameObject.SetActive(false);
            }
            else
            {
                m_arrayStageItemEntitys[i].gameObject.SetActive(true);
                m_arrayStageItemEntitys[i].SetData(Singleton<DataManager>.Instance.stage.m_selectThemeData.stages[minIndex + i], actionSelectStage);
            }
        }
    }

    public void SetData(SceneStage.StageListData stageListData, UnityAction<StageData> actionSelectStage)
    {
        if (m_arrayStageItemEntitys == null)
        {
            Create();
        }
        
        if (stageListData.isShowAD)
        {
            SetADData(stageListData.inhouseData);
        }
        else
        {
            SetData(stageListData.minStageIndex, stageListData.maxStageIndex, actionSelectStage);
        }
    }

    private void SetADData(GameBoostInHouseData inhouseData)
    {
        m_inhouseData = inhouseData;
        m_imgInhouse.sprite = m_inhouseData.adimgSprite;
        m_rectInHouse.sizeDelta = GetInhouseSize(m_inhouseData.adimgSprite.texture);
        m_btnAD.gameObject.SetActive(true);
        m_transItemRoot.gameObject.SetActive(false);
    }

    private Vector2 GetInhouseSize(Texture2D texture)
    {
        // The aspect ratio is compared with the box's (550/126, about 4.37). A wider image fills
        // the width: 1100x200 becomes 550x100. Otherwise it fills the height: 400x200 becomes
        // 252x126.
        float texture_whRatio = (float)texture.width / (float)texture.height;

        float inhouse_whRatio = inhouseWidth / inhouseHeight;

        if (texture_whRatio > inhouse_whRatio)
        {
            return new Vector2(inhouseWidth, texture.height * (inhouseWidth / texture.width));
        }
        else
        {
            return new Vector2(texture.width * (inhouseHeight / texture.height), inhouseHeight);
        }
    }
}
