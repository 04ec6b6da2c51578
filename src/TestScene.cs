/*
 * Builds a road of 40 pooled RoadBlocks on an x/z grid and links them into a chain through
 * nextPlatform. It wires a tap and the player's animation events so the player advances one block
 * per completed Roll or Collect. After each step, blocks more than 11 units behind are removed and
 * one new block is appended for each removal. AddPlatform relies on _prevPlatform, _lastPlatform,
 * _isRightDirection and the counters carrying over between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TestScene : MonoBehaviour
{
    public Pool pool;

	private List<RoadBlock> platforms;

	private RoadBlock _prevPlatform;
	public Transform platformsContainer;

	private int _curPlatformIndex = 0;
	private RoadBlock _lastPlatform;
	public PlayerTest player;
	
	private bool _isRightDirection = true;
	private RoadBlock _currentPlatform;
	public CameraFollow cam;
	private int _skipToTurn = 20;
	public Button3D btn;
	private int _skipBeforeGates = 20;
	private RoadBlock _targetPlatform;
	public Text timescale;

	void Awake()
	{
		GameObject[] TestCharacters = Resources.LoadAll<GameObject>("Test/");
		
		foreach (GameObject character in TestCharacters)
		{
			Debug.Log (character);
		}
		
		if (TestCharacters.Length > 0)
		{
			GameObject prefab = TestCharacters[0];
			loadModel(prefab);
		}
		platforms = new List<RoadBlock>();

		_prevPlatform = null;

		// The first block is placed at x -10, so the block at the origin gets index 0.
		_curPlatformIndex = -10;

		_skipToTurn = 20;
		_skipBeforeGates = 20;

		// _skipToTurn starts at 20, so the first 22 blocks run straight along x from -10 to 11.
		// This guarantees that the origin block exists and has a successor.
		for (int i = 0; i < 40; i++)
		{
			_prevPlatform = AddPlatform(_prevPlatform);
		}

		// Requires the origin block to have been set as _currentPlatform by AddPlatform.
		_targetPlatform = _currentPlatform.nextPlatform;
		btn.OnClickEvent = onTap;
		player.animHandler.onRollCompleteEvent = onRollComplete;
		player.animHandler.onGateCollectedEvent = onGateCollected;
		player.animHandler.onHitCompleteEvent = onGateHit;
	}

	void onGateHit()
	{
		hitPlatform(_targetPlatform);
	}
	void onTap ()
	{
		player.rotateThenStartPlay(_targetPlatform);
		cam.setTarget(_targetPlatform.transform.position);
	}

	public void changeTimeScale(float val)
	{
		Time.timeScale = Mathf.Clamp(Time.timeScale + val, 0.1f, 1);
		timescale.text = "Timescale: " + Time.timeScale;
	}

	void onRollComplete ()
	{
		_currentPlatform = _targetPlatform;
		_currentPlatform.visited(true);

		_targetPlatform = _targetPlatform.nextPlatform;
		player.transform.localPosition = _currentPlatform.transform.localPosition;
		// A block carrying a gate gets a collect or crash attempt instead of a plain roll.
		// onGateCollected or onGateHit then continues the chain.
		if (_targetPlatform.gate != null)
		{
			hitPlatform(_targetPlatform);
		}
		else
		{
			player.moveTo(_targetPlatform);
			cam.setTarget(_targetPlatform.transform.position);
		} 
		updatePlatforms();
	}
	
	public void onGateCollected ()
	{
		// _targetPlatform is still the gate block here, so the player then rolls onto it without a
		// gate.
		_targetPlatform.removeGate();
		onRollComplete();
	}

	public void hitPlatform(RoadBlock road)
	{
		if (Random.value < 1)
		{
			player.collectGate(road);
		}
		else
		{
			player.crash(road);
		}
	}

	private void updatePlatforms()
	{
		RoadBlock firstPlatform = platforms[0];
		float distance = Vector3.Distance(player.transform.position, firstPlatform.transform.position);
		// Each block removed is replaced by one appended at the end, so the list keeps its length
		// of 40.
		while (distance > 11)
		{
			firstPlatform = platforms[0];
			platforms.RemoveAt(0);
			Destroy(firstPlatform.gameObject);
			firstPlatform = platforms[0];
			distance = Vector3.Distance(player.transform.position, firstPlatform.transform.position);

			_prevPlatform = AddPlatform(_prevPlatform);
		}
	}

	private void loadModel(GameObject  prefab)
	{
		GameObject character = Instantiate(prefab);
		player.setSkin(character);
	}

	public RoadBlock AddPlatform(RoadBlock prevBlock = null)
	{
		int _x = 0;
		int _y = 0;
		if (prevBlock != null)
		{
			if (_isRightDirection)
			{
				_x = prevBlock.x + 1;
				_y = prevBlock.y;
			}
			else
			{
				_x = prevBlock.x;
				_y = prevBlock.y + 1;
			}
			
		}
		else
		{
			_x = -10;
			_y = 0;
		}

		RoadBlock road = pool.GetItem<RoadBlock>();
		road.transform.SetParent(platformsContainer);

		road.transform.position = new Vector3(_x,0, _y);
		road.init(_x, _y, _curPlatformIndex);
		road.prevPlatform = prevBlock;

		
		// Only the block at grid origin becomes the starting block.
		if (_x == 0 && _y == 0)
		{
            _currentPlatform = road;
		}
		
		
		if (_lastPlatform != null)
		{
			_lastPlatform.nextPlatform = road;
		}
		
		road.haveCoin = false;
		_curPlatformIndex++;
		platforms.Add(road);
		_lastPlatform = road;
		_skipBeforeGates -= 1;
		
		// A turn takes effect from the next block: the new block is placed with the old direction.
		if (_skipToTurn < 0)
		{
			if (Random.value < 0.5f)
			{
				_isRightDirection = !_isRightDirection;
			}
		}
		else
		{
			_skipToTurn--;
		}
		
		
		return road;
	}
}
