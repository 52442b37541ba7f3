/*
 * Joins a mission's table row with its saved progress to derive its reward state. GetReward
 * records a claim, may advance the repeat counter, then calls SetRewardType, so both objects must
 * be assigned before either call.
 */
using Newtonsoft.Json;

public class MissionData
{
    public enum REWARD_TYPE
    {
        REWARD_NON,
        REWARD_COMPLETE,
        REWARD_ENABLE,
    }

    public int index;
    public REWARD_TYPE rewardType;

    //save값 스테이지의 기록을 기준으로함.
    public TableMission m_tableMission;
    public SaveMissionItemData m_savedMission;

    public MissionData() { }

    public void SetRewardType()
    {
        //무한모드일땐 개수가 카운트보다 크면 활성
        if (this.index == 7)
        {
            // Index 7 repeats: the target grows with each claim, e.g. count 10 with 2 claims needs
            // 30, and this branch never reports REWARD_COMPLETE.
            rewardType =
                (this.m_savedMission.currentCount >= this.m_tableMission.count * (this.m_savedMission.getRewardCount + 1)) ?
                REWARD_TYPE.REWARD_ENABLE : REWARD_TYPE.REWARD_NON;
        }
        else
        {
            rewardType =
                (this.m_tableMission.count <= this.m_savedMission.currentCount) ?
                (this.m_savedMission.isGetReward == true ?
                 REWARD_TYPE.REWARD_COMPLETE :
                 REWARD_TYPE.REWARD_ENABLE) :
                REWARD_TYPE.REWARD_NON;
        }

    }

    public void GetReward()
    {
        m_savedMission.isGetReward = true;     //보상 받은 상태
        // Only repeatable missions past index 6 raise getRewardCount, which feeds the growing
        // target above.
        if (m_tableMission.repeat == true && index > 6)  //추가 횟수가 있는 miession
        {
            m_savedMission.getRewardCount++;
        }

        SetRewardType();
    }
}
