/*
 * Spawns creatures into a fixed set of slots on a timer, saves which slots are filled when the
 * game pauses, and on resume rebuilds them and replays the spawns that would have happened while
 * away. SwarmController waits an interval from GetWaitTime, then calls CreateSelect. CreateSelect
 * draws a rarity, checks per-rarity and screen limits, picks a creature and a slot of the matching
 * type, and either places the creature with an entry motion or pays coins instead. SubRate carries
 * leftover time from the replay into the live loop's next wait, and each slot's isUsed and
 * instance are the shared state every step reads and writes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwarmManager : MonoBehaviour
{
    /// <summary>
    /// When this is true as AllGet runs after Resume, Get is broadcast once and the flag is
    /// cleared.
    /// </summary>
    public static bool bLightModelChange = false;

    [System.Serializable]
    public class SwarmPosData
    {
        public Transform pos;
        /// <summary>
        /// Compared as an int against column 3 of the Creature CSV, so the enum order must match
        /// the values stored there.
        /// </summary>
        public eSwarmType PosType;

        [HideInInspector]
        public bool isUsed;
        [HideInInspector]
        public GetSwarm instance;
    }
    /// <summary>
    /// Underlying values 0, 1 and 2 are what the CSV's column 3 holds; the type also chooses the
    /// off-screen start point in CreateSelect.
    /// </summary>
    public enum eSwarmType
    {
        Land,
        Fly,
        Up,
    }

    [HideInInspector]
    public BatteryManager batteryManager;
    public Main main;

    

    /// <summary>
    /// Handle of the running spawn loop, kept so SwarmControllerStart can stop it before starting a
    /// new one.
    /// </summary>
    IEnumerator SwarmControllerCor;
    
    /// <summary>
    /// Seconds of the next interval already spent during Resume's replay; subtracted from the next
    /// live wait, then reset to 0.
    /// </summary>
    static double SubRate = 0;
    

    /// <summary>
    /// Index order matters: Pause saves one entry per index and Resume restores by the same index.
    /// </summary>
    public List<SwarmPosData> SwarmLandPosList = new List<SwarmPosData>();

    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SwarmControllerStart()
    {
        if(SwarmControllerCor != null)
        {
            StopCoroutine(SwarmControllerCor);
            SwarmControllerCor = null;
        }

        // Stopping the old coroutine first keeps a single loop spawning at a time.
        SwarmControllerCor = this.SwarmController();
        StartCoroutine(SwarmControllerCor);
    }

    IEnumerator SwarmController()
    {
        while (true)
        {
            // During the tutorial the loop idles one frame at a time, without spawning or counting
            // time.
            if(SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() == true)
            {
                yield return null;
                continue;
            }

            int Power = UserManager.userdata.NowPower;

            // The wait is shortened by time carried over from Resume and clamped at 0: a base of
            // 12 with SubRate 5 waits 7, while SubRate 15 waits 0.
            float waitTime = GetWaitTime(Power, main.GetNowFlowOfTime(-1f, -1), main.GetFever()) - (float)SubRate;
            if (waitTime <= 0f)
                waitTime = 0f;
            yield return new WaitForSeconds(waitTime);

            // The carryover applies to one interval only.
            SubRate = 0;
            // An empty battery skips the spawn but the timer keeps cycling.
            if(batteryManager.GetBatteryTime() <= 0f)
            {
                continue;
            }

            // Saves after a failed placement, since that path may have paid out coins.
            if(CreateSelect(Power, true) == false)
            {
                SaveData.Save();
                continue;
            }
        }
    }

    float GetWaitTime(int Power, bool flowOfTime, bool isFever)
    {
        float wait = isFever == true? GameStatusData.FeverCreatureWait : GameStatusData.CreatureWait;
        float timePercent = flowOfTime == true ? GameStatusData.DaytimePercent : GameStatusData.NightPercent;
        // Base wait, chosen by fever, divided by the light power factor and by the day or night
        // factor: base 10, power factor 2 and night factor 0.5 give 10 / 2 / 0.5 = 10 seconds.
        // Power must be a valid index into LightPowerPercent.
        return wait / GameStatusData.LightPowerPercent[Power] / timePercent;
    }

    public void Pause()
    {
        // Builds one entry per slot in slot order, the creature number or 0 for empty, so Resume
        // can rebuild each slot from its index.
        List<int> ResultList = new List<int>();
        for(int i=0; i<SwarmLandPosList.Count; i++)
        {
            if(SwarmLandPosList[i].isUsed == true)
            {
                ResultList.Add(SwarmLandPosList[i].instance.No);
                continue;
            }
            else
            {
                ResultList.Add(0);
                continue;
            }
        }
        SaveData.GetInternalData().SwarmList = ResultList;
        SaveData.Save();
    }
    IEnumerator AllGet()
    {
        // Waits briefly after Resume before broadcasting.
        yield return new WaitForSeconds(0.1f);
        //全部便利だからライト属性変更中は常にGetを送るように。
        if(bLightModelChange == true)
        {
            // BroadcastMessage calls Get on components of this object and all its children;
            // DontRequireReceiver lets objects without that method pass silently.
            this.BroadcastMessage("Get", SendMessageOptions.DontRequireReceiver);
            bLightModelChange = false;
        }
    }

    public void Resume(double Sub)
    {
        // During the tutorial nothing is restored or replayed, and the saved list is left as it
        // was.
        if(SingletonMonoBehaviour<TutorialManager>.Instance.GetisTutorial() == true)
        {
            return;
        }

        List<int> NoList = SaveData.GetInternalData().SwarmList;
        // Saved entries map to slots by index; 0 means empty, and slots that are already filled
        // are left alone. The saved list can't be longer than SwarmLandPosList, since the same
        // index is used on both.
        for (int i = 0; i < NoList.Count; i++)
        {
            if (NoList[i] > 0 && !SwarmLandPosList[i].isUsed)
            {
                string[] StrList = CSVLoad.CSVData["Creature"].GetNoData(NoList[i]);
                GameObject instance = Instantiate(SingletonMonoBehaviour<AssetBundleManager>.Instance.CreaturePrefabGet(NoList[i]));
                instance.transform.SetParent(transform, true);
                GetSwarm Get = instance.GetComponent<GetSwarm>();

                Vector3 PosTypePos = SwarmLandPosList[i].pos.transform.position;
                instance.transform.localPosition = PosTypePos;

                // Restored creatures appear already in place: their position motion is cleared and
                // marked played so no entry motion runs. Jump, SwimJump and Fantasy1 also start in
                // their settled state, with the child motion kept from playing on awake.
                switch(Get.moveType)
                {
                    case GetSwarm.eMoveType.Walk:
                    case GetSwarm.eMoveType.Crawl:
                    case GetSwarm.eMoveType.Fly:
                    case GetSwarm.eMoveType.Dangle:
                    case GetSwarm.eMoveType.Swim:
                    case GetSwarm.eMoveType.Swim2:
                    case GetSwarm.eMoveType.Rolling:
                    case GetSwarm.eMoveType.Rotation:
                    {
                        MotionSetting Setting = instance.GetComponent<MotionSetting>();
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                    break;
                    case GetSwarm.eMoveType.Jump:
                    case GetSwarm.eMoveType.SwimJump:
                    case GetSwarm.eMoveType.Fantasy1:
                    {
                        Get.isStartUp = true;
                        if (Get.ChildMotion)
                        {
                            Get.ChildMotion.bPlayOnAwake = false;
                        }

                        MotionSetting Setting = instance.GetComponent<MotionSetting>();
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                    break;
                }

                SwarmLandPosList[i].isUsed = true;
                SwarmLandPosList[i].instance = Get;

                Get.UsedPosNo = i;
                Get.manager = this;
                // Rarity comes from column 4 of the creature's CSV row.
                Get.Rare = int.Parse(StrList[4]);
                Get.No = NoList[i];
                instance.SetActive(true);
            }
        }

        // The saved slot list is emptied once used, so a later Resume doesn't restore the same
        // creatures twice.
        SaveData.GetInternalData().SwarmList = new List<int>();
        SaveData.Save();


        // The replay starts from the saved battery, day/night and fever state and steps forward
        // one spawn interval at a time until Sub, the elapsed time, runs out.
        float BatteryTime = SaveData.GetInternalData().fBatteryNowTime;

        float time = 0;
        float time_fot = SaveData.GetInternalData().fFlowOfTime;
        bool time_fotVec = SaveData.GetInternalData().bFlowOfTimeVector;
        float feverTime = SaveData.GetInternalData().fFeverTime;

        while (true)
        {
            int Power = UserManager.userdata.NowPower;

            // time holds the previous interval, so the day/night clock advances before each wait;
            // reaching Main.FLOW_OF_TIME flips the direction and restarts the clock from 0.
            time_fot += time;

            if(time_fot >= Main.FLOW_OF_TIME)
            {
                time_fotVec = !time_fotVec;
                time_fot = 0;
            }

            // Fever counts as active while the remaining fever time is positive.
            float waitTime = GetWaitTime(Power, main.GetNowFlowOfTime(time_fot, time_fotVec == true ? (int)Plant_Move.eMoveStat.Right : (int)Plant_Move.eMoveStat.Left), feverTime > 0f ? true : false);
            time = waitTime;
            Sub -= waitTime;
            feverTime -= waitTime;
            // When the elapsed time runs out mid-interval, the part already spent, Sub + waitTime,
            // goes to SubRate: 5 seconds left with a wait of 8 leaves Sub at -3 and adds 5, so the
            // live loop's next wait is 5 shorter.
            if (Sub <= 0f)
            {
                SubRate += Sub + waitTime;
                break;
            }

            // With the battery empty, intervals still use up elapsed time but spawn nothing.
            BatteryTime -= waitTime;
            if(BatteryTime <= 0f)
            {
                continue;
            }
            // bMove false puts each creature straight onto its slot without an entry motion.
            if(CreateSelect(Power, false) == false)
            {
                continue;
            }
        }



        SaveData.Save();

        //resumeに一括処理発動を記述
        StartCoroutine(AllGet());
    }

    public bool CreateSelect(int Power, bool bMove, int ForcedCreatureNo = -1, int ForcedPosNo = -1)
    {
        // A value of -1 in either parameter means not forced.
        bool bForcedCreatureNo = (ForcedCreatureNo == -1) ? false : true;
        bool bForcedPosNo = (ForcedPosNo == -1) ? false : true;

        //抽選　＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
        CSVLoad csv = CSVLoad.CSVData["Creature"];

        // Four weights, one per rarity 0 to 3, from the row for the current light power;
        // Common.Lottery returns the chosen index or -1.
        List<float> PercentList = new List<float>()
        {
            GameStatusData.LightPowerEstablishment[Power, 0],GameStatusData.LightPowerEstablishment[Power, 1],GameStatusData.LightPowerEstablishment[Power, 2],GameStatusData.LightPowerEstablishment[Power, 3],
        };
        int RareResult = -1;
        RareResult = Common.Lottery(PercentList);
        if (RareResult == -1)
        {
            Debug.Log("抽選失敗");
            return false;
        }
        // A forced creature replaces the drawn rarity with its own CSV rarity, but the lottery
        // still runs first and can still fail.
        if (bForcedCreatureNo == true)
        {
            RareResult = int.Parse(csv.GetNoData(ForcedCreatureNo)[4]);
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊




        //使用数調査
        int[] RareCount = new int[4];
        // Counts placed creatures by rarity; slots without an instance, or holding rarity -1, are
        // skipped.
        for (int i = 0; i < SwarmLandPosList.Count; i++)
        {
            if (SwarmLandPosList[i].instance == null)
                continue;
            if (SwarmLandPosList[i].instance.Rare == -1)
                continue;
            RareCount[SwarmLandPosList[i].instance.Rare]++;
        }
        //抽選レアリティ既定数
        if (GameStatusData.RareSpace[RareResult] <= RareCount[RareResult])
        {


            // If that rarity's cap is already met, the spawn turns into its coin value, added to
            // the stored coins and, when the main UI is present, to the on-screen counter.
            int AddCoin = GameStatusData.RareCoin[RareResult];
            UserManager.CoinUp(AddCoin,false);
            GameObject MainUI = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
            if (MainUI.GetComponent<Main_UI>())
            {
                UserManager.userdata.ViewCoin += AddCoin;
                MainUI.GetComponent<Main_UI>().CoinViewUpdate(UserManager.userdata.ViewCoin);
            }
            return false;
        }
        //トータル数調査
        int PosCnt = 0;
        // Number of occupied slots across all types.
        for(int i=0; i<SwarmLandPosList.Count; i++)
        {
            if (SwarmLandPosList[i].isUsed == false)
                continue;
            PosCnt++;
        }
        //既定数を超えているのがコモレアかどうか
        bool bCommonEx = false;
        //画面内の既定数を超えていたらコモンにしかズれない
        if (GameStatusData.ScreenSpace <= PosCnt && RareResult > 0)
        {
            // When the screen total is reached and a non-common rarity was drawn, the new creature
            // may replace a common instead of needing a free slot.
            bCommonEx = true;
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊






        //リストの中から使用可能配置すべき生き物を抽出　＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊
        List<int> CreatureList = new List<int>();
        // Candidates are rows with the drawn rarity whose column 2 equals the current light;
        // column 0 is the creature number.
        for (int i = 0; i < csv.GetRowCount(); i++)
        {
            string[] StrList = csv.GetNoData(i);
            //抽選でえらばれたレアリティと同じ生き物だったら
            if (RareResult == int.Parse(StrList[4]) && UserManager.userdata.NowLight == int.Parse(StrList[2]))
            {
                CreatureList.Add(int.Parse(StrList[0]));
                //反射タイプ持ちで、現在のライトカラーカテゴリと一致したら、カテゴリ追加
                string[] LightField = StrList[5].Split(' ');
                // Column 5 is a space-separated list; if it contains the current light colour, the
                // creature is added a second time, doubling its odds. With A matching and B not,
                // the list is A, A, B and A wins 2 times in 3.
                for (int j = 0; j < LightField.Length; j++)
                {
                    if (int.Parse(LightField[j]) == UserManager.userdata.NowLightColor)
                    {
                        CreatureList.Add(int.Parse(StrList[0]));
                        break;
                    }
                }
            }
        }
        // Random.Range with ints excludes the upper bound, so every entry can be picked; at least
        // one row must match, since the pick indexes the list directly.
        int level = CreatureList[(UnityEngine.Random.Range(0, CreatureList.Count))];
        if (bForcedCreatureNo == true)
        {
            level = ForcedCreatureNo;
        }
        string[] LevelList = csv.GetNoData(level);
        //使用場所のないレベルは出さない
        bool bFreePosEx = false;
        // Column 3 of the creature's row is the slot type it needs; bFreePosEx is whether any slot
        // of that type is empty.
        for(int i=0; i<SwarmLandPosList.Count; i++)
        {
            if(SwarmLandPosList[i].isUsed == false && (int)SwarmLandPosList[i].PosType == int.Parse(LevelList[3]))
            {
                bFreePosEx = true;
            }
        }
        //コモレア調査
        bool bCommonIn = false;
        // bCommonIn is whether a slot of that type holds a rarity-0 creature that can be replaced;
        // without one the replacement route is closed.
        for(int i=0; i<SwarmLandPosList.Count; i++)
        {
            if(SwarmLandPosList[i].isUsed == true && SwarmLandPosList[i].instance && (int)SwarmLandPosList[i].PosType == int.Parse(LevelList[3]) && SwarmLandPosList[i].instance.Rare == 0)
            {
                bCommonIn = true;
            }
        }
        //コモレアが一件もなければ配置できない
        if(bCommonIn == false)
        {
            bCommonEx = false;
        }
        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊






        if (bCommonEx == false && bFreePosEx == false)
        {
            // With no place for it, the creature's rarity is paid in coins as above and failure is
            // returned.
            int AddCoin = GameStatusData.RareCoin[RareResult];
            UserManager.CoinUp(AddCoin,false);
            GameObject MainUI = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
            if (MainUI.GetComponent<Main_UI>())
            {
                UserManager.userdata.ViewCoin += AddCoin;
                MainUI.GetComponent<Main_UI>().CoinViewUpdate(UserManager.userdata.ViewCoin);
            }
            return false;
        }



        //配置場所生成　＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊

        int Where = -1;

        // Eligible slots are those of the required type that are empty or, when replacing is
        // allowed, hold a common; && binds before ||, so the common check applies only with
        // bCommonEx.
        List<int> MinWhereList = new List<int>();

        for (int i = 0; i < SwarmLandPosList.Count; i++)
        {
            if ((int)SwarmLandPosList[i].PosType == int.Parse(LevelList[3]))
            {
                //コモレアを出して、かつ、このPosが既にコモレアを出している場合は飛ばす
                if (SwarmLandPosList[i].isUsed == false || bCommonEx == true && SwarmLandPosList[i].instance.Rare == 0)
                {
                    MinWhereList.Add(i);
                }
            }
        }
        // A forced slot below overrides this random pick without checking its type again.
        Where = MinWhereList[(UnityEngine.Random.Range(0, MinWhereList.Count))];


        if (bForcedPosNo == true)
        {
            Where = ForcedPosNo;
        }

        //すでに配置してあってリストにまだ入っていなければ破壊してコインを適用する
        if (SwarmLandPosList[Where].isUsed == true && SwarmLandPosList[Where].instance)
        {
            // A creature already in the chosen slot is paid out at its own rarity's coin value and
            // destroyed; the slot is reassigned below.
            int AddCoin = GameStatusData.RareCoin[SwarmLandPosList[Where].instance.Rare];
            UserManager.CoinUp(AddCoin,false);
            GameObject MainUI = GameStateManager.GetGameUIInstans(GameStateManager.eGameState.Non);
            if (MainUI.GetComponent<Main_UI>())
            {
                UserManager.userdata.ViewCoin += AddCoin;
                MainUI.GetComponent<Main_UI>().CoinViewUpdate(UserManager.userdata.ViewCoin);
            }
            Destroy(SwarmLandPosList[Where].instance.gameObject);
        }

        //＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊＊







        GameObject instance = Instantiate(SingletonMonoBehaviour<AssetBundleManager>.Instance.CreaturePrefabGet(level));
        // SetParent with true keeps the world position; the lines below then write localPosition
        // from the slots' world positions.
        instance.transform.SetParent(transform, true);

        GetSwarm Get = instance.GetComponent<GetSwarm>();
        Vector3 PosTypePos = SwarmLandPosList[Where].pos.transform.position;

        // The start point is off-screen by slot type: Land starts 3 outward from the slot's x at y
        // -6, Fly at x 10 or -10 by side at y 3.5, and Up above the slot at y 10. A Land slot at x
        // 2 starts at (5, -6, 0).
        switch (SwarmLandPosList[Where].PosType)
        {
            case eSwarmType.Land:
                instance.transform.localPosition = new Vector3(SwarmLandPosList[Where].pos.transform.position.x > 0 ? SwarmLandPosList[Where].pos.transform.position.x + 3f : SwarmLandPosList[Where].pos.transform.position.x - 3f, -6, 0);
                break;
            case eSwarmType.Fly:
                instance.transform.localPosition = new Vector3(SwarmLandPosList[Where].pos.transform.position.x > 0 ? 10 : -10, 3.5f, 0);
                break;
            case eSwarmType.Up:
                instance.transform.localPosition = new Vector3(PosTypePos.x, 10, 0);
                break;
        }




        switch (Get.moveType)
        {
            case GetSwarm.eMoveType.Walk:
            case GetSwarm.eMoveType.Fly:
            case GetSwarm.eMoveType.Dangle:
            case GetSwarm.eMoveType.Swim:
            case GetSwarm.eMoveType.Swim2:
            case GetSwarm.eMoveType.Rotation:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    // With bMove, the last two points of the first position motion become the
                    // slot, so the creature travels there; without it, the creature is placed
                    // directly and its motion is cleared and marked played.
                    if (bMove == true)
                    {
                        Setting.PosMotionDataList[0].Point[2] = PosTypePos;
                        Setting.PosMotionDataList[0].Point[3] = PosTypePos;
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
            case GetSwarm.eMoveType.Crawl:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    if (bMove == true)
                    {
                        // The path is split into equal steps: odd entries advance by baseDis /
                        // (count / 2), with integer division, and even entries hold still. With 4
                        // entries from (5,-6) to (2,0), entry 0 holds at (5,-6), entry 1 moves to
                        // (3.5,-3), entry 2 holds there, and entry 3 reaches (2,0).
                        Vector3 baseDis = new Vector3(PosTypePos.x - instance.transform.localPosition.x,
                             PosTypePos.y - instance.transform.localPosition.y, 0);
                        Vector3 plusDis = instance.transform.localPosition;
                        for (int i = 0; i < Setting.PosMotionDataList.Count; i++)
                        {
                            if (i % 2 == 1)
                            {
                                plusDis += baseDis / (Setting.PosMotionDataList.Count / 2);
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                            else
                            {
                                Setting.PosMotionDataList[i].Point[0] = plusDis;
                                Setting.PosMotionDataList[i].Point[1] = plusDis;
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                        }
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        // Placed directly, it starts in its settled state, and the child motion is
                        // kept from playing on awake.
                        Get.isStartUp = true;
                        if (Get.ChildMotion)
                        {
                            Get.ChildMotion.bPlayOnAwake = false;
                        }
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
            case GetSwarm.eMoveType.Jump:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    if (bMove == true)
                    {
                        // Same stepped path as Crawl.
                        Vector3 baseDis = new Vector3(PosTypePos.x - instance.transform.localPosition.x,
                            PosTypePos.y - instance.transform.localPosition.y, 0);
                        Vector3 plusDis = instance.transform.localPosition;
                        for (int i = 0; i < Setting.PosMotionDataList.Count; i++)
                        {
                            if (i % 2 == 1)
                            {
                                plusDis += baseDis / (Setting.PosMotionDataList.Count / 2);
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                            else
                            {
                                Setting.PosMotionDataList[i].Point[0] = plusDis;
                                Setting.PosMotionDataList[i].Point[1] = plusDis;
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                        }
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        Get.isStartUp = true;
                        if (Get.ChildMotion)
                        {
                            Get.ChildMotion.bPlayOnAwake = false;
                        }
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
            case GetSwarm.eMoveType.SwimJump:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    if (bMove == true)
                    {
                        Vector3 baseDis = new Vector3(PosTypePos.x - instance.transform.localPosition.x,
                            PosTypePos.y - instance.transform.localPosition.y, 0);
                        Vector3 plusDis = instance.transform.localPosition;
                        for (int i = 0; i < Setting.PosMotionDataList.Count; i++)
                        {
                            if (i % 2 == 1)
                            {
                                // Unlike Crawl and Jump, the moving steps here also set Point[1].
                                plusDis += baseDis / (Setting.PosMotionDataList.Count / 2);
                                Setting.PosMotionDataList[i].Point[1] = plusDis;
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                            else
                            {
                                Setting.PosMotionDataList[i].Point[0] = plusDis;
                                Setting.PosMotionDataList[i].Point[1] = plusDis;
                                Setting.PosMotionDataList[i].Point[2] = plusDis;
                                Setting.PosMotionDataList[i].Point[3] = plusDis;
                            }
                        }
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        Get.isStartUp = true;
                        if (Get.ChildMotion)
                        {
                            Get.ChildMotion.bPlayOnAwake = false;
                        }
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
            case GetSwarm.eMoveType.Rolling:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    if (bMove == true)
                    {
                        Setting.PosMotionDataList[0].Point[2] = PosTypePos;
                        Setting.PosMotionDataList[0].Point[3] = PosTypePos;

                        // The first rotation's start angle is -360 or 360 depending on the side
                        // the creature enters from, so the spin direction follows the entry side.
                        if (instance.transform.localPosition.x > 0)
                        {
                            Setting.AngleMotionDataList[0].Point[0].z = -360f;
                        }
                        else
                        {
                            Setting.AngleMotionDataList[0].Point[0].z = 360f;
                        }
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
            case GetSwarm.eMoveType.Fantasy1:
                {
                    MotionSetting Setting = instance.GetComponent<MotionSetting>();
                    if (bMove == true)
                    {
                        Setting.PosMotionDataList[0].Point[2] = PosTypePos;
                        Setting.PosMotionDataList[0].Point[3] = PosTypePos;
                    }
                    else
                    {
                        instance.transform.localPosition = PosTypePos;
                        Get.isStartUp = true;
                        if (Get.ChildMotion)
                        {
                            Get.ChildMotion.bPlayOnAwake = false;
                        }
                        Setting.PosMotionDataList.Clear();
                        Setting.bPlayed_Pos = true;
                    }
                }
                break;
        }

        
        // Slot bookkeeping and the creature's fields are filled in before it is activated;
        // UsedPosNo links the creature back to its slot.
        SwarmLandPosList[Where].isUsed = true;
        SwarmLandPosList[Where].instance = Get;

        Get.UsedPosNo = Where;
        Get.manager = this;
        Get.Rare = RareResult;
        Get.No = level;
        instance.SetActive(true);




        return true;
    }
}
