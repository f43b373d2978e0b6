/*
 * Moves simple enemies back and forth along x in game mode, turning them around at walls and at
 * other enemies, and freezes their animation outside game mode. Enemy0_Return's trigger sets
 * is_stopping and flips Enemy0_Move.vec; Enemy0_Move reads both on its next FixedUpdate and clears
 * is_stopping at the end of each step.
 */
using UnityEngine;

/// <summary>
/// Moves the transform by speed each step, snapped to a multiple of speed, and nudges it 0.08
/// against its facing on the first step it fails to move; Start overwrites speed with 0.02.
/// </summary>
public class Enemy0_Move : MonoBehaviour {
    public int vec;
    public float speed;
    private Vector3 walk;
    private Quaternion ang;
    private float fixedx;
    private GameObject player;
    private GameMode gm;
    private GameObject Enemy;
    private Vector2 prepos;
    private int fixcount;
    public bool is_stopping;
    private void Start() {
        this.player = GameObject.FindWithTag("Player");
        this.gm = this.player.GetComponent<GameMode>();
        this.speed = 0.02f;
        this.fixcount = 1;
    }
    private void FixedUpdate() {
        if (this.gm.gamemode == GameMode.Gamemode.game) {
            this.GetComponent<Animator>().SetBool("walk", true);
            this.fixedx = this.PositionFix();
            // While is_stopping is set, walk keeps its value from the last step that recomputed
            // it, so vec changes made by Enemy0_Return wait until a step without contact.
            if (!this.is_stopping) {
                this.walk = new Vector3(this.vec * this.speed - this.fixedx, 0f, 0f);
            }
            this.gameObject.transform.position = this.gameObject.transform.position + this.walk;
            this.BugFix();
            this.AngleChange();
        }
        else {
            this.GetComponent<Animator>().SetBool("walk", false);
        }
        // Clears the flag after every step (GetComponentInParent also finds this component
        // itself); Enemy0_Return sets it again on each trigger stay.
        this.gameObject.GetComponentInParent<Enemy0_Move>().is_stopping = false;
    }
    private void BugFix() {
        if (Vector2.Distance(this.prepos, this.gameObject.transform.position) == 0f) {
            this.fixcount--;
        }
        else {
            this.fixcount = 1;
        }
        if (this.fixcount == 0) {
            if (this.gameObject.transform.rotation.eulerAngles.y < 1f) {
                this.gameObject.transform.position = this.gameObject.transform.position + new Vector3(-0.08f, 0f, 0f);
            }
            else {
                if (this.gameObject.transform.rotation.eulerAngles.y > 179f) {
                    this.gameObject.transform.position = this.gameObject.transform.position + new Vector3(0.08f, 0f, 0f);
                }
            }
        }
        this.prepos.x = this.gameObject.transform.position.x;
        this.prepos.y = this.gameObject.transform.position.y;
    }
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
}

public class Enemy0_Return : MonoBehaviour {
    private void Start() {
    }
    /// <summary>
    /// vec is negated once for each child named EnemyGroundJudge whose GroundJudge reports ground;
    /// contact while airborne only holds the current walk.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other) {
        if (other.tag == "Block" || other.tag == "Field" || other.tag == "Enemy") {
            this.gameObject.GetComponentInParent<Enemy0_Move>().is_stopping = true;
            foreach (Transform child in this.gameObject.transform.parent) {
                if (child.name != "EnemyGroundJudge" || !child.gameObject.GetComponent<GroundJudge>().isGrouded) {
                    continue;
                }
                this.gameObject.GetComponentInParent<Enemy0_Move>().vec *= -1;
            }
        }
    }
}

public class Enemy_Return : MonoBehaviour {
    private void Start() {
    }
    private void OnCollision2D(Collision2D other) {
    }
}

/// <summary>
/// Freezes the animator outside game mode and resumes it at normal speed in game mode, checked
/// every step.
/// </summary>
public class Enemy_Stopanimation : MonoBehaviour {
    private GameMode gm;
    private GameObject player;
    private void Start() {
        this.player = GameObject.FindWithTag("Player");
        this.gm = this.player.GetComponent<GameMode>();
    }
    private void FixedUpdate() {
        if (this.gm.gamemode != GameMode.Gamemode.game) {
            this.gameObject.GetComponent<Animator>().speed = 0f;
        }
        else {
            this.gameObject.GetComponent<Animator>().speed = 1f;
        }
    }
}
