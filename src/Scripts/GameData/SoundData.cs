/// <summary>
/// Pairs a sound entry with its saved and table data plus an effect flag.
/// </summary>
public class SoundData {

	public int index;

	public bool isShowGetEffect;

	public SaveSoundData m_saveSoundData;
	public TableSound m_tableSoundData;
}
