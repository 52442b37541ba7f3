/*
 * Draws one theme entry in a scrolling list and reports clicks on it. SetData stores the theme and
 * a selection callback, then sets the background, status badges, name, difficulty, stage progress
 * and required star count. The button listener is added on enable and removed on disable, so each
 * enable adds it only once. A theme with a pending clear effect plays a sound and an animation,
 * then redraws its badges when the animation ends.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ThemeListItem : Custom_Scrollrect_Item 
{
    public Button m_btnTheme;

    public Image m_imgBackgroud;

    public Transform m_transSlash;

    public ImageNumber m_numCurrentStage;

    public ImageNumber m_numMaxStage;

    public Text m_textName;

    public GameObject m_objOpen;

    public GameObject m_objComplete;
    
    public GameObject m_objLock;

    public GameObject m_objUpdateSoon;

    public ThemeClearEffect m_themeClearEffect; 
    
    public DifficultyStar m_difficultyStar;

    public Sprite m_spriteNoramlBG;

    public Sprite m_spriteLockBG;

    public ImageNumber m_numOpenStarCount;

    private ThemeData m_themeData;

    private UnityAction<ThemeData> m_actionSelectTheme;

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
        m_btnTheme.onClick.AddListener(OnClickTheme);
    }

    private void RemoveButtonEvent()
    {
        m_btnTheme.onClick.RemoveListener(OnClickTheme);
    }

    private void OnClickTheme()
    {
        // The callback is null until SetData runs, so a click before then does nothing.
        if (m_actionSelectTheme != null)
        {
            m_actionSelectTheme(m_themeData);
        }
    }

    public void SetData(ThemeData themeData, UnityAction<ThemeData> actionSelectTheme)
    {
        m_themeData = themeData;
        m_actionSelectTheme = actionSelectTheme;

        SetBackground();
        SetActiveObject();
        SetThemeInfo();
        SetStageInfo();
        SetOpenStarCount();
    }

    private void SetThemeInfo()
    {
        m_textName.text = Singleton<TranslateManager>.Instance.GetTranslateText(m_themeData.themeInfo.translate);
        m_difficultyStar.SetData(m_themeData.themeInfo.difficulty);
    }

    private void SetStageInfo()
    {
        // Unreleased themes skip stage numbers, so those stay at whatever they showed before.
        if(m_themeData.themeInfo.open == false)
            return;

        m_numCurrentStage.SetNumber(m_themeData.GetClearStageCount());
        m_numMaxStage.SetNumber(m_themeData.stages.Length);

        float currentWidth = m_numCurrentStage.GetTotalWitdh();
        // The slash gets a fixed 16-unit slot between the two measured numbers.
        float slashWidth = 16f;
        float maxWidth = m_numMaxStage.GetTotalWitdh();

        float totalWidth = currentWidth + slashWidth + maxWidth;
        
        // The three parts are laid out as one centered row. With widths 30, 16 and 40 (total 86),
        // the current count is centered at -28, the slash at -5 (which reduces to 8 + 30 - 43) and
        // the max count at 23.
        float currentPosition = (currentWidth - totalWidth) / 2f;
        float slashPosition  = (slashWidth - (totalWidth - currentWidth)) / 2f + (totalWidth - currentWidth) / 2f + (currentWidth - totalWidth / 2f);
        float maxPosition = slashPosition +slashWidth / 2f + maxWidth / 2f;

        m_numCurrentStage.transform.localPosition = new Vector3(currentPosition, -20f, 0);
        m_transSlash.localPosition = new Vector3(slashPosition, -20f, 0);
        m_numMaxStage.transform.localPosition = new Vector3(maxPosition, -20f, 0);
    }

    private void SetBackground()
    {
        // The normal background needs the theme both released and unlocked in the save data.
        // Otherwise the lock background is used.
        m_imgBackgroud.sprite = (m_themeData.themeInfo.open && m_themeData.saveData.isOpen) ? m_spriteNoramlBG : m_spriteLockBG;
    }

    private void SetActiveObject()
    {
        // An unreleased theme shows only the update-soon badge, whatever its save data says.
        if (m_themeData.themeInfo.open == false)
        {
            m_objOpen.SetActive(false);
            m_objComplete.SetActive(false);
            m_objLock.SetActive(false);
            m_objUpdateSoon.SetActive(true);
        }
        else if (m_themeData.isShowClearEffect)
        {
            m_objOpen.SetActive(false);
            m_objLock.SetActive(false);
            m_objComplete.SetActive(true);
            m_objUpdateSoon.SetActive(false);
            // The flag is cleared before the animation starts. When the completion callback calls
            // this method again, it then takes the save-data branch instead of replaying the
            // effect.
            m_themeData.isShowClearEffect = false;

            SoundManager.Instance.PlayEffectSound(SoundManager.SOUND_EFFECT_TYPE.GET_ITEM);

            m_themeClearEffect.StartAnimation(()=> {
                SetActiveObject();
            });
        }
        else
        {
            m_objOpen.SetActive((m_themeData.saveData.isClear == false && m_themeData.saveData.isOpen));
            m_objComplete.SetActive(m_themeData.saveData.isClear);
            m_objLock.SetActive((m_themeData.saveData.isClear == false && m_themeData.saveData.isOpen == false));
            m_objUpdateSoon.SetActive(false);

            m_themeClearEffect.StopAnimationState();
        }
    }

    private void SetOpenStarCount()
    {
        m_numOpenStarCount.SetNumber(m_themeData.themeInfo.requiredStar);
    }
}
