/*
 * Runs a timed swipe puzzle on an n×n grid of MoveCell objects, where LevelChangeModel.GetModel1()
 * gives n as 2, 3 or 4. Start builds two stacked grids, the current one and the next one, plus two
 * number prompts. Update then drives a GAME_STATE machine: GameStateInit draws a target number for
 * each grid from Util.GetResultForObj and waits for the first swipe. A swipe that starts inside
 * the grid gets a sum from Util.GetSum, hands the cells to LogicMoveCell and compares the sum with
 * iResultNow, giving RIGHT or ERROR. Both outcomes call ChangeMoveCell, which moves the next grid,
 * prompt and target into the current slots and builds a fresh next set; RIGHT scores and resumes
 * PLAY, while ERROR ends the game, as does the countdown reaching zero.
 */
using UnityEngine;

public class ZanSchemaMain : MonoBehaviour {

    /// <summary>
    /// 音效管理，3个模式通用
    /// </summary>
    public GameObject                   obj_AudiosManage;

    #region // 3种模式
    /// <summary>
    /// Each value stands for a grid side length, as Start maps them: MODEL2 is 2×2, MODEL3 is 3×3
    /// and MODEL4 is 4×4.
    /// </summary>
    public enum GAME_MODEL1 : int
    {
        MODEL2,
        MODEL3,
        MODEL4,
    }
    /// <summary>
    /// Read only by ChangeMoveCell; every other method switches on LevelChangeModel.GetModel1()
    /// directly.
    /// </summary>
    public GAME_MODEL1                  gameModel1 = GAME_MODEL1.MODEL2;

    public GameObject                   obj_Model2Panel;
    public GameObject                   obj_Model3Panel;
    public GameObject                   obj_Model4Panel;
    /// <summary>
    /// 数字通用
    /// </summary>
    public GameObject                   obj_DigitalPrompt;
    /// <summary>
    /// Shows the current target, iResultNow, while the Next prompt shows iResultNext;
    /// ChangeMoveCell destroys the current prompt, promotes the next one and spawns a new next
    /// prompt at (-260, 410, -1).
    /// </summary>
    private GameObject                  obj_DigitalPromptNow;
    private GameObject                  obj_DigitalPromptNext;
    /// <summary>
    /// Counts grid swaps. The current grid is painted with index % 4 and the next grid with (index
    /// + 1) % 4, so after ChangeMoveCell increments it the promoted grid already matches; for
    /// example, index 5 paints current cells 1 and next cells 2.
    /// </summary>
    private int                         iMoveCellBgIndex = 0;

    // 方块选择
    public GameObject                   obj_MoveCell;
    // 方块数组，当前和后面（二维数组{x, y}，索引表示面的MoveCell物体）模式2大概分布：{0, 0} {1, 0} {0, 1} {1, 1}
    private GameObject[,]               objArrayMatrixNow = new GameObject[4, 4];
    /// <summary>
    /// Both grids are sized for the largest mode, so 2×2 and 3×3 use only the top-left n×n slots
    /// and leave the rest null. The first index sets a cell's x position and the second its y
    /// position.
    /// </summary>
    private GameObject[,]               objArrayMatrixNext = new GameObject[4, 4];
    // 方块结果数组，当前 和后 面（一维数组，索引表示面的MoveCell物体）模式2大概分布：0 1 2 3（下标代表从里面到外面编码1）
    private int[]                       iArrayResultNow = new int[16];
    /// <summary>
    /// Filled by Util.GetResultForObj; targets are drawn only from the first 2n entries (4, 6 or
    /// 8), and ChangeMoveCell copies all 16 slots from Next to Now.
    /// </summary>
    private int[]                       iArrayResultNext = new int[16];
    #endregion

    #region // 游戏相关
    /// <summary>
    /// Spawned at (28, 350, -5) on each wrong swipe; the instance is not kept.
    /// </summary>
    public GameObject                   obj_WrongIcon;

