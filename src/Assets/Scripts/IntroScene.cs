/*
 * Runs the startup scene. It shows a logo that fades out, waits for a terms-of-use agreement when
 * one is needed, then loads three kinds of data in order: JSON tables from Resources into
 * TableManager, saved progress from files under persistentDataPath into SaveDataManager, and game
 * data built from both into DataManager. After that it starts the platform services and loads the
 * "Main" scene. The loading slider fills its first half in nine equal steps, one for each
 * AddSliderValue call across the three load coroutines, and its second half with a timed fill. The
 * order matters: theme saves are built from the theme table, and the SetData calls read both
 * tables and saves.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroScene : MonoBehaviour
{
    /// <summary>
    /// Progress bar shown while LoadData runs; it goes from 0 to 0.5 in load steps, then from 0.5
    /// to 1 over time.
    /// </summary>
    public Slider m_sliderLoading;

    /// <summary>
    /// Number of AddSliderValue steps done so far.
    /// </summary>
    private float m_loadingCurrentValue;
    /// <summary>
    /// Set to 9 in LoadData, which equals the AddSliderValue calls made: five in LoadTableDatas,
    /// three in LoadSaveData and one in LoadGameData.
    /// </summary>
    private float m_loadingMaxValue;

    public Image m_imgLogo;

    public GameObject m_objBackground;
    public GameObject m_objLoading;

    public GameBoostManager m_gameBoostManager;

    /// <summary>
    /// Agreement popup; Awake hides it, and CheckTermOfUse shows it only when it is needed.
    /// </summary>
    public PopupTermsofUse  termofUse;
    /// <summary>
    /// Gate that Start waits on before loading begins; it becomes true either at once or from the
    /// popup's agree callback.
    /// </summary>
    private bool            m_checkTerm = false;

    /// <summary>
    /// Drives the whole load in a fixed order: tables, then saves, then game data, then fixes,
    /// services and login, then the timed fill of the slider.
    /// </summary>
    private IEnumerator LoadData()
    {
        m_loadingMaxValue = 9;

        DataNode.Init(Singleton<TableManager>.Instance);
        DataNode.Init(Singleton<DataManager>.Instance);
        DataNode.Init(Singleton<SaveDataManager>.Instance);

        // Tables must come first, because LoadSavedThemeData loops over the theme table to find
        // which save files to read.
        yield return StartCoroutine(LoadTableDatas());

        yield return StartCoroutine(LoadSaveData());

        // Runs after saves are loaded, since DataManager's SetData calls combine table and save
        // data.
        yield return StartCoroutine(LoadGameData());

        // Comes after LoadGameData because it reads DataManager's skin and mypage data, which
        // SetData fills.
        ChangeWrongData();

        CheckVersion();

        m_gameBoostManager.Init();

        Singleton<DataManager>.Instance.Init();
        GPGSManager.Instance.Init();

        AdManager.Instance.Init();
        InAppManager.Instance.Init();

        Singleton<FlurryAnalyticsManager>.Instance.Init();

        // Google sign-in is tried automatically only when the stored flag is exactly 1; a missing
        // key reads as 0.
        if(PlayerPrefs.GetInt(DataManager.KEY_GOOGLE_LOGIN_ENABLE, 0) == 1)
		{
            GPGSManager.Instance.Login();
		}

        // At this point the slider stands at 9/9/2 = 0.5; this fills the remaining half.
        yield return StartCoroutine(DummySliderValue());
    }

    /// <summary>
    /// One-time correction, guarded by a PlayerPrefs flag. On its first run it sets the mypage
    /// counts for the green and violet skins to 1 if that skin is owned and 0 if not, then saves
    /// mypage. Later runs return at once.
    /// </summary>
    private void ChangeWrongData()
    {
        if(PlayerPrefs.GetInt("CHECK_SKIN_V1.1.4", 0) == 1)
        {
            return;
        }

        // The flag is written before the counts are changed, so the correction runs at most once
        // even if a later line throws.
        PlayerPrefs.SetInt("CHECK_SKIN_V1.1.4", 1);
        // Example: if the green skin's isGet is true, the GET_SKIN_GREEN count becomes 1, whatever
        // value was stored before.
        Singleton<DataManager>.Instance.mypage.GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_GREEN).m_saveMyPageData.count = Singleton<DataManager>.Instance.skin.m_dicSkin[SKIN_TYPE.GREEN].isGet ? 1 : 0;
        Singleton<DataManager>.Instance.mypage.GetMyPageDataByType(MYPAGE_TYPE.GET_SKIN_VIOLET).m_saveMyPageData.count = Singleton<DataManager>.Instance.skin.m_dicSkin[SKIN_TYPE.VIOLET].isGet ? 1 : 0;
        Singleton<SaveDataManager>.Instance.mypage.Save();
    }

    /// <summary>
    /// Stores Application.version under CURRENT_VERSION, writing only when the stored value
    /// differs.
    /// </summary>
    private void CheckVersion()
    {
        if(PlayerPrefs.GetString("CURRENT_VERSION", string.Empty) != Application.version)
        {
            PlayerPrefs.SetString("CURRENT_VERSION", Application.version);
        }
    }

    /// <summary>
    /// Advances the slider by one step within the 0–0.5 range: value = current / 9 / 2. For
    /// example, after 3 steps it is 3/9/2 ≈ 0.167, and after 9 steps it is 0.5. It yields one frame
    /// so the bar redraws.
    /// </summary>
    private IEnumerator AddSliderValue()
    {
        m_loadingCurrentValue++;
        m_sliderLoading.value = m_loadingCurrentValue / m_loadingMaxValue / 2;
        yield return null;
    }

    /// <summary>
    /// Fills the slider from 0.5 to 1 at half of deltaTime per frame, which takes about one second.
    /// It starts at 0.5 rather than at the current value.
    /// </summary>
    private IEnumerator DummySliderValue()
    {
        float dummyTime = 0.5f;

        while(dummyTime <= 1)
        {
            dummyTime += Time.deltaTime / 2;

            m_sliderLoading.value = dummyTime;

            yield return null;
        }

        // The loop stops just past 1, so the value is clamped to exactly 1 at the end.
        m_sliderLoading.value = 1;
    }

    /// <summary>
    /// Builds runtime data in DataManager from the loaded tables and saves. CheckNewDay runs last,
    /// after every part has been set. This counts as one slider step.
    /// </summary>
    private IEnumerator LoadGameData()
    {
        Singleton<DataManager>.Instance.dailygift.SetData();
        Singleton<DataManager>.Instance.SetData();
        Singleton<DataManager>.Instance.stage.SetData();
        Singleton<DataManager>.Instance.dailyMission.SetData();
        Singleton<DataManager>.Instance.mission.SetData();
        Singleton<DataManager>.Instance.skin.SetData();
        Singleton<DataManager>.Instance.sound.SetData();
        Singleton<DataManager>.Instance.mypage.SetData();
        Singleton<DataManager>.Instance.shop.SetData();
        Singleton<DataManager>.Instance.CheckNewDay();

        yield return StartCoroutine(AddSliderValue());
        yield return null;
    }

    /// <summary>
    /// Reads the save files in three groups, with one slider step after each group. Daily mission
    /// and mission saves get a CheckSaveData pass right after they are read.
    /// </summary>
    private IEnumerator LoadSaveData()
    {
        LoadSavedDailyGiftData();
        LoadSavedDailyMissionData();

        yield return StartCoroutine(AddSliderValue());

        LoadSavedThemeData();
        LoadSavedGameInfoData();
        yield return StartCoroutine(AddSliderValue());

        LoadSavedMissionData();
        LoadSavedSkinData();
        LoadSavedSoundData();
        LoadSavedMyPageData();

        yield return StartCoroutine(AddSliderValue());

    }

    #region LoadSaveData

    /// <summary>
    /// Adds one SaveThemeData per row of the theme table, in table order, to the stage save list.
    /// Each comes from theme_{index}.data. When the file is missing or empty, a fresh entry is made
    /// and saved at once; it starts open when requiredStar is 0.
    /// </summary>
    private void LoadSavedThemeData()
    {
        for (int i = 0; i < Singleton<TableManager>.Instance.themeInfo.m_arrayThemeInfo.Length; i++)
        {
            TableThemeInfo tableThemeInfo = Singleton<TableManager>.Instance.themeInfo.m_arrayThemeInfo[i];

            string path =  $"{Application.persistentDataPath}/Data/theme_{ tableThemeInfo.index }.data";
            string json = FileInOut.ReadFile(path, true);

            if(string.IsNullOrEmpty(json))
            {
                // The fourth argument marks a theme as unlocked when it needs no stars.
                Singleton<SaveDataManager>.Instance.stage.saveStageDatas.Add(new SaveThemeData(tableThemeInfo.mode, tableThemeInfo.index, tableThemeInfo, tableThemeInfo.requiredStar == 0, tableThemeInfo.open));
                Singleton<SaveDataManager>.Instance.stage.Save(tableThemeInfo.index);
            }
            else
            {
                SaveThemeData saveThemeData = JsonConvert.DeserializeObject<SaveThemeData>(json);

                // A saved theme that is closed but needs 0 stars is replaced by a fresh default.
                // For example, a theme with requiredStar 0 whose file has isOpen false is rebuilt
                // as open. The rebuilt entry is not saved here.
                if(saveThemeData.saveThemeData.isOpen == false && tableThemeInfo.requiredStar == 0)
                {
                    saveThemeData = new SaveThemeData(tableThemeInfo.mode, tableThemeInfo.index, tableThemeInfo, tableThemeInfo.requiredStar == 0, tableThemeInfo.open);
                }

                Singleton<SaveDataManager>.Instance.stage.saveStageDatas.Add(saveThemeData);
            }
        }
    }

    /// <summary>
    /// A missing or empty game.data gives a default SaveGameData, so saveGameData is set after this
    /// either way.
    /// </summary>
    private void LoadSavedGameInfoData()
    {
        string path = string.Format("{0}/{1}/game.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.saveGameData = new SaveGameData();
        }
        else
        {
            Singleton<SaveDataManager>.Instance.saveGameData = JsonConvert.DeserializeObject<SaveGameData>(json);
        }

    }

    /// <summary>
    /// Same pattern as the game data: an empty read gives a new default object.
    /// </summary>
    private void LoadSavedDailyGiftData()
    {
        string path = string.Format("{0}/{1}/dilayGift.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.dailygift.saveDailyGiftData = new SaveDailyGiftData();
        }
        else
        {
            Singleton<SaveDataManager>.Instance.dailygift.saveDailyGiftData = JsonConvert.DeserializeObject<SaveDailyGiftData>(json);
        }
    }

    private void LoadSavedDailyMissionData()
    {
        string path = $"{Application.persistentDataPath}/Data/dailymission.data";
        string json = FileInOut.ReadFile(path, true);

        if (string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.dailyMission.dailyMission = new SaveDailyMissionData();
        }
        else
        {
            Singleton<SaveDataManager>.Instance.dailyMission.dailyMission = JsonConvert.DeserializeObject<SaveDailyMissionData>(json);
        }

        // Runs whether the data was read or newly created.
        Singleton<SaveDataManager>.Instance.dailyMission.CheckSaveData();
    }

    private void LoadSavedMissionData()
    {
        string path = string.Format("{0}/{1}/mission.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.mission.m_missionData = new SaveMissionData();
        }
        else
        {
            Singleton<SaveDataManager>.Instance.mission.m_missionData = JsonConvert.DeserializeObject<SaveMissionData>(json);
        }

        Singleton<SaveDataManager>.Instance.mission.CheckSaveData();
    }

    /// <summary>
    /// Unlike the loaders above, a missing file leaves m_listSkin as it is rather than replacing
    /// it. CheckSaveData then runs on whatever list is present.
    /// </summary>
    private void LoadSavedSkinData()
    {
        string path = string.Format("{0}/{1}/skin.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (!string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.skin.m_listSkin = JsonConvert.DeserializeObject<System.Collections.Generic.List<SaveSkinData>>(json);
        }

        Singleton<SaveDataManager>.Instance.skin.CheckSaveData();
    }

    /// <summary>
    /// Same pattern as the skin loader, for the sound list.
    /// </summary>
    private void LoadSavedSoundData()
    {
        string path = string.Format("{0}/{1}/sound.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (!string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.sound.m_listSound = JsonConvert.DeserializeObject<System.Collections.Generic.List<SaveSoundData>>(json);
        }

        Singleton<SaveDataManager>.Instance.sound.CheckSaveData();
    }

    /// <summary>
    /// Same pattern again, for the mypage list; ChangeWrongData later reads the data built from it.
    /// </summary>
    private void LoadSavedMyPageData()
    {
        string path = string.Format("{0}/{1}/mypage.data", Application.persistentDataPath, "Data");
        string json = FileInOut.ReadFile(path, true);

        if (!string.IsNullOrEmpty(json))
        {
            Singleton<SaveDataManager>.Instance.mypage.m_listMyPageData = JsonConvert.DeserializeObject<System.Collections.Generic.List<SaveMyPageData>>(json);
        }

        Singleton<SaveDataManager>.Instance.mypage.CheckSaveData();
    }

    #endregion

    #region LoadTableData

    /// <summary>
    /// Deserializes every JSON table from Resources into TableManager, with five slider steps.
    /// Translations load here too, so the dictionaries are filled before any later text lookup.
    /// </summary>
    private IEnumerator LoadTableDatas()
    {

        LoadTableModeData();
        LoadTableThemeInfoData();
        LoadTableDailyGiftData();
        LoadTableDailyMissinInfo();
        LoadTableDailtMission();

        yield return StartCoroutine(AddSliderValue());

        LoadTableInappConsume();
        LoadTableInappNonConsume();

        yield return StartCoroutine(AddSliderValue());

        LoadTableMission();

        yield return StartCoroutine(AddSliderValue());

        LoadTableSKin();
        LoadTableSound();

        yield return StartCoroutine(AddSliderValue());

        LoadTableMyPage();

        LoadPluginSettting();

        LoadTranslateData();

        yield return StartCoroutine(AddSliderValue());
    }

    private void LoadTableModeData()
    {
        // Resources.Load returns null for a missing asset, so a missing table throws here and
        // stops the load coroutine.
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/mode");
        Singleton<TableManager>.Instance.themeInfo.m_arrayMode = JsonConvert.DeserializeObject<TableMode[]>(textAsset.text);
    }

    private void LoadTableThemeInfoData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/theme");
        Singleton<TableManager>.Instance.themeInfo.m_arrayThemeInfo = JsonConvert.DeserializeObject<TableThemeInfo[]>(textAsset.text);

        // Each theme row gets ChangeData right after deserialization, before LoadSavedThemeData
        // builds saves from the rows.
        for(int i = 0, iMax = Singleton<TableManager>.Instance.themeInfo.m_arrayThemeInfo.Length; i < iMax;i++)
        {
            Singleton<TableManager>.Instance.themeInfo.m_arrayThemeInfo[i].ChangeData();
        }
    }

    private void LoadTableDailyGiftData()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/dailygift");
        Singleton<TableManager>.Instance.dailyGift.m_arrayDailyGift = JsonConvert.DeserializeObject<TableDailyGift[]>(textAsset.text);
    }

	private void LoadTableDailtMission()
	{
		TextAsset textAsset = Resources.Load<TextAsset>("Tables/dailymission");
        Singleton<TableManager>.Instance.dailyMission.m_arrayDailyMission = JsonConvert.DeserializeObject<TableDailyMission[]>(textAsset.text);
	}

    private void LoadTableDailyMissinInfo()
	{
        // Reads from the TableCustom folder rather than Tables.
        TextAsset textAsset = Resources.Load<TextAsset>("TableCustom/dailymissioninfo");
        Singleton<TableManager>.Instance.dailyMission.m_arrayDailyMissionInfo = JsonConvert.DeserializeObject<TableDailyMissionInfo[]>(textAsset.text);
	}

    private void LoadTableInappConsume()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/inapp_sonsume");
        Singleton<TableManager>.Instance.inapp.m_arrayConsume = JsonConvert.DeserializeObject<TableInappConsumable[]>(textAsset.text);
    }

    private void LoadTableInappNonConsume()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/inapp_noconsume");
        Singleton<TableManager>.Instance.inapp.m_arrayNonConsume = JsonConvert.DeserializeObject<TableInappNonConsumable[]>(textAsset.text);
    }

    private void LoadTableMission()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/mission");
        Singleton<TableManager>.Instance.mission.m_arrayMission = JsonConvert.DeserializeObject<TableMission[]>(textAsset.text);
    }

    private void LoadTableSKin()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/reward_skin");
        Singleton<TableManager>.Instance.skin.m_arraySkin = JsonConvert.DeserializeObject<TableSkin[]>(textAsset.text);
    }

    private void LoadTableSound()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/reward_sound");
        Singleton<TableManager>.Instance.sound.m_arraySound = JsonConvert.DeserializeObject<TableSound[]>(textAsset.text);
    }

    private void LoadTableMyPage()
    {
        TextAsset textAsset = Resources.Load<TextAsset>("Tables/mypage");
        Singleton<TableManager>.Instance.mypage.m_arrayMyPage = JsonConvert.DeserializeObject<TableMyPage[]>(textAsset.text);
    }

    private void LoadPluginSettting()
    {
        // Stored as an asset reference; it is not parsed as JSON.
        Singleton<TableManager>.Instance.plugin.pluginSetting = Resources.Load<PluginSetting>("Plugin/PluginSetting");
    }

    /// <summary>
    /// Fills fourteen language dictionaries, with each row keyed by its item. Indexer assignment
    /// means a repeated item key overwrites the earlier row instead of throwing.
    /// </summary>
    private void LoadTranslateData()
    {
        string text = Resources.Load<TextAsset>("Tables/translation").text;
        var jsonData = JsonConvert.DeserializeObject<TableLanguageData[]>(text);

        for (int i = 0, iMax = jsonData.Length; i < iMax; i++)
        {
            Singleton<TranslateManager>.Instance.dic_korean[jsonData[i].item] = jsonData[i].KR;
            Singleton<TranslateManager>.Instance.dic_english[jsonData[i].item] = jsonData[i].US;
            Singleton<TranslateManager>.Instance.dic_japanese[jsonData[i].item] = jsonData[i].JP;
            Singleton<TranslateManager>.Instance.dic_french[jsonData[i].item] = jsonData[i].FR;
            Singleton<TranslateManager>.Instance.dic_russian[jsonData[i].item] = jsonData[i].RU;
            Singleton<TranslateManager>.Instance.dic_portuguese[jsonData[i].item] = jsonData[i].PT;
            Singleton<TranslateManager>.Instance.dic_german[jsonData[i].item] = jsonData[i].DE;
            Singleton<TranslateManager>.Instance.dic_spanish[jsonData[i].item] = jsonData[i].ES;
            Singleton<TranslateManager>.Instance.dic_thai[jsonData[i].item] = jsonData[i].TH;
            Singleton<TranslateManager>.Instance.dic_italian[jsonData[i].item] = jsonData[i].IT;
            Singleton<TranslateManager>.Instance.dic_indonesio[jsonData[i].item] = jsonData[i].ID;
            Singleton<TranslateManager>.Instance.dic_vietnamese[jsonData[i].item] = jsonData[i].VN;
            Singleton<TranslateManager>.Instance.dic_simpleChinese[jsonData[i].item] = jsonData[i].SC;
            Singleton<TranslateManager>.Instance.dic_traditionChinese[jsonData[i].item] = jsonData[i].TC;
        }
    }

    #endregion


    /// <summary>
    /// Hides the terms popup before the first frame and sizes the logo to the screen's aspect
    /// ratio.
    /// </summary>
    private void Awake()
    {
        termofUse.gameObject.SetActive(false);
        SetLogoSize();
    }

    /// <summary>
    /// Runs as a coroutine: logo, then background, then the terms gate, then the loading UI and
    /// LoadData, then the scene change. The loading and background objects stay hidden while the
    /// logo shows.
    /// </summary>
    private IEnumerator Start()
    {
        m_objLoading.SetActive(false);
        m_objBackground.SetActive(false);

        yield return StartCoroutine(ShowLogo());

        m_objBackground.SetActive(true);

        CheckTermOfUse();
        // Holds here every frame until m_checkTerm is true.
        yield return new WaitUntil(() => m_checkTerm);

        m_objLoading.SetActive(true);
        yield return StartCoroutine(LoadData());


        // Reached only after LoadData has finished.
        SceneManager.LoadScene("Main");
    }

    #region ShowLogo

    /// <summary>
    /// Holds the logo fully opaque for 2 seconds, then fades its alpha from 1 to 0. Time advances
    /// at double deltaTime, so the fade takes about 0.5 seconds.
    /// </summary>
    private IEnumerator ShowLogo()
    {
        m_imgLogo.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(2);

        float fadetTime = 0;

        while (fadetTime <= 1)
        {
            fadetTime += Time.deltaTime * 2;
            m_imgLogo.color = Color.Lerp(Color.white, new Color(1, 1, 1, 0), fadetTime);
            yield return null;
        }
    }

    /// <summary>
    /// Scales the logo from a 720x1280 base so it covers any aspect ratio. Screens wider than 9:16
    /// widen it; taller ones lengthen it.
    /// </summary>
    private void SetLogoSize()
    {
        float currentRatio = (float)Screen.height / (float)Screen.width;
        float fixedRatio = 16.0f / 9.0f;

        // Example: 1536x2048 gives a ratio of 1.333, and 1.333/1.778 = 0.75, so the size is
        // 960x1280. 1080x2340 gives 2.167, and 2.167/1.778 ≈ 1.219, so the size is 720x1560. A
        // 9:16 screen stays at 720x1280.
        if (currentRatio < fixedRatio)
        {
            m_imgLogo.GetComponent<RectTransform>().sizeDelta = new Vector2(720 / (currentRatio / fixedRatio), 1280);
        }
        else
        {
            m_imgLogo.GetComponent<RectTransform>().sizeDelta = new Vector2(720, 1280 * (currentRatio / fixedRatio));
        }

    }

    #endregion

    /// <summary>
    /// The popup is shown only when the terms key is still 0 and the system language is Korean. In
    /// every other case the key is written as 1 and loading goes on at once, so such users never
    /// see the popup later.
    /// </summary>
    private void CheckTermOfUse()
    {
        if(PlayerPrefs.GetInt(DataManager.KEY_CHECK_TERM_USE, 0) == 0
              && Application.systemLanguage == SystemLanguage.Korean )
        {
            termofUse.gameObject.SetActive(true);
            termofUse.SetAgreeCallBack(
                delegate() {
                    m_checkTerm = true;
                }
                );
            // Stays false until the popup's agree callback sets it, which keeps Start waiting.
            m_checkTerm = false;
        }
        else
        {
            PlayerPrefs.SetInt(DataManager.KEY_CHECK_TERM_USE, 1); 
            m_checkTerm = true;
        }        
    }
}
