/*
 * Keeps the player's lasting progress in memory and writes every change to PlayerPrefs at once:
 * coins, play and reward-video counts, which of ten weapon types are unlocked, and the selected
 * weapon. Awake loads saved values if the "DoneInit" key exists; otherwise it writes defaults and
 * sets that key. Scene code records screen changes through nextScene, and the Escape handling in
 * Update reads them to choose between going back to the select screen and quitting. The two
 * counters feed Play Games achievement checks, and an achievement alert hides the ad banner for
 * ten seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BM_GameManager : MonoBehaviour
{
    /// <summary>
    /// Cached singleton, filled lazily by Instance.
    /// </summary>
    static BM_GameManager instance = null;
    
    private int _coin = 0;
    private int _playCount = 0;
    private int _playReWardCount = 0;
    /// <summary>
    /// True only during _delayUpdate's ten-second window. Other code reads it through
    /// ActiveAhieveAlame.
    /// </summary>
    private bool _activeAhieveAlame = false;
    /// <summary>
    /// Unlock state per item type: 1 means unlocked and 0 means locked. InitData or LoadData fills
    /// it once with all ten types.
    /// </summary>
    private Dictionary<ItemType, int> _items = new Dictionary<ItemType, int>();

    private SceneState _previousScreen;
    private SceneState _currentScreen;
    private ItemType _selectedItem;

    public int Coin { get { return _coin; } }
    public SceneState PreviousScreen { get { return _previousScreen; } }
    public SceneState CurrentScreen { get { return _currentScreen; } }
    public ItemType SelectedItem { get { return _selectedItem; } }
    public bool ActiveAhieveAlame { get { return _activeAhieveAlame; } }
    
    /// <summary>
    /// Returns the cached instance, else the first BM_GameManager found in the loaded scenes, else
    /// a new GameObject carrying one. A created component runs Awake during AddComponent, so its
    /// data is loaded before it is returned.
    /// </summary>
    public static BM_GameManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType(typeof(BM_GameManager)) as BM_GameManager;

                if (!instance)
                {
                    var container = new GameObject();
                    container.name = "BM_GameManager";
                    instance = container.AddComponent(typeof(BM_GameManager)) as BM_GameManager;
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        GPGS_Manager.InitializeGPGS();
        GPGS_Manager.LoginGPGS();
        Application.targetFrameRate = 60;

        // Only InitData writes "DoneInit", so its presence means every other key has been saved at
        // least once.
        if (PlayerPrefs.HasKey("DoneInit"))
            LoadData();
        else
            InitData();

        InputAdsId.instance.InitAds();
        
        // Keeps this object across scene loads, so the in-memory state and the screen history
        // survive LoadScene calls.
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
        BM_SoundManager.Instance.Play("BackGround", true);
    }

    private void Update() 
    {
        // ( 게임씬 / 상점 ) 
        if (Input.GetKeyUp(KeyCode.Escape))   
        {
            // Game scenes and the shop go back to the select scene. The screen history is updated
            // before the loading scene starts.
            if (_currentScreen.Equals(SceneState.Game1) || _currentScreen.Equals(SceneState.Game2) || 
                _currentScreen.Equals(SceneState.Game3) || _currentScreen.Equals(SceneState.Shop))
            {
                nextScene(SceneState.SelectScene);
                LoadingScene.LoadScene();
            }
            else if (_currentScreen.Equals(SceneState.SelectScene) || _currentScreen.Equals(SceneState.Title))               
            {                 
                // (셀렉트 씬 / 타이틀 씬)                  
                Application.Quit();                 
            }             
        }
    }

    /// <summary>
    /// Runs only on first launch. The fields still hold their zero defaults, so coins and counters
    /// are saved as 0. Dagger (index 0) starts unlocked, the other nine start locked, and the
    /// selection is saved as the enum's zero value.
    /// </summary>
    void InitData()
    {
        // 최초 실행이라면
        PlayerPrefs.SetInt("DoneInit", 1);
        PlayerPrefs.SetInt("Coin", _coin);
        PlayerPrefs.SetInt("PlayCount", _playCount);
        PlayerPrefs.SetInt("PlayReWardCount", _playReWardCount);
        
        // 10 = 최대 개수 
        for(int i = 0; i < 10; i++)
        {
            if (i.Equals(0))
                _items.Add(_ItemTypeAt(i), 1);
            else
                _items.Add(_ItemTypeAt(i), 0);

            // Casting i directly works because _ItemTypeAt maps 0 to 9 in enum order, so both
            // indices give the same key.
            PlayerPrefs.SetInt(_ItemTypeAt(i).ToString(), _items[(ItemType)i]);
        }


        PlayerPrefs.SetInt("SelectItem", (int)_selectedItem);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Reads back the keys that InitData wrote. GetInt returns 0 for a missing key, so a missing
    /// item key loads as locked.
    /// </summary>
    void LoadData()
    {
        _coin = PlayerPrefs.GetInt("Coin");
        _playCount = PlayerPrefs.GetInt("PlayCount");
        _playReWardCount = PlayerPrefs.GetInt("PlayReWardCount");
        

        // 10 = 최대 개수 
        for (int i = 0; i < 10; i++)
        {
            ItemType type = _ItemTypeAt(i);
            int value = PlayerPrefs.GetInt(type.ToString());
            _items.Add(type, value);
        }

        // The saved number goes through _ItemTypeAt, so any value outside 0–9 loads as Dagger.
        _selectedItem = _ItemTypeAt(PlayerPrefs.GetInt("SelectItem"));
    }

    /// <summary>
    /// Maps a save index from 0 to 9 to an item type. Any other index falls back to Dagger.
    /// </summary>
    ItemType _ItemTypeAt(int i)
    {
        switch (i)
        {
            case 0: return ItemType.Dagger; 
            case 1: return ItemType.Axe;    
            case 2: return ItemType.Awl;    
            case 3: return ItemType.Chinese_knife;
            case 4: return ItemType.Cutter_knife;
            case 5: return ItemType.Galgori;
            case 6: return ItemType.Japanese_blade;
            case 7: return ItemType.Living_knife;
            case 8: return ItemType.Mc_knife;
            case 9: return ItemType.Throw_knife;
            default: return ItemType.Dagger;
        }
    }

    /// <summary>
    /// Each call adds one play, saves it at once and passes the new total to the stage-clear
    /// achievement check.
    /// </summary>
    public void PlayCount()
    {
        _playCount++;

        PlayerPrefs.SetInt("PlayCount", _playCount);
        PlayerPrefs.Save();

        // 스테이즈 클리어 당 업적 확인
        GPGS_Manager.UnlockAchievementStageClear(_playCount);
    }

    /// <summary>
    /// Follows the same pattern as PlayCount, but for reward-video views and the watch-video
    /// achievement.
    /// </summary>
    public void PlayReWardCount()
    {
        _playReWardCount++;

        PlayerPrefs.SetInt("PlayReWardCount", _playReWardCount);
        PlayerPrefs.Save();

        // 리워드 비디오 시청 당 업적 확인
        GPGS_Manager.UnlockAchievementWatchVideo(_playReWardCount);
    }

    /// <summary>
    /// Saved to PlayerPrefs as IncreaseCoin does, so a reward survives a restart.
    /// </summary>
    public void GetReWardPoint(int point)
    {
        _coin += point;

        PlayerPrefs.SetInt("Coin", _coin);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Returns the stored 1 or 0. A type missing from _items makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public int UnlockedType(ItemType itemType)
    {
        // 1개 였던, 0개 였던 상관 없이 리턴 값을 줌
        return _items[itemType];
    }

    /// <summary>
    /// Unlocking also selects the item. The unlock flag and the selection are written together and
    /// saved in one Save call.
    /// </summary>
    public void UnlockType(ItemType itemType)
    {
        _items[itemType] = 1;

        PlayerPrefs.SetInt(itemType.ToString(), _items[itemType]);

        _selectedItem = itemType;
        PlayerPrefs.SetInt("SelectItem", (int)_selectedItem);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// For an unlocked item this also makes it the selection, writing prefs only when the selection
    /// actually changes. A locked item leaves the selection untouched and returns false.
    /// </summary>
    public bool CheckItemUnlock(ItemType itemType)
    {
        if (_items[itemType].Equals(1))
        {
            if (!_selectedItem.Equals(itemType))
            {
                _selectedItem = itemType;
                PlayerPrefs.SetInt("SelectItem", (int)_selectedItem);
                PlayerPrefs.Save();
            }
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Read-only counterpart of CheckItemUnlock: it never changes the selection.
    /// </summary>
    public bool CheckItemUnlocked(ItemType itemType)
    {
        if (_items[itemType].Equals(1))
            return true;
        else
            return false;
    }


    /// <summary>
    /// Only records the history. Loading the scene is left to the caller.
    /// </summary>
    public void nextScene(SceneState sceneState)
    {
        _previousScreen = _currentScreen;
        _currentScreen = sceneState;
    }
    
    public void IncreaseCoin(int Point)
    {
        _coin += Point;

        PlayerPrefs.SetInt("Coin", _coin);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Spends only when the balance covers the price. With 150 coins, a price of 200 gives -50, so
    /// nothing changes and false is returned. A price of 150 leaves 0 and returns true.
    /// </summary>
    public bool BuyItem(int _value)
    {
        if(_coin - _value >= 0)
        {
            _coin -= _value;

            PlayerPrefs.SetInt("Coin", _coin);

            PlayerPrefs.Save();

            return true;
        }
        else
            return false;
    }

    // 업적 달성 되었을 때 배너 이미지 등장
    public void ActiveAchieveAlame()
    {
        // Started by name, so StopCoroutine can refer to it by the same string.
        StartCoroutine("_delayUpdate");
    }

    /// <summary>
    /// Raises the alert flag and hides the ad banner for ten seconds, then restores both.
    /// </summary>
    IEnumerator _delayUpdate()
    {
        _activeAhieveAlame = true;
        AdsManager.instance.HideBanner();

        yield return new WaitForSeconds(10);

        _activeAhieveAlame = false;
        AdsManager.instance.ShowBanner();

        StopCoroutine("_delayUpdate");
    }
}