    /// <summary>
    /// INIT runs once to set up targets, then WAIT_MOVE holds with the clock stopped until a swipe.
    /// RIGHT and ERROR each last one Update: RIGHT returns to PLAY through ChangeStateToPlay, and
    /// ERROR goes to GAME_OVER, which publishes the results once and parks in HOLD_ACTION.
    /// </summary>
    private enum GAME_STATE : int
    {
        INIT,
        WAIT_MOVE,
        PLAY,
        GAME_OVER,
        RIGHT,                      // 选对
        ERROR,                      // 错误
        HOLD_ACTION,                // 确保玩的过程，不操作手机修改状态
    }
    private GAME_STATE                  gameState = GAME_STATE.INIT;
    /// <summary>
    /// fAllTime is the full round length and fRemainingTime counts down from it, but only in PLAY;
    /// their ratio feeds the time bonus and the progress bar.
    /// </summary>
    private float                       fAllTime;
    private float                       fRemainingTime;
    private int                         iScore = 0;
    private int                         iRight = 0;         // 答对数
    private int                         iWrong = 0;         // 错误数
    /// <summary>
    /// Best combo reached, passed to LevelChangeGameOver when the game ends.
    /// </summary>
    private int                         iHighestDoubleHit = 0;
    private int                         iDoubleHit = 0;     // 连击数
    private float                       fDoubleHitLastTime = 0f; // 上一次连续命中的时间
    /// <summary>
    /// GameStateInit sets this to half the round length, 22.5 s with 45 s rounds; a correct swipe
    /// within this many seconds of the previous one keeps the combo going.
    /// </summary>
    private float                       fDoubleHitSpacingTime;  // 间隔时间
    /// <summary>
    /// Target numbers for the current and next grid, each one entry of the matching results array
    /// picked at random.
    /// </summary>
    private int                         iResultNow;
    private int                         iResultNext;

    #endregion
    #region // ui
    public GameObject                   obj_ShowScoreText;
    public GameObject                   obj_ShowTimeText;
    // 剩余时间进度 progress bar
    public GameObject                   obj_ProgressBar;

    /// <summary>
    /// Hidden by the first finger-0 swipe made in WAIT_MOVE or PLAY, whether or not it lands in the
    /// grid.
    /// </summary>
    public GameObject                   obj_StartPrompt;
    public GameObject                   obj_GameOver;
    #endregion

    /// <summary>
    /// Round length in seconds per mode; GameStateInit also halves it for the combo window.
    /// </summary>
    private static float MODEL2_TIME = 45f;
    private static float MODEL3_TIME = 45f;
    private static float MODEL4_TIME = 45f;

