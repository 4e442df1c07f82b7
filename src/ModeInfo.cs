/*
 * A lazily created singleton that persists across scene loads and gives access to the mode asset
 * and the selected mode. GetSington builds a "ModeInfoSington" object on the first call. modeDatas
 * loads the ModeData_Init resource on the first read. The selected mode is stored as a PlayerPrefs
 * integer. nowModeData, car position storage and unlock checks all reach their ModeItem through
 * GetModeData, which searches linearly by ModeTye.
 */
using UnityEngine;

public class ModeInfo : MonoBehaviour
{
    private static ModeInfo sington;

    /// <summary>
    /// The object is kept across scene loads, so the same instance and cached asset serve every
    /// scene.
    /// </summary>
    public static ModeInfo GetSington()
    {
        if (sington == null)
        {
            GameObject _g = new GameObject();
            _g.name = "ModeInfoSington";
            DontDestroyOnLoad(_g);
            sington = _g.AddComponent<ModeInfo>();
        }
        return sington;
    }

   
    private ModeData mode_Datas;
    public ModeData modeDatas
    {
        get
        {
            if (mode_Datas == null)
            {
                // The as cast yields null if the resource is missing or is not a ModeData; in that
                // case each later read tries the load again.
                mode_Datas = Resources.Load("ModeData_Init") as ModeData;
            }
            return mode_Datas;
        }
        set
        {
            mode_Datas = value;
        }
    }

    /// <summary>
    /// 当前的模式种类
    /// </summary>
    public ModeTypes nowModeType
    {
        // Maps saved values 0, 1 and 2 to LevelMode, FreeMode1 and FreeMode2. A missing key or any
        // other number gives LevelMode.
        get
        {
            if (PlayerPrefs.GetInt("ModeTypes", 0) == 0)
            {
                return ModeTypes.LevelMode;
            }
            else if (PlayerPrefs.GetInt("ModeTypes", 0) == 1)
            {
                return ModeTypes.FreeMode1;
            }
            else if (PlayerPrefs.GetInt("ModeTypes", 0) == 2)
            {
                return ModeTypes.FreeMode2;
            }
            return ModeTypes.LevelMode;
        }
        // Only these three values are written; any other value leaves the saved mode unchanged.
        set
        {
            if (value == ModeTypes.LevelMode)
                PlayerPrefs.SetInt("ModeTypes", 0);
            if (value == ModeTypes.FreeMode1)
                PlayerPrefs.SetInt("ModeTypes", 1);
            if (value == ModeTypes.FreeMode2)
            PlayerPrefs.SetInt("ModeTypes", 2);
        }
    }

    /// <summary>
    /// 当前的模式的数据
    /// </summary>
    public ModeItem nowModeData
    {
        get
        {
            return GetModeData(nowModeType);
        }
        // Replaces the array slot whose ModeTye matches the current mode, in the loaded asset
        // instance. If no slot matches, nothing changes.
        set
        {
            for (int i = 0; i < modeDatas.modes.Length; i++)
            {
                if (modeDatas.modes[i].ModeTye == nowModeType)
                {
                    modeDatas.modes[i] = value;
                }
            }
        }
    }

    /// <summary>
    /// Returns the first match or null. Callers here read fields from the result, so every mode
    /// type they pass needs an entry in the asset.
    /// </summary>
    public ModeItem GetModeData(ModeTypes _modeType = ModeTypes.FreeMode1)
    {
        for (int i = 0; i < modeDatas.modes.Length; i++)
        {
            if (modeDatas.modes[i].ModeTye == _modeType)
            {
                return modeDatas.modes[i];
            }
        }
        return null;
    }

    //存储当前的玩家模型的位置
    public void StoreCarPosition(Vector3 _position,Vector3 _angle)
    {
        nowModeData.oldPosition = _position;
        nowModeData.oldAngle = _angle;
    }

    public Vector3 oldCarPosition()
    {
        return nowModeData.oldPosition;
    }

    public Vector3 oldCarAngle()
    {
        return nowModeData.oldAngle;
    }

    void Start()
    {

    }

    /// <summary>
    /// 是否解锁自由模式
    /// </summary>
    /// <returns></returns>
    public bool UnlockFreeMode(ModeTypes _modeType = ModeTypes.FreeMode1)
    {
        if (GetModeData(_modeType).unlock)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取当前的训练星星的数量
    /// </summary>
    /// <returns></returns>
    public int NowStarNumber()
    {
        int allstar = 0;
        // Sums nowStars for level indices 0 through 64.
        for (int i = 0; i < 65; i++)
        {
            allstar += Main.Sington().GetNowLevelData(i).nowStars;
        }
        return allstar;
    }
}
