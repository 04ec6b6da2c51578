/*
 * Drives the player cube. Taps count toward the current gate's number while the cube's color
 * blends along a gradient from the previous gate color to the next, and going past that number
 * reports an overtap to GameScene. Moves are animator states (Roll, Hit, Collect) whose end events
 * arrive through AnimHandler delegates, which rotateThenStartPlay wires and reset clears.
 * positionID tracks the skin's orientation and is looked up in CubeAnglesDict before every move.
 * _endTaps starts at zero, so a tap before nextGate is already an overtap.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [HideInInspector]
    public GameScene game;
    public GameObject playerAvatar;
    public Text textCounter;
    public Color playerInitColor;
    public Renderer cubeRenderer;
    public Transform cubeTransform;
    public Animator anim;
    public Animator animHighscore;
    public ParticleSystem highscoreParticles;
    public GameObject highscoreParticlesContainer;
    public Transform rotateContainer;
    private Color _startColor;
    private Color _targetColor;
    private Color _color;
    private float transitionPercent;
    private bool isChangingColor;
    private int step;
    private RoadBlock _target;
    private CubeGate _gate;
    public AnimHandler animHandler;
    public Transform skinContainer;
    public bool IsPlaying;
    private float _colorTime;
    private float _colorPosition;
    private int _tapsNumber;
    private int _startTaps;
    private int _endTaps;
    private float _targetColorPosition;
    private float _scale;
    private JumpState _jump;
    private float _hangTimeout;
    private Vector3 _crashPosition;
    private Vector3 _startPosition;
    private Vector3 _startSwipePosition;
    private bool _isBeforeSwipe;

    /// <summary>
    /// Two-key blend rebuilt by updateGradient; updateColor and changeColorSmooth pick positions on
    /// it from 0 to 1 by tap progress.
    /// </summary>
    public Gradient _gradient = new Gradient();
    bool canDequeueColor = true;
    
    public bool colorize = true;

    bool needsChangeColor = true;

    private Coroutine changeColorCoroutine;
    private float _startAngle;

    private enum JumpState
    {
        none, up, down, hang
    }

    private GameObject skinChild;

    private bool _isRightDirection;
    /// <summary>
    /// Key into CubeAnglesDict for the skin's current orientation; reset and setSkin both set it to
    /// "1_2".
    /// </summary>
    private string positionID;
    private bool _paused;

    bool isFirstHit = true;
    /// <summary>
    /// Number of taps between the segment's starting count and the gate's number, kept at least 1
    /// so the color fractions never divide by zero.
    /// </summary>
    private int _steps = 1;
    void Awake()
    {
        reset();
    }
    /// <summary>
    /// Returns the cube to its round-start state: stops every coroutine (color blend and opening
    /// spin), restores the initial color and counters, restarts the animator in Idle, hides the
    /// highscore effects and swaps the animation callbacks for no-ops.
    /// </summary>
    public void reset()
    {
        StopAllCoroutines();

        _gate = null;
        _color = _startColor = _targetColor = playerInitColor;
        cubeRenderer.material.color = _color;
        tapsNumber = 0;
        _startTaps = 0;
        _endTaps = 0;
        _steps = 1;

        anim.enabled = false;
        anim.enabled = true;
        anim.Play("Idle");

        // Play is called only while the highscore object is active; the object is then hidden
        // either way.
        if (animHighscore.gameObject.activeInHierarchy)
        {
            animHighscore.Play("Idle");
        }
        animHighscore.gameObject.SetActive(false);

        positionID = "1_2";
        _isRightDirection = true;

        DisableDelegates();

        highscoreParticlesContainer.SetActive(false);
        highscoreParticles.gameObject.SetActive(false);
        skinContainer.transform.localRotation = Quaternion.identity;
        skinContainer.transform.localPosition = new Vector3(-0.5f, 0.5f, 0);

        if (skinChild != null)
        {
            skinChild.transform.localRotation = Quaternion.identity;
        }

        // Both gradient keys are playerInitColor here, so the restarted blend shows that flat
        // color.
        updateGradient(_color, _targetColor);
        updateColor();
    }
    /// <summary>
    /// Empty lambdas are assigned so that animation events arriving after a reset call nothing in
    /// Player.
    /// </summary>
    public void DisableDelegates()
    {
        animHandler.onRollCompleteEvent = () =>
        {
        };

        animHandler.onGateCollectedEvent = () =>
        {
        };

        animHandler.onHitCompleteEvent = () =>
        {
        };

        animHandler.onEatAnimCompleteEvent = () =>
        {
        };
    }
    public void EnableDelegates()
    {
        animHandler.onRollCompleteEvent = onRollComplete;
        animHandler.onGateCollectedEvent = onGateCollected;
        animHandler.onHitCompleteEvent = onHitComplete;
        animHandler.onEatAnimCompleteEvent = onEatAnimComplete;
    }
    /// <summary>
    /// The setter keeps textCounter in step with the count; "F0" prints the int with no decimals.
    /// </summary>
    public int tapsNumber
    {
        get
        {
            return _tapsNumber;
        }
        set
        {
            _tapsNumber = value;
            textCounter.text = _tapsNumber.ToString("F0");
        }
    }
    void updateGradient(Color startColor, Color endColor)
    {
        _gradient.SetKeys(new GradientColorKey[] { new GradientColorKey(startColor, 0.0f), new GradientColorKey(endColor, 1.0f) },
                            new GradientAlphaKey[] { new GradientAlphaKey(1.0f, 0.0f), new GradientAlphaKey(1, 1f) });
    }
    /// <summary>
    /// Starts the next segment: the blend runs from the previous gate's color (white before the
    /// first gate) to gates[0]'s color, across the taps from the current count up to that gate's
    /// number. For example, count 3 and gate number 8 give _steps 5; a gate number at or below the
    /// count still gives 1. gates must hold at least one entry.
    /// </summary>
    public void nextGate(List<CubeGate> gates)
    {

        if (_gate == null)
        {
            _color = Color.white;
        }
        else
        {
            _color = _gate.color;
        }

        _gate = gates[0];
        _startTaps = _tapsNumber;
        _endTaps = _gate.number;

        _steps = Mathf.Clamp(_endTaps - _startTaps, 1, 1000);

        _targetColor = _gate.color;

        updateGradient(_color, _targetColor);

        updateColor();
    }
    /// <summary>
    /// Sets the blend to run from one tap back to the current tap, both as fractions of _steps,
    /// then restarts the coroutine. For example, _startTaps 3, _steps 5 and count 5 give a start of
    /// 1/5 = 0.2 and a target of 2/5 = 0.4; at count 3 both are 0.
    /// </summary>
    public void updateColor()
    {
        if (colorize == false)
        {
            return;
        }
        _colorPosition = Mathf.Clamp(_tapsNumber - 1f - _startTaps, 0f, 100f) / _steps;

        _targetColorPosition = ((float)_tapsNumber - (float)_startTaps) / _steps;
        // Only one blend runs at a time; a new tap restarts it from the previous step instead of
        // queuing behind the old one.
        if (changeColorCoroutine != null)
        {
            StopCoroutine(changeColorCoroutine);
        }
        changeColorCoroutine = StartCoroutine(changeColorSmooth());

    }
    /// <summary>
    /// Advances two gradient units per second, clamped at the target, and stops once it reaches it;
    /// a 0.2 step takes 0.1 s. Setting colorize to false ends the loop at the next frame.
    /// </summary>
    private IEnumerator changeColorSmooth()
    {
        while (colorize)
        {
            _colorPosition += Time.deltaTime * 2;
            Color col = _gradient.Evaluate(Mathf.Clamp(_colorPosition, 0, _targetColorPosition));
            cubeRenderer.material.color = col;

            if (_colorPosition >= _targetColorPosition)
            {
                break;
            }
            yield return null;
        }
        yield return null;
    }
    /// <summary>
    /// The tap is counted first. While the count stays within the gate's number the cube recolors;
    /// the first tap beyond it, and every tap after that, goes to game.overtap.
    /// </summary>
    public void tap()
    {
        tapsNumber++;
        if (_tapsNumber <= _endTaps)
        {
            updateColor();
        }
        else
        {
            game.overtap();
        }
    }
    /// <summary>
    /// Faces the cube toward the target and plays Hit; onHitComplete later hands the failure to the
    /// game.
    /// </summary>
    public void crash(RoadBlock targetPlatform)
    {
        _target = targetPlatform;

        // The move counts as rightward only when the target lies more than 0.05 further along
        // local x; anything else turns the container 90 degrees for a left move.
        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05;

        correctAngles();

        rotateContainer.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, -90, 0);

        anim.Play("Hit");

    }

    public void moveTo(RoadBlock targetPlatform)
    {

        _target = targetPlatform;

        if (_target == null)
        {
            Debug.Log(_target + " NULL!!!");
            return;
        }

        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05;

        correctAngles();

        rotateContainer.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, -90, 0);

        // This undoes the left-turn rotation that correctAngles put on skinContainer, and restores
        // the offset that reset uses, before Roll plays.
        skinContainer.transform.localRotation = Quaternion.identity;
        skinContainer.transform.localPosition = new Vector3(-0.5f, 0.5f, 0);

        anim.Play("Roll");
    }
    /// <summary>
    /// Starts the gate's own collect animation alongside the player's Collect; onGateCollected then
    /// removes the gate and lands the player on the tile.
    /// </summary>
    public void collectGate(RoadBlock targetPlatform)
    {
        _target = targetPlatform;


        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05;

        correctAngles();

        rotateContainer.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, -90, 0);

        targetPlatform.gate.collectAnim();

        anim.Play("Collect");
    }

    /// <summary>
    /// Runs before each move. It snaps the skin to the stored rotation for positionID, turns the
    /// container for a left move, then advances positionID along the matching transition. skinChild
    /// must already be set by setSkin.
    /// </summary>
    void correctAngles()
    {
        CubeTransition currentTransition = CubeAnglesDict.transitions[positionID];

        skinChild.transform.localRotation = CubeAnglesDict.positions[positionID];

        skinContainer.transform.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, 90, 0);


        positionID = _isRightDirection ? currentTransition.right : currentTransition.left;
    }

    /// <summary>
    /// End of a roll: snaps onto the target, collects its coin if it has one, and only then tells
    /// the game the move is over.
    /// </summary>
    public void onRollComplete()
    {
        anim.Play("Idle");
        transform.localPosition = _target.transform.localPosition;

        if (_target.haveCoin)
        {
            game.collectCoin(_target);
        }

        game.playerMoveComplete();
    }

    public void onHitComplete()
    {
        Debug.Log("player onHitComplete");

        anim.Play("Idle");
        game.OnPlayerFailAnimationOver();
    }

    /// <summary>
    /// Removes the gate before snapping to the target, then reports the move complete in the same
    /// way a roll does.
    /// </summary>
    public void onGateCollected()
    {
        _target.removeGate();

        transform.localPosition = _target.transform.localPosition;

        anim.Play("Idle");

        game.playerMoveComplete();
    }

    public void onEatAnimComplete()
    {

    }

    /// <summary>
    /// Wires the animation callbacks, then spins the cube in and rolls to targetPlatform; a later
    /// reset clears the callbacks again.
    /// </summary>
    public void rotateThenStartPlay(RoadBlock targetPlatform)
    {

        EnableDelegates();
        _startAngle = 180;

        _target = targetPlatform;

        StartCoroutine(rotate());
    }
    #region first rotation
    /// <summary>
    /// Spins the container from 180 to 0 degrees at 360 degrees per second times a speed factor of
    /// 2 − sin(π·t). The factor is 2 at t = 0 and dips to 1 at t = 0.5, so the half turn takes
    /// about a third of a second. While paused, neither the angle nor the time advances; afterwards
    /// it rolls to _target.
    /// </summary>
    private IEnumerator rotate()
    {
        _startAngle = 180;

        float timeout = 0;
        float speed = 1;

        while (true)
        {
            if (!_paused)
            {

                speed = 1 + (1 - Mathf.Sin(Mathf.PI * timeout));

                _startAngle -= Time.deltaTime * 360 * speed;
                timeout += Time.deltaTime;

                rotateContainer.localRotation = Quaternion.Euler(0, _startAngle, 0);

                if(_startAngle <= 0)
                {
                    break;
                }
            }
            yield return null;
        }

        moveTo(_target);
    }
    #endregion

    /// <summary>
    /// Puts obj under skinContainer at unit scale, zero offset and no rotation. It takes obj's own
    /// MeshRenderer, or failing that a child's, for later color changes. positionID is reset to
    /// "1_2", as reset does.
    /// </summary>
    public void setSkin(GameObject obj)
    {
        Util.removeChildren(skinContainer);

        obj.transform.SetParent(skinContainer);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        cubeRenderer = obj.GetComponent<MeshRenderer>();
        if (cubeRenderer == null)
        {
            cubeRenderer = obj.GetComponentInChildren<MeshRenderer>();
        }

        skinChild = obj;

        skinChild.transform.localRotation = Quaternion.identity;
        skinContainer.transform.localRotation = Quaternion.identity;


        positionID = "1_2";
    }

    /// <summary>
    /// Turns the cube back to 180 degrees, clears the skin's turns, and starts the jump, highscore
    /// panel and particles together.
    /// </summary>
    public void highscoreHappinessJump()
    {
        _startAngle = 180;
        rotateContainer.localRotation = Quaternion.Euler(0, _startAngle, 0);

        skinChild.transform.localRotation = Quaternion.identity;
        skinContainer.transform.localRotation = Quaternion.identity;

        anim.Play("Jump");
        animHighscore.gameObject.SetActive(true);
        animHighscore.Play("Open");
        highscoreParticlesContainer.SetActive(true);
        highscoreParticles.gameObject.SetActive(true);
        highscoreParticles.Play();

    }

    /// <summary>
    /// Freezes the Animator and, through _paused, the opening spin; the color blend keeps running.
    /// </summary>
    public void pause(bool paused)
    {

        anim.enabled = !paused;
        _paused = paused;
    }
}
