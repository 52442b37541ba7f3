using UnityEngine;

public class SoundManager : MonoSingleTon<SoundManager>
{
	public enum SOUND_BGM_TYPE
	{
		OUT_GAME,
		IN_GAME
	}

	public enum SOUND_UI_TYPE
	{
		OK,
		CANCEL
	}

	public enum SOUND_EFFECT_TYPE
	{
		BLOCK_SELECT,
		BLOCK_PUT_MAP,
		BLOCK_PUT_FAIL,
		BLOCK_CLEAR_EFFECT,
		SLIDER,
		HINT_USE,
		GET_ITEM,
		GET_MYPAGE_ITEM,
		CLEAR_STAGE
	}

	const int BLOCK_SOUND_COUNT = 8;

	AudioSource m_audioBGM;
	AudioSource m_audioEffect;

	SOUND_BGM_TYPE m_bgmType;
	int m_blockSoundIndex;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);

		m_audioBGM = gameObject.AddComponent<AudioSource>();
		m_audioBGM.loop = true;
		m_audioEffect = gameObject.AddComponent<AudioSource>();

		Singleton<DataManager>.Instance.event_change_sound_onoff.AddListener(ChangeOnOff);
	}

	void ChangeOnOff()
	{
		if (!Singleton<DataManager>.Instance.isPlayBGM)
			m_audioBGM.Stop();
		else if (m_audioBGM.clip != null && !m_audioBGM.isPlaying)
			m_audioBGM.Play();

		if (!Singleton<DataManager>.Instance.isPlaySFX)
			m_audioEffect.Stop();
	}

	public void PlayBGM(SOUND_BGM_TYPE type)
	{
		if (m_bgmType == type && m_audioBGM.isPlaying)
			return;

		m_bgmType = type;
		m_audioBGM.clip = Resources.Load<AudioClip>("Sounds/BGM/" + type);

		if (Singleton<DataManager>.Instance.isPlayBGM)
			m_audioBGM.Play();
		else
			m_audioBGM.Stop();
	}

	public void PlayUISound(SOUND_UI_TYPE type)
	{
		PlaySFX(Resources.Load<AudioClip>("Sounds/UI/" + type));
	}

	public void PlayEffectSound(SOUND_EFFECT_TYPE type)
	{
		if (type == SOUND_EFFECT_TYPE.BLOCK_PUT_MAP || type == SOUND_EFFECT_TYPE.BLOCK_CLEAR_EFFECT)
			PlayClearEffectSound(Singleton<DataManager>.Instance.soundType);
		else
			PlaySFX(Resources.Load<AudioClip>("Sounds/Effect/" + type));
	}

	// 블록 소리: 악기의 음을 차례로 연주합니다.
	public void PlayClearEffectSound(SOUND_TYPE type)
	{
		PlaySFX(Resources.Load<AudioClip>(string.Format("Sounds/Instrument/{0}/{1}", type, m_blockSoundIndex)));
		m_blockSoundIndex = (m_blockSoundIndex + 1) % BLOCK_SOUND_COUNT;
	}

	public void ResetBlockSound()
	{
		m_blockSoundIndex = 0;
	}

	void PlaySFX(AudioClip clip)
	{
		if (Singleton<DataManager>.Instance.isPlaySFX)
			m_audioEffect.PlayOneShot(clip);
	}
}
