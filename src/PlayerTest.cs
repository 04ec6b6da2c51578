/*
 * Moves a character from one RoadBlock to the next by turning it, picking a cube-face orientation
 * from lookup tables and playing the Roll, Collect or Hit animation. A caller first calls setSkin,
 * which sets skinChild and positionID, and then calls rotateThenStartPlay. That method spins the
 * character from 180 to 0 degrees and then calls moveTo. Each later move, gate collection or crash
 * is started from outside with the target block. CubeAnglesDict holds the two static tables shared
 * by every instance, and CubeTransition is one row of the second table.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTest : MonoBehaviour
{
    private RoadBlock _target;
    private bool _isRightDirection = false;
    
    public Transform skinContainer;
    public Animator  anim;
    public AnimHandler animHandler;
    private GameObject skinChild;

    private float _angleX = 0, _angleY = 0, _angleZ = 0;
    public Transform rotateContainer;

    private float _startAngle = 0;
    /// <summary>
    /// Key into both CubeAnglesDict tables; setSkin sets it to "1_2", and each moveTo or
    /// collectGate advances it by one transition.
    /// </summary>
    private string positionID;
    /// <summary>
    /// Tracks the current yaw of rotateContainer: true means 0 degrees and false means -90, so the
    /// container is only re-set when the direction actually flips.
    /// </summary>
    private bool _isOwnerRotatedToRight = true;

    void Awake()
    {
        // Slows the whole game to a fifth of normal speed; TestScene.changeTimeScale later adjusts
        // this within 0.1 to 1.
        Time.timeScale = 0.2f;
        _startAngle = 180;
        rotateContainer.localRotation =  Quaternion.Euler(0, _startAngle, 0);
    }
    
    public void moveTo(RoadBlock targetPlatform)
    {
        _target = targetPlatform;
        if (_target == null)
        {
            Debug.Log (_target + " NULL!!!");
            return;
        }
        
        // Blocks sit on whole-number grid cells, so a step along x gives a difference of 1
        // (right), while a step along y gives 0 and counts as left.
        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05f;
        if (_isOwnerRotatedToRight && !_isRightDirection)
        {
            rotateContainer.localRotation = Quaternion.Euler(0, -90, 0);
            _isOwnerRotatedToRight = false;
            _angleY = 90;
        }
        
        if (!_isOwnerRotatedToRight && _isRightDirection)
        {
            rotateContainer.localRotation = Quaternion.Euler(0, 0, 0);
            _isOwnerRotatedToRight = true;
            _angleY = 0;
        }

        correctAnglesFromTable();

        anim.Play("Roll");
    }

    void correctAnglesFromTable()
    {
        // Applies the orientation of the current id before advancing it, so each call shows the
        // pose reached by the previous move. For example, from "1_2" a right move sets
        // Euler(0,0,0) and then stores "2_6" for the next call.
        CubeTransition transition = CubeAnglesDict.transitions[positionID];
        skinChild.transform.localRotation = CubeAnglesDict.positions[positionID];
        // A left move turns the skin's parent by +90 to offset the -90 given to rotateContainer.
        skinContainer.transform.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, 90, 0);
        positionID = _isRightDirection ? transition.right : transition.left;
    }
    
    void correctAngles(){

        skinChild.transform.localRotation = Quaternion.Euler(_angleX, _angleY, _angleZ);

        if (_isRightDirection){
            _angleZ -= 90;
        }
        else {
            _angleX += 90;
        }

        _angleX = _angleX % 360;
        _angleY = _angleY % 360;
        _angleZ = _angleZ % 360;
    }

    public void collectGate(RoadBlock targetPlatform)
    {
        _target = targetPlatform;
        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05f;
        if (_isOwnerRotatedToRight && !_isRightDirection)
        {
            rotateContainer.localRotation = Quaternion.Euler(0, -90, 0);
            _isOwnerRotatedToRight = false;
            _angleY = 90;
        }
        
        if (!_isOwnerRotatedToRight && _isRightDirection)
        {
            rotateContainer.localRotation = Quaternion.Euler(0, 0, 0);
            _isOwnerRotatedToRight = true;
            _angleY = 0;
        }
        correctAnglesFromTable();
        rotateContainer.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, -90, 0);

        targetPlatform.gate.collectAnim();
        anim.Play("Collect");
    }

    public void crash(RoadBlock targetPlatform)
    {
        _target = targetPlatform;
        // Unlike moveTo, this leaves _isOwnerRotatedToRight and positionID unchanged, so the next
        // move compares against the pre-crash state.
        _isRightDirection = _target.transform.localPosition.x - transform.localPosition.x > 0.05f;

        rotateContainer.localRotation = _isRightDirection ? Quaternion.identity : Quaternion.Euler(0, -90, 0);

        anim.Play("Hit");
    }

    public void rotateThenStartPlay(RoadBlock targetPlatform)
    {
        _startAngle = 180;
        _target = targetPlatform;
        StartCoroutine(rotate());
    }

    System.Collections.IEnumerator rotate()
    {
        _startAngle = 180;

        float timeout = 0;
        float speed = 1;
        while (true)
        {
            // The speed multiplier is 2 - sin(pi * t): 2 at the start (720 degrees per second),
            // easing to 1 at t = 0.5 s of scaled time and rising again after.
            speed = 1 + (1 - Mathf.Sin(Mathf.PI * timeout));
            _startAngle -= Time.deltaTime * 360 * speed;
            timeout += Time.deltaTime;
            
            rotateContainer.localRotation =  Quaternion.Euler(0, _startAngle, 0);
            
            // The last frame may overshoot below 0. That angle is still applied before moveTo
            // takes over and resets the yaw.
            if (_startAngle <= 0) break;
            
            yield return null;
        }
        moveTo(_target);
    }


    public void setSkin(GameObject obj)
    {
        Util.removeChildren(skinContainer);
        obj.transform.SetParent(skinContainer);
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        
        skinChild = obj;
        _angleZ = 0;
        _angleX = 0;
        _angleY = 0;

        // Marking the owner as turned left makes the first right-hand move re-set rotateContainer
        // to 0.
        _isOwnerRotatedToRight = false;

        positionID = "1_2";
    }
    
}

public class CubeAnglesDict
{
    /// <summary>
    /// Orientation applied to skinChild for each of the 24 ids.
    /// </summary>
    public static Dictionary<string, Quaternion> positions = new Dictionary<string, Quaternion>
    {
        { "1_2", Quaternion.Euler(0, 0, 0) },
        { "1_3", Quaternion.Euler(0, 90, 0) },
        { "1_4", Quaternion.Euler(0, 270, 0) },
        { "1_5", Quaternion.Euler(0, 180, 0) },

        { "2_1", Quaternion.Euler(0, 180, -90) },
        { "2_3", Quaternion.Euler(0, 90, -90) },
        { "2_4", Quaternion.Euler(0, -90, -90) },
        { "2_6", Quaternion.Euler(0, 0, -90) },

        { "3_1", Quaternion.Euler(90, 0, 90) },
        { "3_2", Quaternion.Euler(90, 0, 0) },
        { "3_5", Quaternion.Euler(90, 0, 180) },
        { "3_6", Quaternion.Euler(90, 0, 270) },

        { "4_1", Quaternion.Euler(-90, 0, 90) },
        { "4_2", Quaternion.Euler(-90, 0, 0) },
        { "4_5", Quaternion.Euler(-90, 0, 180) },
        { "4_6", Quaternion.Euler(-90, 0, 270) },

        { "5_1", Quaternion.Euler(0, 0, 90) },
        { "5_3", Quaternion.Euler(0, 90, 90) },
        { "5_4", Quaternion.Euler(0, 270, 90) },
        { "5_6", Quaternion.Euler(0, 180, 90) },

        { "6_2", Quaternion.Euler(0, -180, 180) },
        { "6_3", Quaternion.Euler(0, -270, 180) },
        { "6_4", Quaternion.Euler(0, -90, 180) },
        { "6_5", Quaternion.Euler(0, 0, 180) },
    };

    /// <summary>
    /// Every right and left value here is itself a key of both tables, so starting from "1_2" any
    /// sequence of moves keeps finding an entry.
    /// </summary>
    public static Dictionary<string, CubeTransition> transitions = new Dictionary<string, CubeTransition>
    {
        { "1_2", new CubeTransition { right = "2_6", left = "3_2" } },
        { "1_5", new CubeTransition { right = "5_6", left = "4_5" } },
        { "1_3", new CubeTransition { right = "3_6", left = "5_3" } },
        { "1_4", new CubeTransition { right = "4_6", left = "2_4" } },

        { "2_1", new CubeTransition { right = "1_5", left = "4_1" } },
        { "2_6", new CubeTransition { right = "6_5", left = "3_6" } },
        { "2_3", new CubeTransition { right = "3_5", left = "1_3" } },
        { "2_4", new CubeTransition { right = "4_5", left = "6_4" } },

        { "3_1", new CubeTransition { right = "1_4", left = "2_1" } },
        { "3_6", new CubeTransition { right = "6_4", left = "5_6" } },
        { "3_2", new CubeTransition { right = "2_4", left = "6_2" } },
        { "3_5", new CubeTransition { right = "5_4", left = "1_5" } },

        { "4_1", new CubeTransition { right = "1_3", left = "5_1" } },
        { "4_6", new CubeTransition { right = "6_3", left = "2_6" } },
        { "4_2", new CubeTransition { right = "2_3", left = "1_2" } },
        { "4_5", new CubeTransition { right = "5_3", left = "6_5" } },

        { "5_1", new CubeTransition { right = "1_2", left = "3_1" } },
        { "5_3", new CubeTransition { right = "3_2", left = "6_3" } },
        { "5_4", new CubeTransition { right = "4_2", left = "1_4" } },
        { "5_6", new CubeTransition { right = "6_2", left = "4_6" } },

        { "6_2", new CubeTransition { right = "2_1", left = "4_2" } },
        { "6_5", new CubeTransition { right = "5_1", left = "3_5" } },
        { "6_3", new CubeTransition { right = "3_1", left = "2_3" } },
        { "6_4", new CubeTransition { right = "4_1", left = "5_4" } },
    };


}

public class CubeTransition
{
    public string left = string.Empty;
    public string right = string.Empty;
}
