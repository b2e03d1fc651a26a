/*
 * Runs one timed round of a grid swipe puzzle. The player swipes a row or column of an n×n grid,
 * where n is 2, 3 or 4 as read from LevelChangeModel.GetModel1, and the value Util.GetSum returns
 * for it must equal the target number shown on a prompt. Two grids and two prompts exist at once:
 * the "Now" set is played, while the "Next" set is already built behind it, and ChangeMoveCell
 * promotes it after every judged answer. Update drives a state machine that starts in INIT (the
 * enum default), waits for the first swipe in WAIT_MOVE, counts down in PLAY and ends in
 * GAME_OVER, which hands the totals to LevelChangeGameOver. The swipe handler sets RIGHT or ERROR;
 * their handlers score the answer, promote the grid and park in HOLD_ACTION until
 * ChangeStateToPlay resumes play.
 */
using System;
using UnityEngine;

public class ArcadeSchemaMain : MonoBehaviour
{
    /// <summary>
    /// Supplies the AudiosManage component that plays the error and combo sounds.
    /// </summary>
    public GameObject obj_AudiosManage;

    /// <summary>
    /// Grid size set in Start: MODEL2, MODEL3 and MODEL4 give 2×2, 3×3 and 4×4 grids, matching
    /// GetModel1 values 2, 3 and 4.
    /// </summary>
    public enum GAME_MODEL1
    {
        MODEL2,
        MODEL3,
        MODEL4
    }

    public GAME_MODEL1 gameModel1;
    public GameObject obj_Model2Panel;
    public GameObject obj_Model3Panel;
    public GameObject obj_Model4Panel;
    /// <summary>
    /// Prefab cloned for both number prompts; each clone is used through its PromptNow component.
    /// </summary>
    public GameObject obj_DigitalPrompt;

    /// <summary>
    /// The Now prompt shows iResultNow. On each promotion the Now prompt is destroyed and the Next
    /// prompt takes its place.
    /// </summary>
    GameObject obj_DigitalPromptNow;
    GameObject obj_DigitalPromptNext;

    /// <summary>
    /// Counts grid promotions. Now cells use background iMoveCellBgIndex % 4 and Next cells use
    /// (iMoveCellBgIndex + 1) % 4. At 0, Now is 0 and Next is 1; at 1, the promoted cells keep 1
    /// and new Next cells get 2; at 3, Next wraps to 0.
    /// </summary>
    int iMoveCellBgIndex;

    public GameObject obj_MoveCell;
    public GameObject obj_WrongIcon;

    /// <summary>
    /// Round length in seconds for each grid size. A correct answer refills the timer to this
    /// value, and half of it is the longest gap between correct answers that keeps a combo going.
    /// </summary>
    static float MODEL2_TIME = 3.5f;
    static float MODEL3_TIME = 6f;
    static float MODEL4_TIME = 12f;

    /// <summary>
    /// INIT is the first member, so a fresh component starts with gameState equal to INIT and its
    /// first Update runs GameStateInit.
    /// </summary>
    enum GAME_STATE
    {
        INIT,
        WAIT_MOVE,
        PLAY,
        GAME_OVER,
        RIGHT,
        ERROR,
        HOLD_ACTION
    }
    GAME_STATE gameState;

    /// <summary>
    /// fAllTime is the full round length for the mode. fRemainingTime counts down only in PLAY and
    /// is reset to fAllTime on each correct answer.
    /// </summary>
    float fAllTime;
    float fRemainingTime;
    int iScore;
    int iRight;
    int iWrong;
    /// <summary>
    /// iDoubleHit is the current run of correct answers and iHighestDoubleHit its best value.
    /// fDoubleHitLastTime holds the Time.time of the last correct answer, and fDoubleHitSpacingTime
    /// is the gap allowed between answers.
    /// </summary>
    int iHighestDoubleHit;
    int iDoubleHit;
    float fDoubleHitLastTime;
    float fDoubleHitSpacingTime;

    /// <summary>
    /// Sized for the largest 4×4 grid; smaller modes use only the top-left n×n corner. The first
    /// index is the column (x grows with it) and the second is the row (y falls as it grows).
    /// </summary>
    GameObject[,] objArrayMatrixNow = new GameObject[4, 4];
    GameObject[,] objArrayMatrixNext = new GameObject[4, 4];
    /// <summary>
    /// Filled by Util.GetResultForObj from the matching grid; targets are drawn only from the first
    /// 2n entries (4, 6 or 8).
    /// </summary>
    int[] iArrayResultNow = new int[16];
    int[] iArrayResultNext = new int[16];

