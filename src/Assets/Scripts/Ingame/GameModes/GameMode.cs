/*
 * Runs one play session on a grid: the snake steps from cell to cell, turns only at cells, grows,
 * picks things up, takes power-ups, scores, and ends in a crash and a results screen. Each frame,
 * update() counts power-ups down, moves the snake through nextCell() and placeSnake(), grows the
 * road ahead and refreshes the score. LateUpdate() then moves the camera after the head. The
 * head's trigger hits come in through OnTriggerEnter and end in crash() or die(), which start a
 * delayed coroutine that builds the results. runState gates almost every entry point, and the list
 * of path points is tied to the list of elements: there is always one more point than there are
 * elements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// One run of the game (Snake Run and Crazy Snake; GMSoccer adds the ball and the goals): the snake, its steering,
// its collisions, pickups, power-ups, score and the end of the run. Gamelogic owns it and calls update() and
// LateUpdate() every frame. The snake moves from cell to cell (a cell is 1 unit), one cell per step.
public class GameMode {
    /// <summary>
    /// Menu, then Prepare (countdown), then Ingame, then Dying (the crash pause), then Endgame
    /// (results); Paused sits beside Ingame while the game is paused.
    /// </summary>
    protected enum eState { Menu, Prepare, Ingame, Paused, Dying, Endgame }
    /// <summary>
    /// The cause of death is only used to choose which achievements createResults increases.
    /// </summary>
    private enum eDeath { None, Obstacle, Trap, Self, Road }

    private const int eBoostCells = 4;                  // cells a dash lasts
    private const float eSlowMotionMul = 1.6f;          // SlowMotion: steps take this much longer
    private const float eDeathWaitTime = 1.5f;          // from the crash to the results
    private const float eBallOffset = 0.7f;             // the carried ball in front of the head
    /// <summary>
    /// Rows are x and z for DPAD buttons 0..3: left (-x), right (+x), up (+z) and down (-z).
    /// </summary>
    private static readonly int[][] eDPadDirs = { new int[] { -1, 0 }, new int[] { 1, 0 }, new int[] { 0, 1 }, new int[] { 0, -1 } };

    public eGameModes ID;
    public float MoveBasicTimeStamp = GameBalance.eBasicMoveTimeStamp;   // seconds a step takes (Gamelogic sets it by mode)

    public List<SnakeElem> snake = new List<SnakeElem>();       // [0] the head, the last the tail
    protected int[] moveDir = new int[] { 0, 1 };               // x and z of the heading
    protected int lastPressed = 0;                              // button pressed (+1) since the last cell, 0: none
    protected SoccerBall soccerBall;                            // the ball carried in front of the head
    protected int goalsScored = 0;
    protected ResultsData rData;
    protected eState runState = eState.Menu;

    private int[] nextDir = new int[] { 0, 1 };                 // the heading from the next cell on
    private List<Vector3> path = new List<Vector3>();           // element i moves from path[i+1] to path[i]
    /// <summary>
    /// It starts at 1, so the first Ingame frame calls nextCell right away and the head sets off
    /// without a pause.
    /// </summary>
    private float moveT = 1f;                                   // 0..1 along the current step
    private UnityEngine.Object[] snakePrefabs;
    private bool hasTail;
    private int growBy;
    private int boostCells;
    private bool directMovement;
    private bool resuming;

    private float distance;
    private float pickupScore;
    private int score;
    private int pickups;
    private int wallsBroken;
    private eDeath deathCause;

    /// <summary>
    /// Seconds left for each power-up, indexed like GameBalance.Powerups; 0 means the power-up is
    /// off.
    /// </summary>
    private float[] powerupTime = new float[GameBalance.Powerups.Length];
    /// <summary>
    /// Only ever 0 or 1, because activatePowerup sets it to 1 rather than adding to it.
    /// </summary>
    private int extraLives;

    /// <summary>
    /// Reset only by resetRun, so at most one butterfly is offered per run.
    /// </summary>
    private bool butterFlyWasGenerated;
    private bool butterFlyCaught;
    private RoadObject butterFly;

    public GameMode() {
    }

    #region STATE
        public int Score { get { return score; } }

        public bool isIngame() { return runState == eState.Ingame; }
        /// <summary>
        /// Dying counts as endgame as well, so callers treat the crash pause the same as the
        /// results screen.
        /// </summary>
        public bool isEndgame() { return runState == eState.Dying || runState == eState.Endgame; }
        public bool isPrepareGame() { return runState == eState.Prepare; }
        public bool isFrenzyMode() { return ID == eGameModes.Crazy; }
        public bool isSoccerMode() { return ID == eGameModes.Soccer; }
        public bool isBallTaken() { return soccerBall != null; }

        /// <summary>
        /// Null when GUI2D has no instance.
        /// </summary>
        private static HUD Hud { get { return GUI2D.Instance != null ? GUI2D.Hud : null; } }
    #endregion

    #region LIFECYCLE
        // the world behind the menu: the road from its start
        public virtual void init() {
            runState = eState.Menu;
            // The road is rebuilt only when none exists, so a road already built stays as it is.
            if (!RoadGenerator.Instance.isAnyRoadsExist()) {
                reCreateWorld();
            }
        }

        // the road again from its start, the camera at its start
        public void reCreateWorld() {
            RoadGenerator.Instance.reset();
            // Every DistanceTag under the game world is removed before the road is built again
            // from z = 0.
            DistanceTag[] tags = Gamelogic.Instance.gameWorld.GetComponentsInChildren<DistanceTag>();
            for (int i = 0; i < tags.Length; ++i) {
                Object.Destroy(tags[i].gameObject);
            }
            Gamelogic.Instance.resetGameCamera();
            RoadGenerator.Instance.updateRoads(0f);
        }

        // the selected snake at the start cell heading +z, body cells behind it
        public void createSnake() {
            clearSnake();
            resetRun();
            // eSnakeType starts at GreenSnake = 1, so the selected value minus 1 indexes
            // snakeElems. The clamp maps 0 or any out-of-range value to a valid row, for example 0
            // to row 0.
            int s = Mathf.Clamp(User.Instance.LastSelectedSnake - 1, 0, Storage.Instance.snakeElems.Length - 1);
            snakePrefabs = Storage.Instance.snakeElems[s];
            // Prefab 0 is the head, 1 the body, and 2, when it exists, the tail.
            hasTail = snakePrefabs.Length > 2;
            int len = GameBalance.getSnakeStartLenByGM(ID);
            // There is one more point than there are elements: with len 3 the points are at start
            // z, z-1, z-2 and z-3.
            for (int i = 0; i <= len; ++i) {
                path.Add(Gamelogic.ePlayerStartPos - new Vector3(0f, 0f, i));
            }
            for (int i = 0; i < len; ++i) {
                // With len 3 and a tail prefab, the elements are head, body, tail. Without a tail
                // prefab, every element after the head uses the body prefab.
                Object prefab = (i == 0) ? snakePrefabs[0] : (hasTail && i == len - 1 ? snakePrefabs[2] : snakePrefabs[1]);
                // moveT is 1 after resetRun, so element i sits exactly on path[i] until the first
                // step.
                snake.Add(createElem(prefab, path[i]));
            }
            updateElemIdx();
            snake[0].playStartAnim();
        }

        // first call: the countdown; second call (the countdown's end): the run
        public virtual void start() {
            // A first call from Menu only starts the HUD countdown. The call made when the
            // countdown ends finds Prepare and starts play.
            if (runState != eState.Prepare) {
                runState = eState.Prepare;
                Hud.delayedStart();
                return;
            }
            runState = eState.Ingame;
            moveT = 1f;
            // The session count is raised only here, when play really begins, and _endGame reads
            // it to decide whether to show the video ad.
            User.Instance.incSessions();
            SoundManager.Instance.Play2D(GameBalance.getSnakeInfo(User.Instance.LastSelectedSnake).sound, 1);
        }

        public void pause() {
            // Pausing is ignored outside Ingame, so it cannot interrupt the countdown or the crash
            // pause.
            if (runState == eState.Ingame) {
                runState = eState.Paused;
            }
        }

        // counts down (HUD.start321), then onResume
        public void resume() {
            // The resuming flag blocks a second countdown while one is already running.
            if (runState == eState.Paused && !resuming) {
                resuming = true;
                Hud.start321();
            }
        }

        public void onResume() {
            resuming = false;
            // Play resumes only if the game is still paused, so a run left during the countdown
            // stays left.
            if (runState == eState.Paused) {
                runState = eState.Ingame;
            }
        }

        // a new run in a new world (with User.LastSelectedSnake): countdown false starts it at once
        public void restart(bool countdown, int snakeIdx) {
            leaveRun();
            createSnake();
            GUI2D.Instance.CreateHUD();
            // start() turns Menu into a countdown and Prepare into play, so the state set here
            // chooses which one the next start() call performs.
            runState = countdown ? eState.Menu : eState.Prepare;
            Gamelogic.Instance.startGameMode();
        }

        // leaves the run: 1 main menu, 3 snake selection, 4 gambling
        public void exitToMenu(int state = (int)eGameState.MainMenu) {
            leaveRun();
            // The int is cast straight to eGameState, so it must be a valid eGameState value.
            Game.Instance.changeState(eGameState.Ingame, (eGameState)state);
        }

        // the run's windows, snake and road go; what it gave the player (coins, sessions) is saved
        private void leaveRun() {
            GUI2D.Instance.DestroyHUD();
            GUI2D.Instance.CloseResults();
            GUI2D.Instance.CloseTutorialPopup();
            clearSnake();
            // Setting Menu here also makes a pending _endGame stop without building results.
            runState = eState.Menu;
            reCreateWorld();
            User.Instance.saveData();
        }

        private void resetRun() {
            moveDir = new int[] { 0, 1 };
            nextDir = new int[] { 0, 1 };
            moveT = 1f;
            // Resets everything a run counts, so nothing carries over from the previous run.
            lastPressed = growBy = boostCells = pickups = wallsBroken = score = goalsScored = extraLives = 0;
            distance = pickupScore = 0f;
            directMovement = resuming = butterFlyWasGenerated = butterFlyCaught = false;
            deathCause = eDeath.None;
            soccerBall = null;
            butterFly = null;
            rData = null;
            for (int i = 0; i < powerupTime.Length; ++i) {
                powerupTime[i] = 0f;
            }
        }
    #endregion

    #region SNAKE
        private SnakeElem createElem(Object prefab, Vector3 pos) {
            GameObject go = (GameObject)Object.Instantiate(prefab);
            go.transform.parent = Gamelogic.Instance.gameWorld;
            go.transform.position = pos;
            go.transform.eulerAngles = Vector3.zero;
            SnakeElem e = go.GetComponent<SnakeElem>();
            // Both origiPos and moveTarget are set to the spawn point.
            e.origiPos = e.moveTarget = pos;
            return e;
        }

        // index every element; a changed index picks its visual
        private void updateElemIdx() {
            for (int i = 0; i < snake.Count; ++i) {
                SnakeElem e = snake[i];
                bool changed = e.snakeElemIdx != i;
                e.snakeElemIdx = i;
                // setVisual runs only when the index has changed. An element without visual
                // variants uses its own GameObject as its visual.
                if (e.visualObj.Count > 0 && changed) {
                    e.setVisual();
                } else if (e.actVisual == null) {
                    e.actVisual = e.gameObject;
                }
            }
        }

        private void clearSnake() {
            for (int i = 0; i < snake.Count; ++i) {
                if (snake[i] != null) {
                    Object.Destroy(snake[i].gameObject);
                }
            }
            snake.Clear();
            path.Clear();
            soccerBall = null;
        }

        private float stepTime() {
            if (boostCells > 0) {
                // A dash overrides slow motion. Without a dash, slow motion makes a step of, for
                // example, 0.2 s take 0.32 s.
                return GameBalance.eBoostTimeStamp;
            }
            return isPowerupOn(ePowerup.SlowMotion) ? MoveBasicTimeStamp * eSlowMotionMul : MoveBasicTimeStamp;
        }

        // moves the snake; true while it moves (false while it waits at a cell)
        protected virtual bool updateNormalSnakeMode() {
            // A slow frame can pass several cells: with a 0.1 s step and a 0.25 s frame, moveT
            // gains 2.5, so nextCell runs twice and 0.5 is left over.
            moveT += Time.deltaTime / stepTime();
            while (moveT >= 1f) {
                // In direct movement, the snake waits at the cell with moveT held at 1 until a
                // button has been pressed since the last cell.
                if (directMovement && lastPressed == 0) {
                    moveT = 1f;
                    break;
                }
                moveT -= 1f;
                nextCell();
            }
            placeSnake();

            float x = snake[0].transform.position.x;
            // Leaving the road sideways calls die directly, so neither the shield nor an extra
            // life saves the snake here.
            if (x < 0f || x > GameBalance.PATTERN_SIZE[1]) {
                die(eDeath.Road);
            }
            return moveT < 1f;
        }

        // the head has reached its cell: the next one ahead; a pending growth adds a body element at the tail end
        private void nextCell() {
            if (boostCells > 0) {
                --boostCells;
            }
            // The values are copied, so moveDir never shares an array with nextDir or the static
            // eDPadDirs rows.
            moveDir = new int[] { nextDir[0], nextDir[1] };
            lastPressed = 0;
            // The new head target goes to the front, and every element shifts by one point:
            // element i now moves from its old target to the next point along the path.
            path.Insert(0, path[0] + new Vector3(moveDir[0], 0f, moveDir[1]));

            int n = snake.Count;
            if (growBy > 0 && n < GameBalance.MAX_SNAKE_LEN) {
                --growBy;
                // n is the element count before growth. Copying point n into point n+1 makes the
                // element that ends up at index n move from a point to the same point, so it
                // stands still for one step.
                path[n + 1] = path[n];                  // the tail waits one step for the new element
                SnakeElem e = createElem(snakePrefabs[1], path[n]);
                // With a tail, the new body element goes in just before the tail, and the tail
                // moves to index n. Without a tail, the new element is appended at n and sits
                // still on path[n] for one step.
                snake.Insert(hasTail ? n - 1 : n, e);
                updateElemIdx();
                // Elements added while the shield is on get ghost mode too, so the whole snake
                // looks the same.
                if (isPowerupOn(ePowerup.Invulnerablity)) {
                    e.updateGhostMode(true);
                }
            }
            // Without growth there is one spare point, the oldest, and it is dropped. After growth
            // the extra element uses it, so nothing is removed.
            while (path.Count > snake.Count + 1) {
                path.RemoveAt(path.Count - 1);
            }
        }

        private void placeSnake() {
            for (int i = 0; i < snake.Count; ++i) {
                Vector3 from = path[i + 1];
                Vector3 to = path[i];
                Transform t = snake[i].transform;
                t.position = Vector3.Lerp(from, to, moveT);
                // An element that does not move keeps its last rotation, because there is no
                // direction to take from a step of zero length.
                if ((to - from).sqrMagnitude > 0.01f) {
                    t.eulerAngles = new Vector3(0f, dirAngle(to - from), 0f);
                }
            }
            if (soccerBall != null) {
                // The ball's world position is set every frame, half a cell or more ahead of the
                // head along its heading, even though it is parented to the head.
                soccerBall.transform.position = snake[0].transform.position + new Vector3(moveDir[0], 0f, moveDir[1]) * eBallOffset;
            }
        }

        private static float dirAngle(Vector3 d) {
            // The larger axis wins: +x gives 90 degrees and -x gives 270; otherwise -z gives 180
            // and +z gives 0.
            if (Mathf.Abs(d.x) > Mathf.Abs(d.z)) {
                return d.x > 0f ? 90f : 270f;
            }
            return d.z < 0f ? 180f : 0f;
        }

        public virtual void update() {
            if (runState != eState.Ingame || snake.Count == 0) {
                return;
            }
            // Power-ups are counted down before moving, so a slow motion that ends this frame no
            // longer slows this frame's step.
            updatePowerups();
            updateNormalSnakeMode();
            // The move may have ended the run by leaving the road, so distance and score stop at
            // the crash.
            if (runState != eState.Ingame) {
                return;
            }
            float z = snake[0].transform.position.z;
            // Taking the maximum keeps distance from dropping while the snake heads back down -z.
            distance = Mathf.Max(distance, z - Gamelogic.ePlayerStartPos.z);
            RoadGenerator.Instance.updateRoads(z);
            // The score is rebuilt every frame from the furthest distance and the current length,
            // plus everything addScore has collected.
            score = GameBalance.getBasicGameScore((int)distance, snake.Count) + (int)pickupScore;
            Hud.updateScore(score);
        }

        // the camera follows the head
        public virtual void LateUpdate() {
            if (snake.Count == 0 || snake[0] == null) {
                return;
            }
            Vector3 p = Gamelogic.Instance.CameraPos;
            // Only z follows the head, trailing it by camOffSetZ. x and y keep their values.
            p.z = snake[0].transform.position.z - Gamelogic.Instance.camOffSetZ;
            Gamelogic.Instance.CameraPos = p;
        }
    #endregion

    #region CONTROLS
        // Pro: 0 left, 1 right of the heading; DPAD: 0 left, 1 right, 2 up (+z), 3 down (-z), the heading's own button
        // dashes; 4 dash. Turns at the next cell.
        public void setButton(int idx, bool pressed) {
            if (!pressed || runState != eState.Ingame) {
                return;
            }
            // Set even for presses that are then ignored, such as a turn straight back, so any
            // press lets direct movement advance one cell.
            lastPressed = idx + 1;
            if (idx == 4) {
                startBoost();
                return;
            }
            int[] d;
            if (User.Instance.ControlMethod == (int)Constants.eControl.Pro && idx < 2) {
                // Turns are relative to the heading: with a heading of +z (0,1), left gives (-1,0)
                // and right gives (1,0). In Pro mode, buttons 2 and 3 fall through to the DPAD
                // rows.
                d = (idx == 0) ? new int[] { -moveDir[1], moveDir[0] } : new int[] { moveDir[1], -moveDir[0] };
            } else if (idx >= 0 && idx < 4) {
                d = eDPadDirs[idx];
                if (d[0] == moveDir[0] && d[1] == moveDir[1]) {
                    startBoost();                           // the DPAD's dash (or kick): the way it already goes
                    return;
                }
            } else {
                return;
            }
            if (d[0] == -moveDir[0] && d[1] == -moveDir[1]) {
                return;                                     // never straight back into the body
            }
            // Only the last valid press before the cell counts. The reverse check compares against
            // moveDir, not against a turn still pending.
            nextDir = d;
        }

        // dash: a few cells fast; breakable walls break when dashed into
        protected virtual void startBoost() {
            // A new dash restarts the count rather than adding to it. nextCell uses one count per
            // cell reached.
            boostCells = eBoostCells;
            playBoostSFX();
        }

        protected void playBoostSFX() {
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_Dash, 1);
        }

        // tutorial: the snake advances only a cell per press
        public void directMovementOn() {
            directMovement = true;
        }

        public void directMovementOff() {
            directMovement = false;
        }
    #endregion

    #region COLLISIONS
        public virtual void OnTriggerEnter(SnakeElem elem, Collider other) {
            // Only the head reacts to triggers. Hits on body elements and hits outside Ingame are
            // ignored.
            if (runState != eState.Ingame || snake.Count == 0 || elem != snake[0]) {
                return;
            }
            switch ((Constants.eLayers)other.gameObject.layer) {
                case Constants.eLayers.Obstacle:
                case Constants.eLayers.Enemy: {
                        hitObstacle(other);
                    } break;

                case Constants.eLayers.SnakeElem: {
                        // IndexOf gives 0 for the head, 1 for the neck and -1 for an element from
                        // another snake, so only index 2 or higher is a bite.
                        if (snake.IndexOf(other.GetComponentInParent<SnakeElem>()) > 1) {
                            crash(eDeath.Self);                 // bit its own body (the neck does not count)
                        }
                    } break;

                case Constants.eLayers.Switch: {
                        Switcher sw = other.GetComponentInParent<Switcher>();
                        if (sw != null) {
                            sw.pushed();
                            sw.activateSwitcher();
                            addScore(GameBalance.getGameObjectScoreVal(eRoadObjectType.GateSwitch), true);
                        }
                    } break;

                case Constants.eLayers.Default: {
                        EventTrigger et = other.GetComponentInParent<EventTrigger>();
                        if (et != null) {
                            et.onEnter();
                        }
                    } break;
            }
        }

        private void hitObstacle(Collider other) {
            RoadObject ro = other.GetComponentInParent<RoadObject>();
            // A breakable object breaks only while a dash has cells left. Otherwise it kills like
            // any other obstacle.
            if (ro != null && ro.isBreakAble && boostCells > 0) {
                breakWall(ro);
                return;
            }
            // Traps and death floors are recorded as Trap for the achievements. Everything else,
            // including a collider with no RoadObject, is recorded as Obstacle.
            crash(ro != null && (ro.isTrap() || ro.isDeathFloor()) ? eDeath.Trap : eDeath.Obstacle);
        }

        private void breakWall(RoadObject ro) {
            // The wall is removed from its pattern first, and the particle is placed at its
            // transform before destroyObject runs.
            if (ro.patternParent != null) {
                ro.patternParent.deleteRoadObject(ro.ID);
            }
            playParticleEffect(Constants.eParticelType.WallCrush, ro.transform, ro.objectType);
            ro.destroyObject();
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_WallCrush, 1);
            addScore(GameBalance.getGameObjectScoreVal(eRoadObjectType._breakable_wall), true);
            ++wallsBroken;
        }

        // a deadly hit: the shield passes, an extra life is used up, else the run ends
        private void crash(eDeath cause) {
            // The shield absorbs every deadly hit without using up the extra life.
            if (isPowerupOn(ePowerup.Invulnerablity)) {
                return;
            }
            if (extraLives > 0) {
                --extraLives;
                Hud.setPowerupComp(getPowerupIdx(ePowerup.ExtraLife), false);
                SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_LifeLost, 1);
                return;
            }
            die(cause);
        }

        private void die(eDeath cause) {
            // Only the first death in a run counts, so later hits during the crash pause do
            // nothing.
            if (runState != eState.Ingame) {
                return;
            }
            runState = eState.Dying;
            deathCause = cause;
            playParticleEffect(Constants.eParticelType.HeadHit, snake[0].transform, eRoadObjectType.Invalid);
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_Crash, 1);
            for (int i = 0; i < snake.Count; ++i) {
                snake[i].stopSFX();
            }
            // GameMode is not a MonoBehaviour, so its coroutines run on Gamelogic.
            Gamelogic.Instance.StartCoroutine(_endGame());
        }

        private IEnumerator _endGame() {
            yield return new WaitForSeconds(eDeathWaitTime);
            // If the run was left or restarted during the wait, leaveRun has set Menu, and no
            // results are built.
            if (runState != eState.Dying) {
                yield break;
            }
            createResults();
            runState = eState.Endgame;
            GUI2D.Instance.DestroyHUD();
            // The video ad flag is true on every VIDEO_AD_FREQUENCY-th session, counting from
            // start().
            GUI2D.Instance.CreateResults(rData, User.Instance.Sessions % Constants.VIDEO_AD_FREQUENCY == 0);
            if (butterFlyCaught) {
                GUI2D.Instance.CreateButterflyRewardPopup();
            }
        }

        // the run's results, hi score, distance and achievements, saved
        protected virtual void createResults() {
            rData = new ResultsData();
            rData.gameMode = ID;
            rData.distance = distance;
            rData.snakeLength = snake.Count;
            rData.pickups = pickups;
            rData.scoreVals[0] = score;
            // Hi scores are kept per mode, using the eGameModes value as the index.
            rData.newHiScore = User.Instance.setHiScore((int)ID, score);
            User.Instance.addDistance(distance);
            User.Instance.saveData();

            GameServicesManager gs = GameServicesManager.Instance;
            if (rData.newHiScore) {
                gs.submitScore(Constants.getLeadBoardsID((int)ID), score);
            }
            string[] scoreAchs = { Constants.ACH_ROOKIE_SNEK, Constants.ACH_PRO_SNEK, Constants.ACH_PROSNEKMASTER64 };
            for (int i = 0; i < scoreAchs.Length; ++i) {
                if (Constants.isAchievementUnlocked(scoreAchs[i], score)) {
                    gs.unlockAchievement(scoreAchs[i]);
                }
            }
            // Sessions has already been raised for this run, so 1 means this is the first run
            // ever.
            if (User.Instance.Sessions == 1) {
                gs.unlockAchievement(Constants.ACH_THE_FIRST_SNEK);
            }
            gs.increaseAchievement(Constants.ACH_SNEK_ADDICTED, 1);
            gs.increaseAchievement(Constants.ACH_SNEK_A_HOLIC, 1);
            // Broken walls count toward all three wall achievements at once.
            if (wallsBroken > 0) {
                gs.increaseAchievement(Constants.ACH_KARATE_SNEK, wallsBroken);
                gs.increaseAchievement(Constants.ACH_BULLDOZER_SNEK, wallsBroken);
                gs.increaseAchievement(Constants.ACH_SNEK_OF_STEEL, wallsBroken);
            }
            switch (deathCause) {
                case eDeath.Self: gs.increaseAchievement(Constants.ACH_CANNIBAL_SNEK, 1); break;
                case eDeath.Road: gs.increaseAchievement(Constants.ACH_SUICIDE_SNEK, 1); break;
                case eDeath.Trap: gs.increaseAchievement(Constants.ACH_BAD_LUCK_SNEK, 1); break;
            }
        }
    #endregion

    #region PICKUPS
        protected virtual bool canFeedTheSnake() {
            return true;
        }

        // one element longer (at the next cell); the good-meter lengths pay a reward
        public void feedTheSnake() {
            // Pending growth counts toward the cap, so food eaten in one step cannot push the
            // snake past MAX_SNAKE_LEN.
            if (!canFeedTheSnake() || snake.Count + growBy >= GameBalance.MAX_SNAKE_LEN) {
                return;
            }
            ++growBy;
            SoundManager.Instance.PlayRandom2D(SoundManager.eSoundClip2D.fx_Bite1, 3, 1f);
            // The length includes pending growth. With 5 elements and nothing pending, the length
            // is 6, and the good meter checks 6.
            int len = snake.Count + growBy;
            Constants.eLocStrings text = GameBalance.getSnakeGoodMeterText(len);
            // Only lengths that have a good-meter text show it and pay the reward.
            if (text != Constants.eLocStrings.INVALID) {
                Hud.updateSnakeGoodMeter(Localization.Instance.getText(text));
                addScore(GameBalance.getSnakeGoodMeterReward(len), true);
            }
        }

        public void addScore(float score, bool showText = false) {
            // The value adds to pickupScore, which update folds into the score on the next frame.
            // The popup text shows the value cut down to an integer.
            pickupScore += score;
            if (showText && Hud != null && snake.Count > 0) {
                Hud.setIngameText(snake[0].transform.position, "+" + (int)score);
            }
        }

        public void incPickups() {
            ++pickups;
        }

        public void coinPickedUp() {
            User.Instance.addCoin(1);
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_Coin, 1);
        }

        // only soccer (GMSoccer) has goals
        public virtual void goalScored(Vector3 goalPos) {
        }

        // the ball goes in front of the head until kicked
        public void ballTaken(SoccerBall ball) {
            // A second ball, a ball already kicked, or a ball touched outside Ingame is ignored.
            if (soccerBall != null || ball.isKicked || runState != eState.Ingame) {
                return;
            }
            soccerBall = ball;
            if (ball.patternParent != null) {
                ball.patternParent.deleteRoadObject(ball.ID);
            }
            SphereCollider sc = ball.GetComponent<SphereCollider>();
            if (sc != null) {
                // With its collider off, the ball carried by the head no longer fires triggers.
                sc.enabled = false;
            }
            ball.transform.parent = snake[0].transform;
            // Placing the snake now puts the ball in front of the head in this same frame.
            placeSnake();
            addScore(GameBalance.getGameObjectScoreVal(eRoadObjectType.SoccerBall), true);
            Hud.setKickButton(true);
        }

        /// <summary>
        /// The butterfly can appear once per run, but not in the world shown behind the menu.
        /// </summary>
        public bool CanGenerateButterFly { get { return !butterFlyWasGenerated && runState != eState.Menu; } }

        // the run's butterfly while it is on the road
        public RoadObject ButterFly { get { return butterFly; } set { butterFly = value; } }

        public void butterFlyGenerated() {
            butterFlyWasGenerated = true;
        }

        // its reward popup comes with the results
        public void butterFlyTaken() {
            butterFlyCaught = true;
            // Clearing the reference marks the butterfly as no longer on the road. butterFlyCaught
            // stays true until resetRun.
            butterFly = null;
        }
    #endregion

    #region POWERUPS
        private static int getPowerupIdx(ePowerup p) {
            // This is a linear search by type; it returns -1 when the type is not in
            // GameBalance.Powerups.
            for (int i = 0; i < GameBalance.Powerups.Length; ++i) {
                if (GameBalance.Powerups[i].type == p) {
                    return i;
                }
            }
            return -1;
        }

        private bool isPowerupOn(ePowerup p) {
            int idx = getPowerupIdx(p);
            return idx >= 0 && powerupTime[idx] > 0f;
        }

        // Invulnerablity: shield for its time; SlowMotion: slower steps for its time; ExtraLife: one saved death
        public void activatePowerup(ePowerup p) {
            int idx = getPowerupIdx(p);
            if (idx < 0) {
                return;
            }
            SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.fx_Powerup, 1);
            // The HUD shows the component at full (1).
            Hud.setPowerupComp(idx, true, 1f);
            if (p == ePowerup.ExtraLife) {
                // Picking up a second extra life while holding one still leaves exactly one.
                extraLives = 1;
                return;
            }
            // Picking up a power-up that is already on restarts its full time; it does not add to
            // it.
            powerupTime[idx] = GameBalance.Powerups[idx].lifeTime;
            if (p == ePowerup.Invulnerablity) {
                setGhostMode(true);
            }
        }

        private void updatePowerups() {
            for (int i = 0; i < powerupTime.Length; ++i) {
                if (powerupTime[i] <= 0f) {
                    continue;
                }
                powerupTime[i] -= Time.deltaTime;
                if (powerupTime[i] > 0f) {
                    // The HUD gets the fraction of time left: with a lifeTime of 10 and 4 s left,
                    // it shows 0.4.
                    Hud.setPowerupComp(i, true, powerupTime[i] / GameBalance.Powerups[i].lifeTime);
                    continue;
                }
                // The time is set to exactly 0 so later frames skip this power-up. Ghost mode ends
                // together with the shield.
                powerupTime[i] = 0f;
                Hud.setPowerupComp(i, false);
                if (GameBalance.Powerups[i].type == ePowerup.Invulnerablity) {
                    setGhostMode(false);
                }
            }
        }

        private void setGhostMode(bool on) {
            for (int i = 0; i < snake.Count; ++i) {
                snake[i].updateGhostMode(on);
            }
        }

        // the egg a PowerupSpawner spawns: a random power-up that fits the mode, ePowerup.Invalid (-1) when none does
        public static ePowerup getNextPowerup(int gameMode) {
            GameMode gm = Gamelogic.GM();
            List<ePowerup> fits = new List<ePowerup>();
            for (int i = 0; i < GameBalance.Powerups.Length; ++i) {
                ePowerup p = GameBalance.Powerups[i].type;
                if (p == ePowerup.SlowMotion && gameMode == (int)eGameModes.Soccer) {
                    continue;                                   // the match keeps its pace
                }
                // When no run exists, the extra life stays a candidate.
                if (p == ePowerup.ExtraLife && gm != null && gm.extraLives > 0) {
                    continue;                                   // one extra life at a time
                }
                fits.Add(p);
            }
            // Random.Range with ints leaves out its upper bound, so every power-up that fits has
            // an equal chance.
            return fits.Count > 0 ? fits[Random.Range(0, fits.Count)] : ePowerup.Invalid;
        }
    #endregion

    #region EFFECTS
        // a Particle prefab (Particles/<type>) at t that removes itself
        public void playParticleEffect(Constants.eParticelType type, Transform t, eRoadObjectType rot) {
            // The prefab is looked up by the enum's name under Resources/Particles. A missing
            // prefab or a null transform plays nothing.
            Object res = Resources.Load("Particles/" + type);
            if (res == null || t == null) {
                return;
            }
            GameObject go = (GameObject)Object.Instantiate(res);
            // The name joins the effect type and the road object type, for example a wall crush on
            // a breakable wall.
            go.name = type + "_" + rot;
            go.transform.parent = Gamelogic.Instance.gameWorld;
            go.transform.position = t.position;
            Particle p = go.GetComponent<Particle>();
            if (p != null) {
                // Only a Particle removes itself after its lifeTime. A prefab without one stays in
                // the game world.
                p.play();
            }
        }

        public void playDelayedSFX(SoundManager.eSoundClip2D clip, float delay) {
            // The sound plays after the delay even if the run ends in the meantime, because
            // nothing checks runState.
            Gamelogic.Instance.StartCoroutine(_delayedSFX(clip, delay));
        }

        private IEnumerator _delayedSFX(SoundManager.eSoundClip2D clip, float delay) {
            yield return new WaitForSeconds(delay);
            SoundManager.Instance.Play2D(clip, 1);
        }
    #endregion
}
