/*
 * One platform tile of the road. init recycles it for a new grid cell and id by clearing its gate,
 * spawned children, score markers, coin and visited look. It tracks one CubeGate spawned from a
 * Resources prefab, plus a coin whose visibility follows haveCoin. showLastScore labels the tile
 * on the side of the step from the previous tile. The fall and rise animations start after a small
 * random delay.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RoadBlock : MonoBehaviour
{
    [HideInInspector]
    public int x;
    [HideInInspector]
    public int y;
    [HideInInspector]
    public int id;
    public Transform cubeContainer;
    /// <summary>
    /// Links along the road. init clears only prevPlatform, and showLastScore shows nothing until
    /// prevPlatform is set again.
    /// </summary>
    public RoadBlock nextPlatform;
    public RoadBlock prevPlatform;
    public GameObject scoreMarkerRight;
    public Text markerRightText;
    public Text markerLeftText;
    public GameObject scoreMarkerLeft;
    public Text hiscore;
    public Animator animator;
    public Transform wrapper;
    public GameObject coin;
    [HideInInspector]
    public CubeGate gate;
    private bool _haveCoin;

    public MeshRenderer platformRenderer;
    public Material visitedMaterial;
    public Material notVisitedMaterial;

    /// <summary>
    /// The setter keeps the coin object's visibility equal to the flag.
    /// </summary>
    public bool haveCoin
    {
        get
        {
            return _haveCoin;
        }
        set
        {
            _haveCoin = value;
            coin.SetActive(_haveCoin);
        }
    }
    /// <summary>
    /// For example, "Road_7 (2:5)" for id 7 at x 2, y 5, once init has set the name.
    /// </summary>
    public override string ToString()
    {
        return name + " (" + x + ":" + y + ")";
    }
    /// <summary>
    /// removeGate runs first so a reused tile drops its tracked gate; Util.removeChildren then
    /// empties cubeContainer, where gates are parented.
    /// </summary>
    public void init(int xVal, int yVal, int platformID)
    {
        removeGate();
        x = xVal;
        y = yVal;
        id = platformID;
        name = "Road_" + platformID;
        Util.removeChildren(cubeContainer);
        scoreMarkerLeft.SetActive(false);
        scoreMarkerRight.SetActive(false);
        prevPlatform = null;
        haveCoin = false;
        visited(false);
    }
    /// <summary>
    /// Loads Prefabs/Cube on every call, parents it at the container origin at 0.8 scale and
    /// records it as gate. A previously tracked gate stays in the container unless removeGate ran
    /// first.
    /// </summary>
    public CubeGate addGate()
    {
        GameObject gatePrefab = Resources.Load<GameObject>("Prefabs/Cube");
        GameObject gateObj = Instantiate(gatePrefab);

        CubeGate cube = gateObj.GetComponent<CubeGate>();
        cube.transform.SetParent(cubeContainer);
        cube.transform.localPosition = new Vector3(0, 0, 0);
        float gateScale = 0.8f;
        cube.transform.localScale = new Vector3(gateScale, gateScale, gateScale);

        gate = cube;

        return cube;
    }
    public void visited(bool b)
    {
        if (b)
        {
            platformRenderer.material = visitedMaterial;
        }
        else
        {
            platformRenderer.material = notVisitedMaterial;
        }
    }
    //type: 0 => high, 1 => last, 2 => average
    public void showLastScore(int score, int type = 0)
    {
        Vector3 vect = Vector3.zero;

        // The right marker is shown if this tile lies more than 0.5 to the right of the previous
        // tile, otherwise the left one. LocaleController then fills the text for the type; any
        // other type value leaves the text as it is.
        if (prevPlatform != null)
        {
            vect = transform.position - prevPlatform.transform.position;

            if (vect.x > 0.5f)
            {
                scoreMarkerRight.SetActive(true);
            }
            else
            {
                scoreMarkerLeft.SetActive(true);
            }
            switch (type)
            {
                case 0:
                    LocaleController.instance.localizePlatformHigh(this);
                    break;
                case 1:
                    LocaleController.instance.localizePlatformLast(this);
                    break;
                case 2:
                    LocaleController.instance.localizePlatformAverage(this);
                    break;
            }
        }
    }
    /// <summary>
    /// Does nothing when no gate is tracked; otherwise destroys its object and clears the
    /// reference.
    /// </summary>
    public void removeGate()
    {
        if (gate != null)
        {
            Destroy(gate.gameObject);
            gate = null;
        }
    }

    /// <summary>
    /// StopAllCoroutines cancels a pending rise or fall, so the latest call wins. The 0 to 0.1 s
    /// delay makes neighbouring tiles start at slightly different times.
    /// </summary>
    public void FallDownWithRandomDelay()
    {
        StopAllCoroutines();
        StartCoroutine(FallDown(Random.Range(0f, 0.1f)));
    }
    IEnumerator FallDown(float delay)
    {
        yield return new WaitForSeconds(delay);

        animator.Play("Down");
        yield return null;

    }

    public void MoveUpWithRandomDelay()
    {
        StopAllCoroutines();
        StartCoroutine(MoveUp(Random.Range(0f, 0.1f)));
    }
    IEnumerator MoveUp(float delay)
    {
        yield return new WaitForSeconds(delay);
        animator.Play("Up");
        yield return null;
    }
}
