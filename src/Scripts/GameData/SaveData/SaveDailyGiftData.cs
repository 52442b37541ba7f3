/// <summary>
/// Holds a single saved flag, m_isEnableReward, with no other state.
/// </summary>
public class SaveDailyGiftData 
{
	public bool m_isEnableReward;

	public SaveDailyGiftData() { }
}
