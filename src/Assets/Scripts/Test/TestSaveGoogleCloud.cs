/*
 * Round-trips SaveGoogleCloudData through a local JSON file using inspector toggles. Saving
 * serializes a freshly built instance to Data/TestGoogleCloudSave.Data under persistentDataPath.
 * Loading reads that file back, deserializes it and calls SetData.
 */
using UnityEngine;

public class TestSaveGoogleCloud : MonoBehaviour
{
    public bool TestSaveData;
    public bool TestLoadData;

    // Update is called once per frame
    void Update()
    {
        if (TestSaveData)
        {
            TestSaveData = false;
            SaveGoogleCloudData saveData = new SaveGoogleCloudData(true);
            string str_save = Newtonsoft.Json.JsonConvert.SerializeObject(saveData);
            FileInOut.WriteFile(string.Format("{0}/Data/TestGoogleCloudSave.Data", Application.persistentDataPath), str_save, false);
        }
        if (TestLoadData)
        {
            TestLoadData = false;
            // Loading expects an earlier save to have written this file.
            string str_save = FileInOut.ReadFile(string.Format("{0}/Data/TestGoogleCloudSave.Data", Application.persistentDataPath), false);
            SaveGoogleCloudData saveData = Newtonsoft.Json.JsonConvert.DeserializeObject<SaveGoogleCloudData>(str_save);
            saveData.SetData();
        }
    }
}
