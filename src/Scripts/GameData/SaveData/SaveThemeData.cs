public class SaveThemeData 
{
	public SaveThemeInfoData saveThemeData;
	public SaveStageData[] saveStageDatas;

	public SaveThemeData() { }

	public SaveThemeData(MODE_TYPE mode, int index, TableThemeInfo tableThemeInfo, bool isOpen, bool open)
	{
		saveThemeData = new SaveThemeInfoData();
		saveThemeData.mode = mode;
		saveThemeData.index = index;
		saveThemeData.isOpen = isOpen && open;

		saveStageDatas = new SaveStageData[tableThemeInfo.stages];

		for(int i = 0, max = saveStageDatas.Length; i < max; i++)
		{
			saveStageDatas[i] = new SaveStageData();
			saveStageDatas[i].index = i + 1;
			saveStageDatas[i].isOpen = (i == 0) && saveThemeData.isOpen;
		}
	}
}

public class SaveThemeInfoData 
{
	public MODE_TYPE mode;
	public int index;
	public bool isOpen;
	public bool isClear;

	public SaveThemeInfoData() { }
}

public class SaveStageData 
{
	public int index;
	public bool isOpen;
	public bool isClear;

	public SaveStageData() { }
}
