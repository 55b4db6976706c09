using UnityEngine;

/// <summary>
/// One achievement definition. Its index in Achievements.achi is its Id for the "Achi"+index flag.
/// </summary>
[System.Serializable]
public class Achievement
{
    public string infor1; // noi dung truoc
    public string infor2; // noi dung sau
    public string key; // khoa playerpref dung de luu
    public int money; // so money nhan
    public int totalProgress; // muc tieu dat duoc so luong
    
}