    /// <summary>
    /// Reads the mode, shows its panel and builds both grids at the same x, y: the current grid at
    /// z -3.1 and the next one at z -2. Cell spacing and scale shrink as n grows, from 275.5 at
    /// scale 1 to about 203 at 0.708 and about 150 at 0.524. For example, 2×2 cell {1, 1} lands at
    /// (138.5, -222.5).
    /// </summary>
    void Start()
    {
        int gamePattern = LevelChangeModel.GetModel1();
        // Values other than 2, 3 or 4 match no case, which leaves gameModel1 at MODEL2 with no
        // panel shown.
        switch(gamePattern)
        {
            case 2:
                gameModel1 = GAME_MODEL1.MODEL2;
                obj_Model2Panel.SetActive(true);
                break;
            case 3:
                gameModel1 = GAME_MODEL1.MODEL3;
                obj_Model3Panel.SetActive(true);
                break;
            case 4:
                gameModel1 = GAME_MODEL1.MODEL4;
                obj_Model4Panel.SetActive(true);
                break;
        }

        // Both prompts start at the same spot with no digit; GameStateInit sets their digits later
        // and lifts the current one.
        obj_DigitalPromptNow = Instantiate(obj_DigitalPrompt, new Vector3(-260, 410, -1), Quaternion.identity) as GameObject;
        obj_DigitalPromptNext = Instantiate(obj_DigitalPrompt, new Vector3(-260, 410, -1), Quaternion.identity) as GameObject;
        switch (gameModel1)
        {
            // 实例化2*2矩阵出来 -_-||
            case GAME_MODEL1.MODEL2:
                for (int i = 0; i < 2; i++) {
                    for (int j = 0; j < 2; j++) {
                        // iMoveCellBgIndex is still 0 here, so current cells get background 0 and
                        // next cells background 1.
                        int iBgNow = iMoveCellBgIndex % 4;
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -2), Quaternion.identity) as GameObject;
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(iBgNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                    }
                }
                break;
            case GAME_MODEL1.MODEL3:
                for (int i = 0; i < 3; i++) {
                    for (int j = 0; j < 3; j++) {
                        int iBgNow = iMoveCellBgIndex % 4;
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -2), Quaternion.identity) as GameObject;
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1);
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1);
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(iBgNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                    }
                }
                break;
            case GAME_MODEL1.MODEL4:
                for (int i = 0; i < 4; i++) {
                    for (int j = 0; j < 4; j++) {
                        int iBgNow = iMoveCellBgIndex % 4;
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-227.5f + 151 * i, 138 - 150 * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-227.5f + 151 * i, 138 - 150 * j, -2), Quaternion.identity) as GameObject;
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1);
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1);
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(iBgNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                    }
                }
                break;
        }        
    }

    /// <summary>
    /// Subscribes the four gesture handlers; OnDisable removes the same four, so a disabled or
    /// destroyed object stops receiving FingerGestures events.
    /// </summary>
    void OnEnable ()
    {
        FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
        FingerGestures.OnFingerSwipe += OnFingerSwipe;
    }

    void OnDisable ()
    {
        FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
    }

    void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
    }

    void OnFingerDragEnd (int fingerIndex, Vector2 fingerPos)
    {
    }

    /// <summary>
    /// While waiting or playing, paints the cell under finger 0 with the next grid's background,
    /// marking the cell a swipe would start from. Cells the finger has already passed keep that
    /// paint until ResumeMoveCell or LogicMoveCell repaints the grid.
    /// </summary>
    void OnFingerDragMove (int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        if (gameState != GAME_STATE.WAIT_MOVE && gameState != GAME_STATE.PLAY) {
            return;
        }
        // 拖拽时，对应的方块高亮
        if (fingerIndex == 0) {

            // The mode is read again from LevelChangeModel here; GetPointCell is only called after
            // isInMoveCell accepts the position.
            int gamePattern = LevelChangeModel.GetModel1();
            switch (gamePattern) {
                case 2:
                    if (Util.isInMoveCell(fingerPos, 2)) {
                        int[] point = Util.GetPointCell(fingerPos, 2);
                        objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                    }
                    break;
                case 3:
                    if (Util.isInMoveCell(fingerPos, 3)) {
                        int[] point = Util.GetPointCell(fingerPos, 3);
                        objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                    }
                    break;
                case 4:
                    if (Util.isInMoveCell(fingerPos, 4)) {
                        int[] point = Util.GetPointCell(fingerPos, 4);
                        objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A finger-0 swipe during WAIT_MOVE or PLAY is the player's answer; in any other state it is
    /// ignored. Inside the grid it sets RIGHT when Util.GetSum for the touched cell and direction
    /// equals iResultNow, or ERROR otherwise, and Update handles either state on the next frame.
    /// </summary>
    void OnFingerSwipe (int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (gameState != GAME_STATE.WAIT_MOVE && gameState != GAME_STATE.PLAY)
        {
            
        }
        else
        {
            // 第一个触摸
            if (fingerIndex == 0)
            {
                // 开始游戏提示隐藏
                obj_StartPrompt.SetActive(false);

                int gamePattern = LevelChangeModel.GetModel1();
                switch (gamePattern)
                {
                    case 2:
                        // 判断是否在 MoveCell区域内，否，回退MoveCell状态，是计算Sum值是否等于iResultNow值，移动动画，判断gameState胜负
                        if (Util.isInMoveCell(startPos, 2))
                        {
                            int[] point = Util.GetPointCell(startPos, 2);
                            // The sum is taken from the current grid before LogicMoveCell repaints
                            // and moves its cells.
                            int sum = Util.GetSum(point, objArrayMatrixNow, 2, direction);
                            // 逻辑移动MoveCell
                            LogicMoveCell(direction, point);

                            // 输赢提示并结算
                            if (sum == iResultNow)
                            {
                                // When the state was still WAIT_MOVE, a right answer here is what
                                // starts the clock, since only PLAY counts down.
                                gameState = GAME_STATE.RIGHT;
                            }
                            else
                            {
                                gameState = GAME_STATE.ERROR;
                            }
                        }
                        else
                        {
                            // A swipe outside the grid gives no answer and leaves the state as it
                            // was, so the player can swipe again.
                            ResumeMoveCell();
                        }
                        break;
                    case 3:
                        if (Util.isInMoveCell(startPos, 3))
                        {
                            int[] point = Util.GetPointCell(startPos, 3);
                            int sum = Util.GetSum(point, objArrayMatrixNow, 3, direction);
                            // 逻辑移动MoveCell
                            LogicMoveCell(direction, point);

                            // 输赢提示并结算
                            if (sum == iResultNow)
                            {
                                gameState = GAME_STATE.RIGHT;
                            }
                            else
                            {
                                gameState = GAME_STATE.ERROR;
                            }
                        }
                        else
                        {
                            ResumeMoveCell();
                        }
                        break;
                    case 4:
                        if (Util.isInMoveCell(startPos, 4))
                        {
                            int[] point = Util.GetPointCell(startPos, 4);
                            int sum = Util.GetSum(point, objArrayMatrixNow, 4, direction);
                            // 逻辑移动MoveCell
                            LogicMoveCell(direction, point);

                            // 输赢提示并结算
                            if (sum == iResultNow)
                            {
                                gameState = GAME_STATE.RIGHT;
                            }
                            else
                            {
                                gameState = GAME_STATE.ERROR;
                            }
                        }
                        else
                        {
                            ResumeMoveCell();
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Runs one handler per frame for the current state. RIGHT, ERROR and GAME_OVER each leave
    /// their state within the same call, so each lasts a single frame.
    /// </summary>
    void Update()
    {
        switch(gameState)
        {
            case GAME_STATE.INIT:
                GameStateInit();
                break;
            case GAME_STATE.WAIT_MOVE:
                GameStateWaitMove();
                break;
            case GAME_STATE.PLAY:
                GameStatePlay();
                break;
            case GAME_STATE.GAME_OVER:
                // Shows the end panel and hands the stats to LevelChangeGameOver; switching to
                // HOLD_ACTION stops this branch from running again.
                obj_GameOver.SetActive(true);
                LevelChangeGameOver.SetRight(iRight);
                LevelChangeGameOver.SetWrong(iWrong);
                LevelChangeGameOver.SetDoubleHit(iHighestDoubleHit);
                LevelChangeGameOver.SetScore(iScore);
                gameState = GAME_STATE.HOLD_ACTION;
                break;
            case GAME_STATE.RIGHT:
                GameStateRight();
                break;
            case GAME_STATE.ERROR:
                GameStateError();
                break;
            // Idle state, held between a right answer and ChangeStateToPlay, and held for good
            // after game over.
            case GAME_STATE.HOLD_ACTION:
                
                break;
        }
    }

    /// <summary>
    /// Resets the combo, counts the miss, shows the wrong icon and still advances to the next grid,
    /// then ends the game at once, so one error is final whatever time is left.
    /// </summary>
    void GameStateError()
    {
        obj_AudiosManage.GetComponent<AudiosManage>().Play("Error");
        // 连击状态设为假
        iDoubleHit = 0;
        iWrong++;

        Instantiate(obj_WrongIcon, new Vector3(28, 350, -5), Quaternion.identity);

        ChangeMoveCell();

        gameState = GAME_STATE.GAME_OVER;
    }

    /// <summary>
    /// While iScore is 0 (before any hit has scored), the last-hit time is set to now, so the first
    /// hit always falls inside the combo window. A later hit within fDoubleHitSpacingTime continues
    /// the combo; otherwise the count restarts at 0 before the increment, so a combo is never below
    /// 1.
    /// </summary>
    void GameStateRight()
    {
        if(iScore == 0)
        {
            fDoubleHitLastTime = Time.time;
        }
        // 连击
        if (Time.time - fDoubleHitLastTime <= fDoubleHitSpacingTime)
        {
            fDoubleHitLastTime = Time.time;
            Debug.Log("连击");
        }
        else
        {
            fDoubleHitLastTime = Time.time;
            iDoubleHit = 0;
            Debug.Log("连击失败");
        }
        iDoubleHit++;

        // Sound names run from Game_Combo_Sound1 to Game_Combo_Sound10; combos above 10 reuse the
        // tenth.
        int combo = iDoubleHit > 10 ? 10 : iDoubleHit;
        obj_AudiosManage.GetComponent<AudiosManage>().Play("Game_Combo_Sound"+combo);

        // 记录最高连击
        if (iDoubleHit > iHighestDoubleHit)
        {
            iHighestDoubleHit = iDoubleHit;
        }

        iRight++;
        // +（ 5 + 剩余时间 + 连击数）分
        iScore += 5 + (int)(15 * fRemainingTime / fAllTime) + iDoubleHit;

        obj_ShowScoreText.GetComponent<tk2dTextMesh>().text = string.Empty + iScore;
        obj_ShowScoreText.GetComponent<tk2dTextMesh>().Commit();

        // 实例化后一个MoveCell
        ChangeMoveCell();

        // HOLD_ACTION keeps Update idle until ChangeStateToPlay, scheduled through Unity's
        // InvokeRepeating with zero delay, sets PLAY.
        gameState = GAME_STATE.HOLD_ACTION;
        InvokeRepeating("ChangeStateToPlay", 0, 0);
       
    }
    /// <summary>
    /// The only way into PLAY. GameStateRight invokes it by name, so renaming it breaks that
    /// string.
    /// </summary>
    void ChangeStateToPlay()
    {
        gameState = GAME_STATE.PLAY;
    }

    /// <summary>
    /// Moves the next round into place: the next target and prompt become current, and the next
    /// grid's objects replace the current grid in the array. The old current objects are only
    /// dropped from the array here, since LogicMoveCell already gave them MoveTop or Die. A fresh
    /// next grid, results and target are then built behind. It runs after both right and wrong
    /// swipes.
    /// </summary>
    void ChangeMoveCell()
    {
        iResultNow = iResultNext;

        // 实例化后一个资信数字，并赋值
        Destroy(obj_DigitalPromptNow);
        // The promoted prompt already holds iResultNext's digit, now equal to iResultNow, so only
        // MoveToTop is needed.
        obj_DigitalPromptNow = obj_DigitalPromptNext;
        obj_DigitalPromptNow.GetComponent<PromptNow>().MoveToTop();
        obj_DigitalPromptNext = Instantiate(obj_DigitalPrompt, new Vector3(-260, 410, -1), Quaternion.identity) as GameObject;

        // 方块赋值并移动到前端，销毁之前的方块
        for (int i = 0; i < 4; i++)
        {
            // Copying all 4×4 slots covers every mode; unused slots copy null onto null.
            for (int j = 0; j < 4; j++)
            {
                //移现在方块到前端，替换靠后的方块
                objArrayMatrixNow[i, j] = objArrayMatrixNext[i, j];
            }
        }
        for (int i = 0; i < 16; i++)
        {
            // The results follow their grid, so iArrayResultNow again matches the cells now in
            // front.
            iArrayResultNow[i] = iArrayResultNext[i];
        }
        // After this step, the promoted grid, painted (old index + 1) % 4 when it was built,
        // matches the index % 4 that ResumeMoveCell and LogicMoveCell paint with.
        iMoveCellBgIndex++;

        switch (gameModel1)
        {
            case GAME_MODEL1.MODEL2:
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        // Promoted cells move to the current-grid depth, offset by iScore ×
                        // 0.0000001; at score 21, z is about -3.0999979. New next cells go to z
                        // -2, as in Start.
                        objArrayMatrixNow[i, j].transform.position = new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, (iScore * 0.0000001f - 3.1f));
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -2), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                        // GetResultForObj and the random pick run for every cell. Earlier passes
                        // see the next grid only partly rebuilt, so only the last pass, with all
                        // cells new, gives the values kept.
                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 2);
                        // Random.Range with int bounds excludes the upper bound, so this picks
                        // index 0..3; the 3×3 and 4×4 cases pick 0..5 and 0..7.
                        iResultNext = iArrayResultNext[Random.Range(0, 4)];
                    }
                }
                break;
            case GAME_MODEL1.MODEL3:
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        objArrayMatrixNow[i, j].transform.position = new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, (iScore * 0.0000001f - 3.1f));
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -2), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 3);
                        iResultNext = iArrayResultNext[Random.Range(0, 6)];
                    }
                }
                break;
            case GAME_MODEL1.MODEL4:
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        int iBgNext = (iMoveCellBgIndex + 1) % 4;
                        objArrayMatrixNow[i, j].transform.position = new Vector3(-227.5f + 151 * i, 138 - 150 * j, (iScore * 0.0000001f - 3.1f));
                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell, new Vector3(-227.5f + 151 * i, 138 - 150 * j, -2), Quaternion.identity) as GameObject;
                        // This case also resets the promoted cells to 0.524, the scale they were
                        // given when built as the next grid.
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1);
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(iBgNext);
                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 4);
                        iResultNext = iArrayResultNext[Random.Range(0, 8)];
                    }
                }
                break;
        }
        // The new next prompt gets its digit only now, after the last pass above has fixed
        // iResultNext.
        obj_DigitalPromptNext.GetComponent<PromptNow>().SetDigital(iResultNext);
    }
    /// <summary>
    /// Runs once, from INIT. Sets the round length and a combo window of half that (22.5 s), then
    /// computes results for both grids built in Start and draws each target from the first 4, 6 or
    /// 8 entries. It shows score 0 and the full time, writes both prompt digits, lifts the current
    /// prompt, then waits in WAIT_MOVE with the clock stopped.
    /// </summary>
    void GameStateInit()
    {
        // 数据清零
        iScore = 0;

        // 数据重置
        int gamePattern = LevelChangeModel.GetModel1();
        switch (gamePattern)
        {
            case 2:
                fDoubleHitSpacingTime = MODEL2_TIME / 2f;
                fAllTime = fRemainingTime = MODEL2_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 2);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 2);
                iResultNow = iArrayResultNow[Random.Range(0, 4)];
                iResultNext = iArrayResultNext[Random.Range(0, 4)];
                break;
            case 3:
                fDoubleHitSpacingTime = MODEL3_TIME / 2f;
                fAllTime = fRemainingTime = MODEL3_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 3);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 3);
                iResultNow = iArrayResultNow[Random.Range(0, 6)];
                iResultNext = iArrayResultNext[Random.Range(0, 6)];
                break;
            case 4:
                fDoubleHitSpacingTime = MODEL4_TIME / 2f;
                fAllTime = fRemainingTime = MODEL4_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 4);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 4);
                iResultNow = iArrayResultNow[Random.Range(0, 8)];
                iResultNext = iArrayResultNext[Random.Range(0, 8)];
                break;
        }

        obj_ShowScoreText.GetComponent<tk2dTextMesh>().text = string.Empty + iScore;
        obj_ShowScoreText.GetComponent<tk2dTextMesh>().Commit();

        // Format f2 keeps two decimals, so the full round reads 45.00 followed by s.
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = string.Empty + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();

        obj_DigitalPromptNow.GetComponent<PromptNow>().SetDigital(iResultNow);
        obj_DigitalPromptNext.GetComponent<PromptNow>().SetDigital(iResultNext);
        obj_DigitalPromptNow.GetComponent<PromptNow>().MoveToTop();
        
        gameState = GAME_STATE.WAIT_MOVE;
    }

    /// <summary>
    /// Empty on purpose: the countdown runs only in PLAY, so the clock waits for the first swipe,
    /// which OnFingerSwipe accepts in this state.
    /// </summary>
    void GameStateWaitMove()
    {

    }
    /// <summary>
    /// Counts the clock down by the frame time and flags GAME_OVER at zero or below. This frame
    /// still draws the time and the bar, and Update handles GAME_OVER on the next frame.
    /// </summary>
    void GameStatePlay()
    {
        // 时间消耗
        fRemainingTime -= Time.deltaTime;
        if (fRemainingTime <= 0)
        {
            gameState = GAME_STATE.GAME_OVER;
        }
        // 时间显示消耗
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = string.Empty + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();

        // 时间进度条消耗
        Vector3 posProBar = obj_ProgressBar.transform.position;
        // Bar x runs from 0 at full time to -650 when time is out; with 22.5 of 45 s left it sits
        // at -325. Its y and z are kept.
        obj_ProgressBar.transform.position = new Vector3(-650 * (1.0f - fRemainingTime / fAllTime), posProBar.y, posProBar.z);

        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = string.Empty + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();
    }

    /// <summary>
    /// Repaints every current cell with the current background, clearing the highlight
    /// OnFingerDragMove leaves when a swipe starts outside the grid.
    /// </summary>
    void ResumeMoveCell()
    {
        int gamePattern = LevelChangeModel.GetModel1();
        switch (gamePattern)
        {
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                    }
                }
                break;
            case 4:
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                    }
                }
                break;
        }
    }
    

    // 逻辑移动MoveCell
    void LogicMoveCell(FingerGestures.SwipeDirection direction, int[] point)
    {
        // Splits the current grid by the swipe. Up or Down keeps the column whose first index i
        // (which sets x) matches the touched cell; Left or Right keeps the row whose second index
        // j (which sets y) matches. Kept cells get the next background and MoveTop, and the rest
        // get the current background and Die. On 3×3, touching {1, 2} and swiping Left keeps
        // (0,2), (1,2) and (2,2) and gives the other six Die; a direction outside these four
        // matches no cell.
        int gamePattern = LevelChangeModel.GetModel1();
        switch (gamePattern)
        {
            case 2:
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        // 向左，右，只判断行是否相等；向上，下；判断列是否相等
                        if ((((direction == FingerGestures.SwipeDirection.Up) || (direction == FingerGestures.SwipeDirection.Down)) && (point[0] == i)) || (((direction == FingerGestures.SwipeDirection.Left) || (direction == FingerGestures.SwipeDirection.Right)) && (point[1] == j)))
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
            case 3:
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        // 向左，右，只判断行是否相等；向上，下；判断列是否相等
                        if ((((direction == FingerGestures.SwipeDirection.Up) || (direction == FingerGestures.SwipeDirection.Down)) && (point[0] == i)) || (((direction == FingerGestures.SwipeDirection.Left) || (direction == FingerGestures.SwipeDirection.Right)) && (point[1] == j)))
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
            case 4:
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // 向左，右，只判断行是否相等；向上，下；判断列是否相等
                        if ((((direction == FingerGestures.SwipeDirection.Up) || (direction == FingerGestures.SwipeDirection.Down)) && (point[0] == i)) || (((direction == FingerGestures.SwipeDirection.Left) || (direction == FingerGestures.SwipeDirection.Right)) && (point[1] == j)))
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex) % 4);
                            objArrayMatrixNow[i, j].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
        }
    }
}