    /// <summary>
    /// iResultNow is the value the current swipe must match. iResultNext is already shown on the
    /// Next prompt and becomes iResultNow on promotion.
    /// </summary>
    int iResultNow;
    int iResultNext;

    public GameObject obj_ShowScoreText;
    public GameObject obj_ShowTimeText;
    public GameObject obj_ProgressBar;
    public GameObject obj_StartPrompt;
    public GameObject obj_GameOver;

    // Use this for initialization
    void Start()
    {

        // Only values 2, 3 and 4 select a mode and switch on its panel.
        int iModel = LevelChangeModel.GetModel1();
        switch (iModel)
        {
            case 2:
                this.gameModel1 = GAME_MODEL1.MODEL2;
                obj_Model2Panel.SetActive(true);
                break;
            case 3:
                this.gameModel1 = GAME_MODEL1.MODEL3;
                obj_Model3Panel.SetActive(true);
                break;
            case 4:
                this.gameModel1 = GAME_MODEL1.MODEL4;
                obj_Model4Panel.SetActive(true);
                break;
        }

        // Both prompts start at the same spot; GameStateInit later calls MoveToTop on the Now
        // prompt only.
        obj_DigitalPromptNow = Instantiate(obj_DigitalPrompt, new Vector3(-260f, 410f, -1f), Quaternion.identity) as GameObject;
        obj_DigitalPromptNext = Instantiate(obj_DigitalPrompt, new Vector3(-260f, 410f, -1f), Quaternion.identity) as GameObject;

        switch (this.gameModel1)
        {
            case GAME_MODEL1.MODEL2:
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int bgIndexNow = iMoveCellBgIndex % 4;
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        // Now cells sit at z -3.1 and Next cells at z -2 over the same x and y, so
                        // each pair overlaps. For i = 1 and j = 1 the position is (138.5, -222.5).
                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] =
                            Instantiate(obj_MoveCell, new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -2f), Quaternion.identity) as GameObject;

                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(bgIndexNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);
                    }
                }
                break;
            case GAME_MODEL1.MODEL3:
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        int bgIndexNow = iMoveCellBgIndex % 4;
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] = 
                            Instantiate(obj_MoveCell, new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -2f), Quaternion.identity) as GameObject;
                        // Shrinks the cells so that three fit per row and column, with spacing of
                        // 203.5 across and 201.5 down.
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1.0f);
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1.0f);

                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(bgIndexNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);
                    }
                }
                break;
            case GAME_MODEL1.MODEL4:
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        int bgIndexNow = iMoveCellBgIndex % 4;
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        objArrayMatrixNow[i, j] = Instantiate(obj_MoveCell, new Vector3(-227.5f + 151 * i, 138 - 150 * j, -3.1f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j] = 
                            Instantiate(obj_MoveCell, new Vector3(-227.5f + 151 * i, 138 - 150 * j, -2f), Quaternion.identity) as GameObject;
                        // Shrinks the cells further for four per line, with spacing of 151 across
                        // and 150 down.
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1.0f);
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1.0f);

                        objArrayMatrixNow[i, j].GetComponent<MoveCell>().SetBg(bgIndexNow);
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);
                    }
                }
                break;
        }
    }

    void OnEnable()
    {
        // The gesture events are static, so handlers are added here and removed in OnDisable.
        // Without the removal, the events would keep calling this component after it is disabled.
        FingerGestures.OnFingerDragBegin += OnFingerDragBegin;
        FingerGestures.OnFingerDragMove += OnFingerDragMove;
        FingerGestures.OnFingerDragEnd += OnFingerDragEnd;
        FingerGestures.OnFingerSwipe += OnFingerSwipe;
    }

    void OnDisable()
    {
        FingerGestures.OnFingerDragBegin -= OnFingerDragBegin;
        FingerGestures.OnFingerDragMove -= OnFingerDragMove;
        FingerGestures.OnFingerDragEnd -= OnFingerDragEnd;
        FingerGestures.OnFingerSwipe -= OnFingerSwipe;
    }

    #region FingerGesturesEvent
    /// <summary>
    /// Drag begin and end need no action: highlighting happens on each move, and the swipe handler
    /// keeps or clears it.
    /// </summary>
    void OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
    }

    void OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
    }

    void OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        // Input counts only in WAIT_MOVE or PLAY, so drags and swipes are ignored during INIT,
        // while RIGHT or ERROR is pending, in HOLD_ACTION and after game over.
        if (gameState == GAME_STATE.WAIT_MOVE || gameState == GAME_STATE.PLAY)
        {
            // Only the first finger is tracked.
            if (fingerIndex == 0)
            {
                int iModel = LevelChangeModel.GetModel1();
                switch (iModel)
                {
                    case 2:
                        if (Util.isInMoveCell(fingerPos, 2))
                        {
                            int[] point = Util.GetPointCell(fingerPos, 2);
                            // Paints the cell under the finger with the Next colour,
                            // (iMoveCellBgIndex + 1) % 4, marking the dragged path. The swipe
                            // handler keeps this mark through LogicMoveCell or clears it through
                            // ResumeMoveCell.
                            objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                        }
                        break;
                    case 3:
                        if (Util.isInMoveCell(fingerPos, 3))
                        {
                            int[] point = Util.GetPointCell(fingerPos, 3);
                            objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                        }
                        break;
                    case 4:
                        if (Util.isInMoveCell(fingerPos, 4))
                        {
                            int[] point = Util.GetPointCell(fingerPos, 4);
                            objArrayMatrixNow[point[0], point[1]].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Judges one swipe: the start cell and direction pick a line, and Util.GetSum reads its value
    /// from objArrayMatrixNow. A value equal to iResultNow sets RIGHT and anything else sets ERROR;
    /// Update handles the outcome on the next frame.
    /// </summary>
    void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (gameState == GAME_STATE.WAIT_MOVE || gameState == GAME_STATE.PLAY)
        {
            if (fingerIndex == 0)
            {
                {
                    // Hides the start hint on any accepted swipe, including one that starts
                    // outside the grid.
                    obj_StartPrompt.SetActive(false);
                    int iModel = LevelChangeModel.GetModel1();
                    int[] point;
                    switch (iModel)
                    {
                        case 2:
                            if (Util.isInMoveCell(startPos, 2))
                            {
                                point = Util.GetPointCell(startPos, 2);
                                // The sum is read before LogicMoveCell changes the cells'
                                // backgrounds and calls MoveTop or Die on them.
                                int sum = Util.GetSum(point, objArrayMatrixNow, 2, direction);

                                LogicMoveCell(direction, point);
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
                                // A swipe that starts outside the grid is not judged. It only
                                // restores the current colour on every Now cell, clearing drag
                                // highlights, and the state does not change.
                                ResumeMoveCell();
                            }
                            break;
                        case 3:
                            if (Util.isInMoveCell(startPos, 3))
                            {
                                point = Util.GetPointCell(startPos, 3);
                                int sum = Util.GetSum(point, objArrayMatrixNow, 3, direction);

                                LogicMoveCell(direction, point);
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
                                point = Util.GetPointCell(startPos, 4);
                                int sum = Util.GetSum(point, objArrayMatrixNow, 4, direction);

                                LogicMoveCell(direction, point);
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
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
        // Advances the round's state machine by one step each frame.
        switch (gameState)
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
                // Runs once: it publishes the totals through LevelChangeGameOver, then moves to
                // HOLD_ACTION, where Update does nothing.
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
            case GAME_STATE.HOLD_ACTION:
                break;
        }

    }

    /// <summary>
    /// Handles a wrong swipe: it breaks the combo, counts the miss, shows the wrong icon and still
    /// promotes the Next grid. The timer is not refilled, so remaining time keeps running down once
    /// PLAY resumes.
    /// </summary>
    void GameStateError()
    {
        obj_AudiosManage.GetComponent<AudiosManage>().Play("Error");
        iDoubleHit = 0;
        iWrong++;
        Instantiate(obj_WrongIcon, new Vector3(28.0f, 350.0f, -5f), Quaternion.identity);
        ChangeMoveCell();
        // HOLD_ACTION stops Update from handling the error again. ChangeStateToPlay is invoked to
        // switch to PLAY, which also starts the countdown when the first swipe was made in
        // WAIT_MOVE.
        gameState = GAME_STATE.HOLD_ACTION;
        InvokeRepeating("ChangeStateToPlay", 0F, 0F);

    }

    void GameStateRight()
    {
        // iScore is 0 only before the first correct answer, because each correct answer adds at
        // least 6. Stamping the time here makes the gap check pass, so the first hit starts a
        // combo of 1.
        if (iScore == 0)
        {
            fDoubleHitLastTime = Time.time;
        }
        // A correct answer within fDoubleHitSpacingTime of the previous one extends the combo.
        // Otherwise the combo restarts at 0 and is counted as 1 just below; with MODEL3 the limit
        // is 3 s.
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

        // Caps the clip number at 10, so the clips Game_Combo_Sound1 to Game_Combo_Sound10 are
        // used.
        int combo = iDoubleHit > 10 ? 10 : iDoubleHit;
        obj_AudiosManage.GetComponent<AudiosManage>().Play("Game_Combo_Sound" + combo);
        if (iDoubleHit > iHighestDoubleHit)
        {
            iHighestDoubleHit = iDoubleHit;
        }

        iRight++;
        // The score adds 5, plus up to 5 by the share of time left (truncated), plus the combo.
        // For example, MODEL2 with 1.75 of 3.5 s left and a combo of 3 gives 5 + (int)2.5 + 3 =
        // 10. A first answer made in WAIT_MOVE gets the full bonus of 5, because the timer has not
        // run yet.
        iScore += 5 + (int)(5 * fRemainingTime / fAllTime) + iDoubleHit;
        // Every correct answer refills the timer to the full round length.
        fRemainingTime = fAllTime;
        obj_ShowScoreText.GetComponent<tk2dTextMesh>().text = "" + iScore;
        obj_ShowScoreText.GetComponent<tk2dTextMesh>().Commit();

        ChangeMoveCell();
        // Same hand-off as in GameStateError: Update idles in HOLD_ACTION until ChangeStateToPlay
        // sets PLAY.
        gameState = GAME_STATE.HOLD_ACTION;
        InvokeRepeating("ChangeStateToPlay", 0F, 0F);
    }

    /// <summary>
    /// Target of the Invoke calls in the RIGHT and ERROR handlers; it lets GameStatePlay resume the
    /// countdown.
    /// </summary>
    void ChangeStateToPlay()
    {
        gameState = GAME_STATE.PLAY;
    }

    /// <summary>
    /// Promotes the Next set to Now and builds a fresh Next set. Target number, prompt, cell
    /// references and result array all shift by one, then iMoveCellBgIndex advances so new Next
    /// cells get the following colour. It is called after both right and wrong answers.
    /// </summary>
    void ChangeMoveCell()
    {
        iResultNow = iResultNext;

        // The old Now prompt is destroyed, and the Next prompt takes its place and moves to the
        // top slot. A new Next prompt is cloned at the start position.
        Destroy(obj_DigitalPromptNow);
        obj_DigitalPromptNow = obj_DigitalPromptNext;
        obj_DigitalPromptNow.GetComponent<PromptNow>().MoveToTop();

        obj_DigitalPromptNext = Instantiate(obj_DigitalPrompt, new Vector3(-260f, 410f, -1f), Quaternion.identity) as GameObject;

        // Copies all 16 slots whatever the grid size. The replaced Now cells were already sent
        // MoveTop or Die by LogicMoveCell during the swipe.
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                objArrayMatrixNow[i, j] = objArrayMatrixNext[i, j];
            }
        }

        for (int i = 0; i < 16; i++)
        {
            iArrayResultNow[i] = iArrayResultNext[i];
        }

        // After this increment, the promoted cells' colour, set earlier as (old index + 1) % 4,
        // equals the new iMoveCellBgIndex % 4 that ResumeMoveCell and LogicMoveCell use for Now
        // cells.
        iMoveCellBgIndex++;

        switch (this.gameModel1)
        {
            case GAME_MODEL1.MODEL2:
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        // Moves the promoted cell from the Next layer at z -2 to the Now layer at
                        // z -3.1, offset by iScore * 1e-7. For an iScore of 100, that gives about
                        // -3.09999.
                        objArrayMatrixNow[i, j].transform.position =
                            new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, iScore * 1e-07f - 3.1f);

                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell,
                            new Vector3(-137 + 275.5f * i, 53 - 275.5f * j, -2f), Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);

                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 2);
                        // As in GameStateInit, the new target is drawn from the first four results
                        // of the 2×2 grid.
                        iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 4)];
                    }
                }
                break;
            case GAME_MODEL1.MODEL3:
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++)
                    {
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        objArrayMatrixNow[i, j].transform.position =
                            new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, iScore * 1e-07f - 3.1f);

                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell,
                            new Vector3(-205 + 203.5f * i, 115 - 201.5f * j, -2f),
                            Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.708f, 0.708f, 1.0f);

                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);

                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 3);
                        // The 3×3 target is drawn from the first six results.
                        iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 6)];
                    }
                }
                break;
            case GAME_MODEL1.MODEL4:
                for (int i = 0; i < 4; i++)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        int bgIndexNext = (iMoveCellBgIndex + 1) % 4;

                        objArrayMatrixNow[i, j].transform.position =
                            new Vector3(-227.5f + 151 * i, 138 - 150 * j, iScore * 1e-07f - 3.1f);

                        objArrayMatrixNext[i, j] = Instantiate(obj_MoveCell,
                            new Vector3(-227.5f + 151 * i, 138 - 150 * j, -2f),
                            Quaternion.identity) as GameObject;
                        objArrayMatrixNext[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1.0f);
                        objArrayMatrixNow[i, j].transform.localScale = new Vector3(0.524f, 0.524f, 1.0f);

                        objArrayMatrixNext[i, j].GetComponent<MoveCell>().SetBg(bgIndexNext);

                        Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 4);
                        // The 4×4 target is drawn from the first eight results.
                        iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 8)];
                    }
                }
                break;
        }
        // Only the new Next prompt gets a number here; the promoted prompt already shows the value
        // now held in iResultNow.
        obj_DigitalPromptNext.GetComponent<PromptNow>().SetDigital(iResultNext);
    }

    /// <summary>
    /// 初始化游戏
    /// </summary>
    void GameStateInit()
    {
        // Sets up a round: the timer and combo gap for the mode, results for both grids, random
        // targets, score and time labels, and both prompts. It then waits for the first swipe in
        // WAIT_MOVE.
        iScore = 0;
        int iModel = LevelChangeModel.GetModel1();
        switch (iModel)
        {
            case 2:
                // The combo gap is half the round: 1.75 s, 3 s or 6 s.
                fDoubleHitSpacingTime = MODEL2_TIME / 2;
                fAllTime = fRemainingTime = MODEL2_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 2);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 2);
                // With int bounds, Random.Range excludes the upper bound, so the index runs from 0
                // to 3 here, 0 to 5 for 3×3 and 0 to 7 for 4×4.
                iResultNow = iArrayResultNow[UnityEngine.Random.Range(0, 4)];
                iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 4)];
                break;
            case 3:
                fDoubleHitSpacingTime = MODEL3_TIME / 2;
                fAllTime = fRemainingTime = MODEL3_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 3);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 3);
                iResultNow = iArrayResultNow[UnityEngine.Random.Range(0, 6)];
                iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 6)];
                break;
            case 4:
                fDoubleHitSpacingTime = MODEL4_TIME / 2;
                fAllTime = fRemainingTime = MODEL4_TIME;
                Util.GetResultForObj(iArrayResultNow, objArrayMatrixNow, 4);
                Util.GetResultForObj(iArrayResultNext, objArrayMatrixNext, 4);
                iResultNow = iArrayResultNow[UnityEngine.Random.Range(0, 8)];
                iResultNext = iArrayResultNext[UnityEngine.Random.Range(0, 8)];
                break;
        }


        obj_ShowScoreText.GetComponent<tk2dTextMesh>().text = "" + iScore;
        obj_ShowScoreText.GetComponent<tk2dTextMesh>().Commit();

        // Format f2 gives two decimals, for example "3.50s".
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = "" + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();

        obj_DigitalPromptNow.GetComponent<PromptNow>().SetDigital(iResultNow);
        obj_DigitalPromptNext.GetComponent<PromptNow>().SetDigital(iResultNext);
        obj_DigitalPromptNow.GetComponent<PromptNow>().MoveToTop();

        // The countdown does not run in WAIT_MOVE; it starts only after the first swipe leads to
        // PLAY.
        gameState = GAME_STATE.WAIT_MOVE;
    }

    void GameStateWaitMove()
    {
    }

    void GameStatePlay()
    {
        // Uses scaled Time.deltaTime, so the countdown stops while Time.timeScale is 0, as it is
        // after GameMain's pause button.
        fRemainingTime -= Time.deltaTime;

        // The frame that crosses zero still updates the labels, so a slightly negative time can
        // appear before GAME_OVER is handled on the next frame.
        if (fRemainingTime <= 0)
        {
            gameState = GAME_STATE.GAME_OVER;
        }
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = "" + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();

        Vector3 posProBar = obj_ProgressBar.transform.position;
        // Slides the bar left as time runs out: x is 0 at full time, -325 at half time and -650 at
        // zero, while y and z are kept.
        obj_ProgressBar.transform.position = new Vector3(-650 * (1 - fRemainingTime / fAllTime), posProBar.y, posProBar.z);

        obj_ShowTimeText.GetComponent<tk2dTextMesh>().text = "" + fRemainingTime.ToString("f2") + "s";
        obj_ShowTimeText.GetComponent<tk2dTextMesh>().Commit();
    }

    /// <summary>
    /// Returns every Now cell to the current colour, iMoveCellBgIndex % 4, undoing drag highlights.
    /// </summary>
    void ResumeMoveCell()
    {
        int iModel = LevelChangeModel.GetModel1();
        switch (iModel)
        {
            case 2:
                for (int y = 0; y < 2; y++)
                {
                    for (int x = 0; x < 2; x++)
                    {
                        objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                    }
                }
                break;
            case 3:
                for (int y = 0; y < 3; y++)
                {
                    for (int x = 0; x < 3; x++)
                    {
                        objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                    }
                }
                break;
            case 4:
                for (int y = 0; y < 4; y++)
                {
                    for (int x = 0; x < 4; x++)
                    {
                        objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Applies a judged swipe to the Now grid. Up or Down selects the column whose first index
    /// equals point[0], and Left or Right selects the row whose second index equals point[1]; any
    /// other direction selects no cell. Selected cells get the Next colour and MoveTop, the rest
    /// get the current colour and Die. For example, on 3×3 an Up swipe from {1, 2} moves (1,0),
    /// (1,1) and (1,2), and the other six die.
    /// </summary>
    void LogicMoveCell(FingerGestures.SwipeDirection direction, int[] point)
    {
        int iModel = LevelChangeModel.GetModel1();
        switch (iModel)
        {
            case 2:
                for (int y = 0; y < 2; y++)
                {
                    for (int x = 0; x < 2; x++)
                    {
                        if (((direction == FingerGestures.SwipeDirection.Up || direction == FingerGestures.SwipeDirection.Down)
                            && point[0] == x) ||
                            ((direction == FingerGestures.SwipeDirection.Left || direction == FingerGestures.SwipeDirection.Right)
                            && point[1] == y))
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
            case 3:
                for (int y = 0; y < 3; y++)
                {
                    for (int x = 0; x < 3; x++)
                    {
                        if (((direction == FingerGestures.SwipeDirection.Up || direction == FingerGestures.SwipeDirection.Down)
                            && point[0] == x) ||
                            ((direction == FingerGestures.SwipeDirection.Left || direction == FingerGestures.SwipeDirection.Right)
                            && point[1] == y))
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
            case 4:
                for (int y = 0; y < 4; y++)
                {
                    for (int x = 0; x < 4; x++)
                    {
                        if (((direction == FingerGestures.SwipeDirection.Up || direction == FingerGestures.SwipeDirection.Down)
                            && point[0] == x) ||
                            ((direction == FingerGestures.SwipeDirection.Left || direction == FingerGestures.SwipeDirection.Right)
                            && point[1] == y))
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg((iMoveCellBgIndex + 1) % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().MoveTop();
                        }
                        else
                        {
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().SetBg(iMoveCellBgIndex % 4);
                            objArrayMatrixNow[x, y].GetComponent<MoveCell>().Die();
                        }
                    }
                }
                break;
        }
    }
}
