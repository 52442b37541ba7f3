using UnityEngine;

public class SpriteManager : MonoSingleTon<SpriteManager>
{
	const int EMOTION_TEXT_COUNT = 5;
	const int BLOCK_TILE_COUNT = 10;

	public Sprite[] m_arrayEmotionText;
	public Sprite[] m_arraySkin;
	public Sprite[] m_arraySound;
	public Sprite[] m_arrayBlockTile;

	public void Init()
	{
		m_arrayEmotionText = new Sprite[EMOTION_TEXT_COUNT];
		for (int i = 0; i < EMOTION_TEXT_COUNT; i++)
			m_arrayEmotionText[i] = Resources.Load<Sprite>("Sprites/EmotionText/" + i);

		m_arraySkin = new Sprite[(int)SKIN_TYPE.MAX];
		for (int i = 0; i < m_arraySkin.Length; i++)
			m_arraySkin[i] = Resources.Load<Sprite>(string.Format("Sprites/Skin/{0}/icon", (SKIN_TYPE)i));

		var soundDatas = Singleton<DataManager>.Instance.sound.m_arraySoundData;
		m_arraySound = new Sprite[soundDatas.Length];
		for (int i = 0; i < soundDatas.Length; i++)
			m_arraySound[(int)soundDatas[i].m_tableSoundData.sound] = Resources.Load<Sprite>(string.Format("Sprites/Instrument/{0}/icon", soundDatas[i].m_tableSoundData.sound));

		SetBlockTile();
		Singleton<DataManager>.Instance.event_change_skin.AddListener(SetBlockTile);
	}

	void SetBlockTile()
	{
		m_arrayBlockTile = new Sprite[BLOCK_TILE_COUNT];
		for (int i = 0; i < BLOCK_TILE_COUNT; i++)
			m_arrayBlockTile[i] = Resources.Load<Sprite>(string.Format("Sprites/Skin/{0}/tile{1}", Singleton<DataManager>.Instance.skinType, i));
	}
}
