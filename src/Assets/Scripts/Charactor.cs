/*
 * Drives a walking character through a stage: child trigger sensors report ground, walls and gaps,
 * and scripts on the character body turn those flags into walking, jumping, turning back, dying
 * and reaching the goal. The GameMode on the object tagged Player gates the movement, jump, item
 * and pause scripts, and Move, DeathJudge and GoalJudge also write it. Sensor scripts
 * (GroundJudge, JumpJudge, JumpJudge2, JumpJudge3, ReturnJudge) set public flags in trigger
 * callbacks, and Move, Jump and ReturnJudge read them on later physics steps. DeathJudge and
 * GoalJudge each run a countdown that ends in a reset, a respawn or a scene load, and GoalJudge
 * records stage progress in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the death sequence once is_death is set (EnemyJudge sets it, LoopPosition clears it):
/// colliders off, a spin-and-fall animation, then after 75 frames either Reset.ResetObj on the
/// player or, in tutorial mode, a fresh copy of the character at its start position.
/// </summary>
public class DeathJudge : MonoBehaviour {
    public bool is_death;
    private GameObject player;
    public AudioClip deathse;
    private int countdown;
    /// <summary>
    /// Length of the death sequence in Update calls, so it depends on frame rate; Death_Animation
    /// compares countdown against it to detect the first frame.
    /// </summary>
    private int countdownfirstset;
    public bool tutorial;
    private GameObject tutorialchara;
    private GameObject CharaCenter;
    private void Start() {
        this.is_death = false;
        this.countdownfirstset = 75;
        this.countdown = this.countdownfirstset;
        this.player = GameObject.FindWithTag("Player");
        // The spin pivot; tutorial characters use a separately named centre object.
        this.CharaCenter = !this.tutorial ? GameObject.Find("CharaCenter") : GameObject.Find("TutorialCharaCenter");
    }
    private void Update() {
        if (!this.tutorial) {
            // Starting at 75, the 75th call decrements to 0 and calls ResetObj; the next call
            // still runs (0 >= 0) and leaves countdown at -1, after which the block is skipped, so
            // ResetObj fires once.
            if (this.is_death && this.countdown >= 0) {
                this.Invalid_ColRid();
                // Forces normal speed so the death sequence isn't played at the doubled rate
                // Move.Change_Hispeed can set.
                Time.timeScale = 1f;
                // Death mode also stops Move from walking and makes Change_Hispeed ignore calls.
                this.player.GetComponent<GameMode>().gamemode = GameMode.Gamemode.death;
                this.Death_Animation();
                this.countdown--;
                if (this.countdown == 0) {
                    this.player.GetComponent<Reset>().ResetObj();
                }
            }
        } else {
            if (this.tutorial && this.is_death) {
                // The tutorial branch doesn't depend on gamemode, so Move is disabled directly to
                // stop the walking.
                this.gameObject.GetComponent<Move>().enabled = false;
                this.Invalid_ColRid();
                this.Death_Animation();
                this.countdown--;
                if (this.countdown == 0) {
                    this.CreateTutorialChara();
                    // countdown is never reset in this branch because the object is destroyed and
                    // replaced by a newly instantiated copy.
                    Destroy(this.gameObject);
                }
            }
        }
    }
    /// <summary>
    /// Loads the TutorialCharactor prefab from Resources, places it at this object's
    /// LoopPosition.startpos under the object named Tutorial, and copies this object's name so name
    /// checks such as Jump.JumpSE still match.
    /// </summary>
    private void CreateTutorialChara() {
        this.tutorialchara = (GameObject)Resources.Load("TutorialCharactor");
        GameObject chara = (GameObject)Instantiate(this.tutorialchara, this.gameObject.GetComponent<LoopPosition>().startpos, Quaternion.identity);
        chara.transform.SetParent(GameObject.Find("Tutorial").transform);
        chara.name = this.gameObject.name;
    }
    private void DeathSE() {
        this.gameObject.GetComponent<SEManager>().SEShot(this.deathse);
    }
    /// <summary>
    /// Disables this object's BoxCollider2D and that of every child except the back-block judge and
    /// the two centre objects, then makes the body kinematic so gravity and contacts no longer move
    /// it and Death_Animation alone positions it.
    /// </summary>
    private void Invalid_ColRid() {
        this.gameObject.GetComponent<BoxCollider2D>().enabled = false;
        foreach (Transform child in this.transform) {
            if (child.name != "BlockJudge5(BackBlock)" && child.name != "CharaCenter" && child.name != "TutorialCharaCenter") {
                child.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            }
        }
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
    }
    private void Death_Animation() {
        // Only the first call, while countdown still equals 75, starts the death animation and,
        // outside the tutorial, the sound.
        if (this.countdown == this.countdownfirstset) {
            this.gameObject.GetComponent<Animator>().SetBool("death", true);
            if (!this.tutorial) {
                this.DeathSE();
            }
        }
        // countdown never exceeds countdownfirstset, so this runs on every call: a spin about
        // CharaCenter at 360 degrees per second of game time plus a drop of 0.05 units per call.
        if (this.countdown <= this.countdownfirstset) {
            if (this.tutorial) {
                this.CharaCenter = GameObject.Find("TutorialCharaCenter");
            }
            this.transform.RotateAround(new Vector3(this.CharaCenter.transform.position.x, this.CharaCenter.transform.position.y, 0f), this.transform.forward, Time.deltaTime * 360f);
            Vector3 pos = this.gameObject.transform.position;
            pos.y -= 0.05f;
            this.gameObject.transform.position = pos;
        }
    }
}

/// <summary>
/// Child sensor that marks the parent DeathJudge dead while its collider stays in contact with an
/// object tagged Enemy.
/// </summary>
public class EnemyJudge : MonoBehaviour {
    private void Start() {
    }
    private void OnCollisionStay2D(Collision2D other) {
        if (other.gameObject.tag == "Enemy") {
            this.gameObject.GetComponentInParent<DeathJudge>().is_death = true;
        }
    }
}

/// <summary>
/// Counts the Item-tagged objects present at Start as the total, shows total and collected count as
/// sprites named item_&lt;n&gt;, and raises completeitem once the count is reached; GoalJudge reads
/// that flag from the same object.
/// </summary>
public class GetItem : MonoBehaviour {
    private AudioClip itemse;
    private GameObject player;
    private int maxitemcnt;
    public bool completeitem;
    private int itemcurrent;
    private GameObject item_max;
    private GameObject item_current;
    private void Start() {
        GameObject[] items = GameObject.FindGameObjectsWithTag("Item");
        // Items created after Start aren't in the total, but picking one up still increments
        // itemcurrent.
        this.maxitemcnt = items.Length;
        this.player = GameObject.FindWithTag("Player");
        // In auto mode no display, sound or counters are set up, and Update skips the display.
        if (this.player.GetComponent<GameMode>().gamemode != GameMode.Gamemode.auto) {
            this.itemcurrent = 0;
            this.completeitem = false;
            this.item_current = GameObject.Find("item_current");
            this.item_max = GameObject.Find("item_max");
            Sprite sprite = Resources.Load<Sprite>("item_" + this.maxitemcnt);
            this.item_max.GetComponent<Image>().sprite = sprite;
            this.itemse = (AudioClip)Resources.Load("ItemSE");
        }
    }
    private void Update() {
        if (this.player.GetComponent<GameMode>().gamemode != GameMode.Gamemode.auto) {
            // Reloads the sprite for the current count every frame, e.g. item_3 after three
            // pickups.
            Sprite sprite = Resources.Load<Sprite>("item_" + this.itemcurrent);
            this.item_current.GetComponent<Image>().sprite = sprite;
        }
    }
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Item") {
            Destroy(other.gameObject);
            this.PlaySE();
            this.itemcurrent++;
            // Uses <= so the flag also holds if more items are collected than were counted; with
            // zero items at Start the flag stays false until a first pickup.
            if (this.maxitemcnt <= this.itemcurrent) {
                this.completeitem = true;
            }
        }
    }
    private void PlaySE() {
        this.gameObject.GetComponentInParent<SEManager>().SEShot(this.itemse);
    }
}

/// <summary>
/// Runs the goal sequence after the character lands in a Goal trigger, then, at the end of a
/// 140-step countdown, saves item and stage progress to PlayerPrefs and picks the next scene. Stage
/// number 0 is the tutorial and saves nothing.
/// </summary>
public class GoalJudge : MonoBehaviour {
    private bool is_goal;
    private GameObject player;
    private GameMode gamemode;
    private int countdown;
    public AudioClip goalse;
    public int stagenumber;
    private bool gotostory;
    private bool is_complete;
    private bool tutorialend;
    private bool tutorial_scenechange;
    private void Start() {
        // Counted in FixedUpdate steps: the fanfare starts 20 steps after the goal, and progress
        // is saved when it reaches 0.
        this.countdown = 140;
        this.is_goal = false;
        this.player = GameObject.FindWithTag("Player");
        this.gamemode = this.player.GetComponent<GameMode>();
    }
    private void FixedUpdate() {
        // Decrements only after the goal and stops at -1, so the countdown == 0 block below runs
        // exactly once.
        if (this.is_goal && this.countdown >= 0) {
            this.countdown--;
        }
        if (this.countdown == 120) {
            this.GoalSE();
            this.gameObject.GetComponentInParent<Animator>().SetBool("goal", true);
        }
        if (this.countdown == 0) {
            if (this.stagenumber != 0) {
                // Item<n> is 2 once a clear collected every item and 1 for a clear without all; an
                // existing 2 is kept.
                if (this.gameObject.GetComponent<GetItem>().completeitem || PlayerPrefs.GetInt("Item" + this.stagenumber) == 2) {
                    PlayerPrefs.SetInt("Item" + this.stagenumber, 2);
                }
                else {
                    PlayerPrefs.SetInt("Item" + this.stagenumber, 1);
                }
                int stage = PlayerPrefs.GetInt("Stage");
                int world = PlayerPrefs.GetInt("World");
                // Unlocking only advances when the cleared stage is the latest unlocked one;
                // replays of earlier stages only update their item record.
                if (this.stagenumber == stage) {
                    if (stage < 64) {
                        PlayerPrefs.SetInt("Stage", stage + 1);
                    }
                    else {
                        PlayerPrefs.SetInt("ClearAllStage", 1);
                    }
                    // True for stages 8, 16, ..., 64: clearing 16 unlocks 17, queues a story scene
                    // and raises World; clearing 56 unlocks 57 and queues its story without
                    // raising World; clearing 64 sets ClearAllStage and queues no story.
                    if ((stage + 1) % 8 == 1) {
                        if (stage != 64) {
                            this.gotostory = true;
                        }
                        if (stage < 56) {
                            PlayerPrefs.SetInt("World", world + 1);
                        }
                    }
                }
                // Uses the values read before the update above; while the saved Stage is 57 and
                // World is 7, World becomes 8 only if Item1 to Item56 are all 2, since the loop
                // breaks at the first that isn't.
                if (stage == 57 && world == 7) {
                    for (int i = 1; i <= 56; i++) {
                        if (PlayerPrefs.GetInt("Item" + i) != 2) {
                            break;
                        }
                        if (i == 56) {
                            PlayerPrefs.SetInt("World", 8);
                        }
                    }
                }
                // Once all stages are cleared and WatchLast isn't 1, a full set of 2s for Item1 to
                // Item64 sets ItemComplete and routes to the Complete scene.
                if (PlayerPrefs.GetInt("ClearAllStage") == 1 && PlayerPrefs.GetInt("WatchLast") != 1) {
                    for (int j = 1; j <= 64; j++) {
                        if (PlayerPrefs.GetInt("Item" + j) != 2) {
                            break;
                        }
                        if (j == 64) {
                            PlayerPrefs.SetInt("ItemComplete", 1);
                            this.is_complete = true;
                        }
                    }
                }
            }
            // A story scene plays at most once: its Story<n> flag, with n = stagenumber / 8 (stage
            // 16 gives Story2), is set before loading. Story takes priority over Complete, which
            // takes priority over Map.
            if (this.gotostory && PlayerPrefs.GetInt("Story" + (this.stagenumber / 8)) != 1) {
                PlayerPrefs.SetInt("Story" + (this.stagenumber / 8), 1);
                FadeManager.Instance.LoadLevel("Story" + (this.stagenumber / 8), 0.35f);
            }
            else {
                if (this.is_complete) {
                    FadeManager.Instance.LoadLevel("Complete", 0.8f);
                }
                else {
                    if (this.stagenumber != 0) {
                        FadeManager.Instance.LoadLevel("Map", 0.1f);
                    }
                    else {
                        // The tutorial doesn't load Map here; the check below waits for it.
                        this.tutorialend = true;
                    }
                }
            }
        }
        // Waits until BundleManager's LoadBundle_Stage reports loadprogress 1, then loads Map;
        // tutorial_scenechange keeps LoadLevel from being called again on later steps.
        if (this.stagenumber == 0 && this.tutorialend && GameObject.Find("BundleManager").GetComponent<LoadBundle_Stage>().loadprogress == 1f && !this.tutorial_scenechange) {
            this.tutorial_scenechange = true;
            FadeManager.Instance.LoadLevel("Map", 0.1f);
        }
    }
    public void goaljump() {
    }
    private void OnTriggerEnter2D(Collider2D other) {
    }
    private void GoalSE() {
        this.gameObject.GetComponentInParent<SEManager>().SEShot(this.goalse);
    }
    private void OnTriggerStay2D(Collider2D other) {
        // Near the goal, high speed is cancelled, and Move.aroundgoal makes Change_Hispeed keep
        // the time scale at 1.
        if (other.transform.name == "AroundGoal") {
            this.gameObject.GetComponentInParent<Move>().aroundgoal = true;
            Time.timeScale = 1f;
        }
        // The goal only counts when the sibling GroundJudge reports ground, so crossing the
        // trigger mid-air does nothing; DeathJudge is disabled so a later enemy contact can't
        // start the death sequence.
        if (other.tag == "Goal" && this.gameObject.transform.parent.GetComponentInChildren<GroundJudge>().isGrouded) {
            this.is_goal = true;
            this.gameObject.GetComponentInParent<DeathJudge>().enabled = false;
            this.gameObject.GetComponentInParent<Animator>().SetBool("pause", true);
            // Outside the tutorial, goal mode stops Move from walking and Jump from jumping.
            this.gamemode.gamemode = GameMode.Gamemode.goal;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (other.transform.name == "AroundGoal") {
            this.gameObject.GetComponentInParent<Move>().aroundgoal = false;
        }
    }
}

/// <summary>
/// Ground sensor: grndout is set back to true at the end of every FixedUpdate and cleared by any
/// Block or Field trigger stay, so isGrouded is true only if such contact was reported since the
/// previous step.
/// </summary>
public class GroundJudge : MonoBehaviour {
    public bool isGrouded;
    private bool grndout;
    private void Start() {
        this.isGrouded = false;
        this.grndout = true;
    }
    private void FixedUpdate() {
        if (this.grndout) {
            this.isGrouded = false;
        }
        else {
            this.isGrouded = true;
        }
        this.grndout = true;
    }
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Block") {
            this.grndout = false;
        }
        if (other.tag == "Field") {
            this.grndout = false;
        }
    }
}

/// <summary>
/// Applies the jump that sensor scripts request through jumpjudge, but only while the character is
/// grounded and fully at rest.
/// </summary>
public class Jump : MonoBehaviour {
    private GroundJudge groundjudge;
    public bool jumpjudge;
    private Rigidbody2D rb;
    private SEManager semanage;
    private AudioClip Jumpse;
    public bool title;
    private GameObject player;
    public bool tutorial;
    private void Start() {
        this.Jumpse = (AudioClip)Resources.Load("jump08");
        this.rb = this.gameObject.GetComponent<Rigidbody2D>();
        this.semanage = this.gameObject.GetComponent<SEManager>();
        this.groundjudge = this.gameObject.GetComponentInChildren<GroundJudge>();
        this.player = GameObject.FindWithTag("Player");
    }
    private void FixedUpdate() {
        if (this.player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.game || this.player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.auto || this.tutorial) {
            Physics2D.gravity = new Vector3(0f, -9.81f);
            // velocity == Vector2.zero is an exact comparison, so a jump starts only once the body
            // has fully stopped, including vertically.
            if (this.groundjudge.isGrouded && this.gameObject.GetComponent<Rigidbody2D>().velocity == Vector2.zero) {
                // If the jump animation is still on from the last jump, this resting step only
                // clears it and discards the request; a sensor has to set jumpjudge again before
                // the next jump.
                if (!this.jumpjudge || this.GetComponent<Animator>().GetBool("jump")) {
                    this.GetComponent<Animator>().SetBool("jump", false);
                }
                else {
                    if (!this.title) {
                        this.JumpSE();
                    }
                    // Upward speed 5 with no horizontal part; horizontal motion comes from Move
                    // shifting the transform.
                    this.rb.velocity = new Vector2(0f, 5f);
                    this.GetComponent<Animator>().SetBool("jump", true);
                }
                // Any request is consumed on a resting step, whether or not it was used.
                this.jumpjudge = false;
            }
        }
    }
    private void JumpSE() {
        if (this.gameObject.name == "Charactor") {
            this.semanage.SEShot(this.Jumpse);
        }
    }
    private void goaljump() {
        this.rb.velocity = new Vector2(0f, 3.5f);
    }
}

/// <summary>
/// Front sensor: a Block or Field inside it requests a jump unless the child JumpJudge3 also
/// touches one, in which case frontblock is set instead; stopjudge tracks any contact, and Move
/// reads stopjudge and frontblock.
/// </summary>
public class JumpJudge : MonoBehaviour {
    public bool stopjudge;
    public bool frontblock;
    private Jump jump;
    private JumpJudge3 jj3;
    private void Start() {
        this.jump = this.GetComponentInParent<Jump>();
        this.jj3 = this.gameObject.GetComponentInChildren<JumpJudge3>();
        this.jump.jumpjudge = false;
    }
    private void FixedUpdate() {
        // While in contact, re-enables the collider and wakes the parent body every step; a
        // sleeping Rigidbody2D stops receiving OnTriggerStay2D, which would freeze these flags.
        if (this.stopjudge) {
            this.gameObject.GetComponent<Collider2D>().enabled = true;
            this.gameObject.GetComponentInParent<Rigidbody2D>().WakeUp();
        }
    }
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            if (!this.jj3.CancelJump) {
                this.jump.jumpjudge = true;
            }
            else {
                this.frontblock = true;
            }
            this.stopjudge = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            // Exiting any one Block or Field clears all three flags even if another is still
            // inside; the next stay callback sets them again.
            this.jump.jumpjudge = false;
            this.frontblock = false;
            this.stopjudge = false;
        }
    }
}

/// <summary>
/// Requests a jump when its trigger has been clear of Block and Field for more than one step while
/// the character is grounded.
/// </summary>
public class JumpJudge2 : MonoBehaviour {
    private Jump jump;
    private GroundJudge gjc;
    private bool onBlock;
    private bool jumpflug;
    private void Start() {
        this.jump = this.GetComponentInParent<Jump>();
        this.jumpflug = false;
    }
    private void FixedUpdate() {
        if (!this.onBlock) {
            this.gjc = this.gameObject.transform.parent.GetComponentInChildren<GroundJudge>();
            // jumpflug is true only from the second consecutive clear step: step 1 clear arms it,
            // step 2 clear and grounded requests the jump, and any step with contact disarms it.
            if (this.gjc.isGrouded && this.jumpflug) {
                this.jump.jumpjudge = true;
            }
            this.jumpflug = true;
        }
        else {
            this.jumpflug = false;
        }
    }
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            this.onBlock = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            this.onBlock = false;
        }
    }
}

/// <summary>
/// Upper front sensor: CancelJump is true while a Block or Field overlaps it; JumpJudge then
/// withholds the jump, and ReturnJudge turns the character back.
/// </summary>
public class JumpJudge3 : MonoBehaviour {
    public bool CancelJump;
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            this.CancelJump = true;
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field") {
            this.CancelJump = false;
        }
    }
}

/// <summary>
/// When loop is on and the object has moved right past endpos.x, clears death and moves it back to
/// startpos; only the x of endpos is used. DeathJudge also uses startpos to respawn tutorial
/// characters.
/// </summary>
public class LoopPosition : MonoBehaviour {
    public Vector2 startpos;
    public Vector2 endpos;
    public bool loop;
    private void Start() {
    }
    private void FixedUpdate() {
        if (this.gameObject.transform.position.x > this.endpos.x && this.loop) {
            // Clearing is_death stops DeathJudge.Update from continuing the death sequence.
            this.gameObject.GetComponent<DeathJudge>().is_death = false;
            this.GetComponent<Animator>().SetBool("death", false);
            this.gameObject.transform.position = this.startpos;
        }
    }
}

/// <summary>
/// Walks the character along x by shifting its transform, snapped to multiples of speed, and turns
/// it to face vec. It stops against walls behind and in front, unsticks the character when it fails
/// to move, and offers Change_Hispeed and Change_Stop for speed and pause toggling.
/// </summary>
public class Move : MonoBehaviour {
    private bool hit;
    private bool moveflug;
    private bool isstop;
    public bool aroundgoal;
    private Vector3 walk;
    private float speed;
    public float AutoModespeed;
    public bool tutorial;
    /// <summary>
    /// Direction of travel: 1 right, -1 left; ReturnJudge reverses it.
    /// </summary>
    public int vec;
    private Quaternion ang;
    private float fixedx;
    private BackJudge bj;
    private JumpJudge jj;
    private GameMode gm;
    private GameObject player;
    private GameObject MoveCamera;
    private Vector2 prepos;
    /// <summary>
    /// Step counter for Bugfix: it is 1 while moving and reaches 0 on the first step without
    /// movement.
    /// </summary>
    private int fixcount;
    /// <summary>
    /// Debounce for Change_Stop, in FixedUpdate steps; it starts at 20, so the toggle is ignored
    /// for the first 20 steps.
    /// </summary>
    private int pausecount;
    private void Start() {
        this.player = GameObject.FindGameObjectWithTag("Player");
        this.gm = this.player.GetComponent<GameMode>();
        if (this.gm.gamemode == GameMode.Gamemode.auto || this.tutorial) {
            this.GetComponent<Animator>().SetBool("pause", false);
        }
        this.MoveCamera = GameObject.Find("MoveCamera");
        this.hit = false;
        this.moveflug = true;
        this.speed = 0.02f;
        this.isstop = false;
        this.aroundgoal = false;
        this.fixcount = 1;
        this.pausecount = 20;
    }
    private void FixedUpdate() {
        // Auto and tutorial runs walk regardless of gamemode; otherwise walking needs game mode,
        // which also turns off any animator pause.
        if (this.gm.gamemode == GameMode.Gamemode.auto || this.tutorial) {
            this.WalkChara();
            if (this.gameObject.tag == "Charactor") {
                this.StopChara();
            }
        }
        else {
            this.gm = this.player.GetComponent<GameMode>();
            if (this.gm.gamemode == GameMode.Gamemode.game) {
                if (this.GetComponent<Animator>().GetBool("pause")) {
                    this.GetComponent<Animator>().SetBool("pause", false);
                }
                this.WalkChara();
                if (this.gameObject.tag == "Charactor") {
                    this.StopChara();
                }
            }
        }
        if (this.pausecount > 0) {
            this.pausecount--;
        }
    }
    private void WalkChara() {
        // Walking is blocked only when three things hold at once: a Block or Field collision, no
        // ground, and contact ahead.
        if (!this.hit || this.gameObject.GetComponentInChildren<GroundJudge>().isGrouded || !this.gameObject.GetComponentInChildren<JumpJudge>().stopjudge) {
            this.fixedx = this.PositionFix();
            // Subtracting fixedx lands each step on a multiple of speed: at x = 1.013, fixedx is
            // -0.007, and a rightward step moves 0.027 to 1.04.
            this.walk = new Vector3(this.vec * this.speed - this.fixedx, 0f, 0f);
            if (this.gm.gamemode == GameMode.Gamemode.auto) {
                if (this.AutoModespeed == 0f) {
                    this.gameObject.GetComponent<Animator>().speed = 1f;
                    this.gameObject.GetComponent<Animator>().SetBool("pause", true);
                }
                else {
                    // Animation rate follows the auto speed relative to the base 0.02, e.g.
                    // AutoModespeed 0.04 plays it at 2x; a speed of 0 sets the pause flag at rate
                    // 1.
                    this.gameObject.GetComponent<Animator>().speed = this.AutoModespeed / this.speed;
                    this.gameObject.GetComponent<Animator>().SetBool("pause", false);
                }
                this.walk = new Vector3(this.AutoModespeed * this.vec - this.fixedx, 0f, 0f);
            }
            this.AngleChange();
            // After a blocked step moveflug is false, so the first step that passes the check
            // again only re-arms it without moving.
            if (this.moveflug && !this.isstop) {
                this.gameObject.transform.position = this.gameObject.transform.position + this.walk;
            }
            this.moveflug = true;
        }
        else {
            this.moveflug = false;
        }
        // Auto runs are never nudged by Bugfix.
        if (this.gm.gamemode == GameMode.Gamemode.game) {
            this.Bugfix();
        }
    }
    /// <summary>
    /// If walking is expected but the position is exactly unchanged since the previous call, nudges
    /// the character 0.03 against its facing: left when facing 0 degrees, right when facing 180.
    /// fixcount only hits 0 on the first stuck step, so a character that stays stuck is nudged once
    /// until it moves again, which resets fixcount to 1.
    /// </summary>
    private void Bugfix() {
        if (!this.GetComponent<Animator>().GetBool("pause") && !this.GetComponent<Animator>().GetBool("stop")) {
            if (Vector2.Distance(this.prepos, this.gameObject.transform.position) == 0f) {
                this.fixcount--;
            }
            else {
                this.fixcount = 1;
            }
            if (this.fixcount == 0) {
                if (this.gameObject.transform.rotation.eulerAngles.y < 1f) {
                    this.gameObject.transform.position = this.gameObject.transform.position + new Vector3(-0.03f, 0f, 0f);
                }
                else {
                    if (this.gameObject.transform.rotation.eulerAngles.y > 179f) {
                        this.gameObject.transform.position = this.gameObject.transform.position + new Vector3(0.03f, 0f, 0f);
                    }
                }
            }
        }
        // prepos is updated on every call, also while paused or stopped, so the comparison always
        // uses the previous call's position.
        this.prepos.x = this.gameObject.transform.position.x;
        this.prepos.y = this.gameObject.transform.position.y;
    }
    /// <summary>
    /// With a block behind (BackJudge) and contact ahead (JumpJudge.stopjudge), the character stops
    /// and also shows the stop animation if frontblock is set; otherwise any stop is cancelled.
    /// </summary>
    private void StopChara() {
        this.bj = this.gameObject.GetComponentInChildren<BackJudge>();
        if (this.bj.backblock) {
            this.StopJudge();
        }
        else {
            this.StopCancel();
        }
    }
    private void StopAnimation() {
        this.GetComponent<Animator>().SetBool("stop", true);
    }
    /// <summary>
    /// Values of vec other than 1 and -1 keep the previous rotation.
    /// </summary>
    private void AngleChange() {
        switch (this.vec) {
            case 1:
                this.ang.eulerAngles = new Vector3(0f, 0f, 0f);
                break;
            case -1:
                this.ang.eulerAngles = new Vector3(0f, 180f, 0f);
                break;
        }
        this.gameObject.transform.rotation = this.ang;
    }
    private void StopJudge() {
        this.jj = this.gameObject.GetComponentInChildren<JumpJudge>();
        if (this.jj.stopjudge) {
            this.isstop = true;
            if (this.jj.frontblock) {
                this.StopAnimation();
            }
        }
        else {
            this.StopCancel();
        }
    }
    private void StopCancel() {
        this.isstop = false;
        this.GetComponent<Animator>().SetBool("stop", false);
    }
    /// <summary>
    /// Returns the signed offset from x to the nearest multiple of speed, for WalkChara to
    /// subtract. C# float % keeps the sign of x: with speed 0.02, x = 1.005 returns 0.005; x =
    /// 1.013 returns 0.013 - 0.02 = -0.007; x = -1.013 gives remainder -0.013, below -0.01, and
    /// returns 0.007, so a rightward step of 0.013 reaches -1.0.
    /// </summary>
    private float PositionFix() {
        float remainder = this.gameObject.transform.position.x % this.speed;
        if (remainder >= 0f) {
            if (remainder <= this.speed / 2f) {
                return remainder;
            }
            return remainder - this.speed;
        }
        if (remainder >= -this.speed / 2f) {
            return remainder;
        }
        return this.speed + remainder;
    }
    /// <summary>
    /// Toggles the time scale between 1 and 2 unless dead; near the goal any call sets it to 1, and
    /// other time scales are left unchanged.
    /// </summary>
    public void Change_Hispeed() {
        if (this.gm.gamemode != GameMode.Gamemode.death) {
            if (!this.aroundgoal && Time.timeScale == 1f) {
                Time.timeScale = 2f;
            }
            else {
                if (this.aroundgoal || Time.timeScale == 2f) {
                    Time.timeScale = 1f;
                }
            }
        }
    }
    /// <summary>
    /// Toggles between game and pause at most once per 20 FixedUpdate steps; in other modes the
    /// call only restarts the debounce. Pausing sets MoveCamera's depth to -1 and resuming sets it
    /// to -3, which changes its draw order among cameras.
    /// </summary>
    public void Change_Stop() {
        if (this.pausecount <= 0) {
            this.pausecount = 20;
            if (this.gm.gamemode != GameMode.Gamemode.game) {
                if (this.gm.gamemode == GameMode.Gamemode.pause) {
                    this.MoveCamera.GetComponent<Camera>().depth = -3f;
                    this.gm.gamemode = GameMode.Gamemode.game;
                }
            }
            else {
                this.MoveCamera.GetComponent<Camera>().depth = -1f;
                this.gm.gamemode = GameMode.Gamemode.pause;
            }
        }
    }
    /// <summary>
    /// hit feeds WalkChara's blocking check; exiting any one Block or Field clears it, even if
    /// another is still touching.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other) {
        if (other.transform.tag == "Block" || other.transform.tag == "Field") {
            this.hit = true;
        }
    }
    private void OnCollisionExit2D(Collision2D other) {
        if (other.transform.tag == "Block" || other.transform.tag == "Field") {
            this.hit = false;
        }
    }
}

/// <summary>
/// Turns the character around by flipping Move.vec when it is grounded, not rising, and touching a
/// wall that also overlaps the upper front sensor JumpJudge3. Charactor-tagged parents only turn if
/// BackJudge reports no block behind; Enemy-tagged parents also turn when touching another Enemy.
/// </summary>
public class ReturnJudge : MonoBehaviour {
    private bool isreturn;
    private GameObject gj;
    private GameObject bb;
    private GroundJudge gjc;
    private Rigidbody2D rb;
    private GameObject BackBlock;
    private GameObject groundjudge;
    private GameObject frontjump;
    private GameObject Charactor;
    private void Start() {
        // Sibling sensors are found by exact child name; a child with another name leaves its
        // field unset.
        this.Charactor = this.gameObject.transform.parent.gameObject;
        foreach (Transform child in this.Charactor.transform) {
            if (child.name == "BlockJudge5(BackBlock)") {
                this.BackBlock = child.gameObject;
            }
            if (child.name == "GroundJudge") {
                this.groundjudge = child.gameObject;
            }
            if (child.name == "BlockJudge(FrontJump)") {
                this.frontjump = child.gameObject;
            }
        }
        this.isreturn = false;
        this.bb = this.BackBlock;
        this.gj = this.groundjudge;
        this.rb = this.gameObject.GetComponentInParent<Rigidbody2D>();
    }
    private void OnTriggerStay2D(Collider2D other) {
        this.gjc = this.gj.GetComponent<GroundJudge>();
        // && binds tighter than ||, so this reads: (parent Enemy and other Enemy) or other is
        // Block or Field.
        if (this.gameObject.transform.parent.tag == "Enemy" && other.tag == "Enemy" || (other.tag == "Block" || other.tag == "Field")) {
            // isreturn blocks a second flip on the next callback: after a flip, the next
            // qualifying call skips this block and falls through to clear the flag, so flips
            // happen at most every other callback.
            if (this.gjc.isGrouded && (this.rb.velocity.y <= 0f && !this.isreturn)) {
                if (this.gameObject.transform.parent.tag == "Charactor") {
                    if (!this.bb.GetComponent<BackJudge>().backblock) {
                        if (this.frontjump.GetComponentInChildren<JumpJudge3>().CancelJump) {
                            this.gameObject.GetComponentInParent<Move>().vec *= -1;
                            this.isreturn = true;
                        }
                        else {
                            this.isreturn = false;
                        }
                    }
                }
                else {
                    if (this.gameObject.transform.parent.tag == "Enemy") {
                        if (this.frontjump.GetComponentInChildren<JumpJudge3>().CancelJump) {
                            this.gameObject.GetComponentInParent<Move>().vec *= -1;
                            this.isreturn = true;
                        }
                        else {
                            if (other.tag == "Enemy") {
                                this.gameObject.GetComponentInParent<Move>().vec *= -1;
                                this.isreturn = true;
                            }
                            else {
                                this.isreturn = false;
                            }
                        }
                    }
                }
                // Returning here keeps isreturn as just set; every other path clears it below.
                return;
            }
        }
        this.isreturn = false;
    }
}

/// <summary>
/// Freezes a body while gamemode is pause. On entry it saves the velocity, zeroes velocity and
/// gravity and stops the animator; on the return to game mode it restores them. The pause flag
/// makes each transition run once.
/// </summary>
public class RigidPause : MonoBehaviour {
    private GameObject player;
    private Rigidbody2D rb;
    private bool pause;
    private Vector2 vel;
    private void Start() {
        this.player = GameObject.FindWithTag("Player");
        this.rb = this.gameObject.GetComponent<Rigidbody2D>();
    }
    private void FixedUpdate() {
        if (this.player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.pause && !this.pause) {
            // Objects tagged Block or CarryBlock keep their animator speed.
            if (this.gameObject.tag != "Block" && this.gameObject.tag != "CarryBlock") {
                this.GetComponent<Animator>().speed = 0f;
            }
            this.pause = true;
            this.vel = this.rb.velocity;
            this.rb.velocity = Vector2.zero;
            this.rb.gravityScale = 0f;
        }
        else {
            if (this.player.GetComponent<GameMode>().gamemode == GameMode.Gamemode.game && this.pause) {
                if (this.gameObject.tag != "Block" && this.gameObject.tag != "CarryBlock") {
                    this.GetComponent<Animator>().speed = 1f;
                }
                this.pause = false;
                // Gravity is restored as 1, whatever scale the body had before pausing.
                this.rb.gravityScale = 1f;
                this.rb.velocity = this.vel;
            }
        }
    }
    /// <summary>
    /// Uses the same vel field as the FixedUpdate pause, so whichever path saved last is what
    /// either resume path restores.
    /// </summary>
    private void OnPauseGame() {
        this.vel = this.rb.velocity;
        this.rb.isKinematic = true;
    }
    private void OnResumeGame() {
        this.rb.isKinematic = false;
        this.rb.velocity = this.vel;
    }
}
