using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIManager : MonoSingleTon<UIManager>
{
    public enum FADE_TYPE
    {
        NONE,
        FADE_IN,
        FADE_OUT,
    }

    public FADE_TYPE m_fade_type;

    public Transform m_transScene;

    public Transform m_transPopup;

    public FadeInOut m_fadeInOut;

    private PopupBack m_popupBack;

    private Dictionary<System.Type, SceneBase> m_dicScene = new Dictionary<System.Type, SceneBase>();

    private Dictionary<System.Type, PopupBase> m_dicPopup = new Dictionary<System.Type, PopupBase>();

    private List<PopupBase> m_listPopup = new List<PopupBase>();

    private SceneBase m_currentScene;

    private SceneBase m_previousScene;

    public SceneBase GetPreviousScene
    {
        get { return m_previousScene; }
    }

    public void Init()
    {
        m_popupBack = CreateUI<PopupBack>("UI/Popup/", m_transPopup);
        m_popupBack.gameObject.SetActive(false);
        m_fadeInOut.gameObject.SetActive(false);
    }

    private T CreateUI<T>(string path, Transform parent) where T : Component
    {
        T ui = Instantiate(Resources.Load<GameObject>(path + typeof(T).Name)).GetComponent<T>();
        ui.transform.SetParent(parent);
        ui.transform.localPosition = Vector3.zero;
        ui.transform.localScale = Vector3.one;
        return ui;
    }

    #region SCENE

    public SceneBase GetCachedScene<T>() where T : SceneBase
    {
        SceneBase scene;
        m_dicScene.TryGetValue(typeof(T), out scene);
        return scene;
    }

    public T OpenScene<T>() where T : SceneBase
    {
        T scene = GetCachedScene<T>() as T;
        if (scene == null)
        {
            scene = CreateUI<T>("UI/Scene/", m_transScene);
            m_dicScene.Add(typeof(T), scene);
        }

        OpenScene(scene);
        return scene;
    }

    public void OpenScene(SceneBase scene)
    {
        if (m_currentScene != null && m_currentScene != scene)
        {
            m_previousScene = m_currentScene;
        }

        m_currentScene = scene;
        scene.gameObject.SetActive(true);
    }

    public void CloseScene(SceneBase scene)
    {
        if (scene == m_currentScene)
        {
            m_previousScene = scene;
            m_currentScene = null;
        }

        scene.gameObject.SetActive(false);
    }

    public void CloseCurrentScene()
    {
        if (m_currentScene != null)
        {
            CloseScene(m_currentScene);
        }
    }

    public void OepnSceneClosePreScene<T>(UnityAction onFadeIn = null, UnityAction onFadeOut = null) where T : SceneBase
    {
        ShowFadeInOut(0.1f, () =>
        {
            CloseCurrentScene();
            OpenScene<T>();

            if (onFadeIn != null)
            {
                onFadeIn();
            }
        }, onFadeOut);
    }

    public void OpenLobby()
    {
        if (Singleton<DataManager>.Instance.dailygift.IsEnableDailyGift())
        {
            OpenScene<SceneDailyGifts>();
        }
        else
        {
            OpenScene<SceneLobby>();
        }
    }

    #endregion

    #region POPUP

    public T OpenPopup<T>() where T : PopupBase
    {
        T popup = OpenPopupNotBack<T>();
        SetActivePopupBack(true);
        return popup;
    }

    public T OpenPopupNotBack<T>() where T : PopupBase
    {
        PopupBase popup;
        if (m_dicPopup.TryGetValue(typeof(T), out popup) == false)
        {
            popup = CreateUI<T>("UI/Popup/", m_transPopup);
            m_dicPopup.Add(typeof(T), popup);
        }

        m_listPopup.Remove(popup);
        m_listPopup.Add(popup);

        popup.transform.SetAsLastSibling();
        popup.gameObject.SetActive(true);
        return popup as T;
    }

    public void ClosePopup<T>() where T : PopupBase
    {
        T popup = GetOpenPopup<T>();
        if (popup != null)
        {
            ClosePopup(popup);
        }
    }

    public void ClosePopup(PopupBase popup)
    {
        m_listPopup.Remove(popup);
        popup.gameObject.SetActive(false);

        SetActivePopupBack(m_listPopup.Count > 0);
    }

    public T GetOpenPopup<T>() where T : PopupBase
    {
        return m_listPopup.Find(popup => popup is T) as T;
    }

    public PopupBase GetCurrentOpenPopup()
    {
        return m_listPopup.Count > 0 ? m_listPopup[m_listPopup.Count - 1] : null;
    }

    public void SetActivePopupBack(bool isActive)
    {
        m_popupBack.gameObject.SetActive(isActive);
        m_popupBack.transform.SetAsLastSibling();

        if (m_listPopup.Count > 0)
        {
            GetCurrentOpenPopup().transform.SetAsLastSibling();
        }
    }

    #endregion

    #region FADE

    public void ShowFadeInOut(float fadeTime, UnityAction onFadeIn, UnityAction onFadeOut = null)
    {
        m_fadeInOut.ShowFadeInOut(fadeTime, onFadeIn, onFadeOut);
    }

    public void ShowAdFadeInOut(float fadeTime, UnityAction onFadeIn, UnityAction onFadeOut = null)
    {
        if (AdManager.Instance.IsShowInterstitial())
        {
            AdManager.Instance.ShowInterstitial(() => ShowFadeInOut(fadeTime, onFadeIn, onFadeOut));
        }
        else
        {
            ShowFadeInOut(fadeTime, onFadeIn, onFadeOut);
        }
    }

    #endregion

    public bool AndroidBackKey()
    {
        if (m_listPopup.Count > 0)
        {
            GetCurrentOpenPopup().AndroidBackKey();
            return true;
        }

        if (m_currentScene != null)
        {
            m_currentScene.AndroidBackKey();
            return true;
        }

        return false;
    }
}
