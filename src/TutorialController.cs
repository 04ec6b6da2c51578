/*
 * Scripted tutorial run as a state machine over a fixed road of 50 blocks. StateEntry lays the
 * road out from the pool, with gates at blocks 10 and 20 numbered 3 and 5 and coins on blocks 30
 * to 34. After that, OnTap and OnPlayerMoveComplete, called from outside, advance _state. Each
 * step forward goes through MovePlayerToNextPlatform, which either collects a gate or moves the
 * player and the camera. The tutorial pauses for taps at fixed block ids, then ends with a
 * cover-image transition that hands control back to GameScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{

	public Transform Wrapper;
	public Text TapCountText;
	public Text Message;
	public BigRedButton TapBigRedButton;
	public Image coverImage;
	private TutorialState _state;
	private GameScene _game;

	public Animator Animator;

	/// <summary>
	/// Index of the next tap sound. It is capped at 9 and reset to 0 whenever a gate is hit.
	/// </summary>
	private int _tapSound = 0;
	
	/// <summary>
	/// _targetPlatform is the block being moved to, and _currentPlatform is the last one reached.
	/// </summary>
	private RoadBlock _targetPlatform;
	private RoadBlock _currentPlatform;

	void Awake () {

	}
	
	void Start () {
	
	}

	
	public void Init (GameScene g) {
		_game = g;
		_tapSound = 0;
	}

	public void Clean()
	{
		Util.removeChildren(Wrapper);
	}

	public void OnTap()
	{
		switch (_state)
		{
		case TutorialState.Entry:
			StateInitialMovement();
			break;
		case TutorialState.WaitingForInitialTaps:
			MySoundManager.instance.playTap(_tapSound % 10);
			// Tap sounds rise from 0 to 9, then repeat the top one: after ten taps _tapSound stays
			// at 9 until the next gate.
			_tapSound = Mathf.Min(_tapSound + 1, 9);
			_game.player.tap();
			this.TapCountText.text = _game.player.tapsNumber.ToString();
			// The threshold matches the first gate's number, 3, set in StateEntry.
			if (_game.player.tapsNumber == 3)
			{
				StateGettingFirstGate();
			}
			break;
		case TutorialState.WaitingForAdditioanlTaps:
			MySoundManager.instance.playTap(_tapSound % 10);
			_tapSound = Mathf.Min(_tapSound + 1, 9);
			_game.player.tap();
			this.TapCountText.text = _game.player.tapsNumber.ToString();
			// The threshold matches the second gate's number, 5.
			if (_game.player.tapsNumber == 5)
			{
				StateGettingAdditionalGate();
			}
			break;
		case TutorialState.Finish:

			StateClosing();
			break;
		default:
			break;
		}

	}

	public void StateEntry()
	{
		
		// Hides the game's 3D buttons and returns the gameplay platforms to the pool before the
		// tutorial road is built.
		_game.assets.buttons3DWrapper.SetActive(false);
		_game.assets.pool.ReturnItems(_game.assets.platformsContainer);
		_game.player.reset();
		var i = 0;
		var j = 0;
		Vector3 pos = new Vector3(i, 0, j);
		RoadBlock prev = null;
		_targetPlatform = null;
		// Blocks run along x from 0 to 49 at z 0, each linked to the previous and next block.
		for (int k = 0; k < 50; k++)
		{
			var item = _game.assets.pool.GetItem<RoadBlock>();
			item.transform.SetParent(Wrapper);
			item.transform.position = pos;
			item.init(i, j, k);
			item.prevPlatform = prev;
			if (k == 10 || k == 20)
			{
				var g = item.addGate();
				g.number = k==10?3:5;
				g.color = _game.getRandomColor();
			}
			// The non-short-circuit & still gives the intended range here: blocks 30 to 34 get
			// coins.
			if (k >=30 & k < 35)
			{
				item.haveCoin = true;
			}
			
			// Block 0 starts as the visited current platform, and block 1 is the first target.
			if (k == 0)
			{
				_currentPlatform = item;
				_currentPlatform.visited(true);
			}
			if (k == 1)
			{
				_targetPlatform = item;
			}

			if (prev != null)
			{
				prev.nextPlatform = item;
			}
			i++;
			pos =new Vector3(i, 0, j);
			prev = item;
		}

		TapCountText.text = LocaleController.instance.getTutorialMessage(0);
		Message.text = LocaleController.instance.getTutorialMessage(1);
		
		
		TapBigRedButton.isInteractive = true;
		Animator.Play("ShowMessage");
		_state = TutorialState.Entry;
	}

	public void StateInitialMovement()
	{
		Animator.Play("HideMessage");

		TapCountText.text = "0";
		TapBigRedButton.isInteractive = false;
		
		
		// The player turns, then moves to block 1. Later steps are chained from
		// OnPlayerMoveComplete.
		_game.player.rotateThenStartPlay(_targetPlatform);
		
		_state = TutorialState.InitialMovement;
	}

	public void StateWaitingForInitialTaps()
	{
		Message.text = LocaleController.instance.getTutorialMessage(2);
		Animator.Play("ShowMessage");
		TapBigRedButton.isInteractive = true;
		_state = TutorialState.WaitingForInitialTaps;
	}

	public void StateGettingFirstGate()
	{
		
		Animator.Play("HideMessage");
		
		TapBigRedButton.isInteractive = false;
		// Disabling the button first means no tap can land while the player is moving toward the
		// gate.
		MovePlayerToNextPlatform();
		_state = TutorialState.GettingFirstGate;
	}

	public void StateWaitingForAdditioanlTaps()
	{
		Message.text = LocaleController.instance.getTutorialMessage(3);
		Animator.Play("ShowMessage");
		TapBigRedButton.isInteractive = true;
		_state = TutorialState.WaitingForAdditioanlTaps;
	}

	public void StateGettingAdditionalGate()
	{
		
		Animator.Play("HideMessage");

		
		MovePlayerToNextPlatform();
		TapBigRedButton.isInteractive = false;
		_state = TutorialState.GettingAdditionalGate;
	}

	public void StateGettingCoins()
	{
		Message.text = LocaleController.instance.getTutorialMessage(4);
		Animator.Play("ShowMessage");
		// The button is still disabled from the previous stage, so coin collection runs without
		// taps.
		MovePlayerToNextPlatform();
		_state = TutorialState.GettingCoins;
	}

	public void StateFinish()
	{
		Message.text = LocaleController.instance.getTutorialMessage(5);
		Animator.Play("ShowMessage");
		TapCountText.text = LocaleController.instance.getTutorialMessage(6);
		
		_game.player.anim.Play("Jump");

		TapBigRedButton.isInteractive = true;
		_state = TutorialState.Finish;
	}
	
	public void StateClosing()
	{
		Animator.Play("ShowCoverImage");
		_state = TutorialState.Closing;
	}

	/// <summary>
	/// Restores the game's buttons and hides the tutorial road while the cover is up, then fades
	/// the cover out and notifies GameScene.
	/// </summary>
	public void OnCoverImageShown()
	{
		
		_game.assets.buttons3DWrapper.SetActive(true);
		Wrapper.gameObject.SetActive(false);
		Animator.Play("HideCoverImage");

		_game.OnTutorialOver();
		
	}

	/// <summary>
	/// Each finished move either steps one block further or stops at a stage boundary. Target ids
	/// 7, 17, 23 and 40 end the initial, first-gate, second-gate and coin stages.
	/// </summary>
	public void OnPlayerMoveComplete()
	{

		switch (_state)
		{
		case TutorialState.InitialMovement:
			if(_targetPlatform.id == 7)
			{
				StateWaitingForInitialTaps();
			}
			else
			{
				MovePlayerToNextPlatform();
			}
			break;
		case TutorialState.GettingFirstGate:
			if(_targetPlatform.id == 17)
			{
				StateWaitingForAdditioanlTaps();
			}
			else
			{
				MovePlayerToNextPlatform();
			}
			break;
		case TutorialState.GettingAdditionalGate:
			if(_targetPlatform.id == 23)
			{
				StateGettingCoins();
			}
			else
			{
				MovePlayerToNextPlatform();
			}
			break;
		case TutorialState.GettingCoins:
			if (_targetPlatform.id == 40)
			{
				StateFinish();
			}
			else
			{
				// The coin message is hidden partway along the coin stretch.
				if(_targetPlatform.id == 36)
				{
					Animator.Play("HideMessage");
				}
				
				MovePlayerToNextPlatform();
			}
			break;
		default:
			break;
		}
	}

	void MovePlayerToNextPlatform()
	{
		// At the last block the step is skipped and the state doesn't change.
		if (_targetPlatform.nextPlatform != null)
		{
			_currentPlatform = _targetPlatform;
			_currentPlatform.visited(true);
			_targetPlatform = _targetPlatform.nextPlatform;
			// A gated block goes through collectGate instead of moveTo, and the camera isn't
			// retargeted in that branch.
			if (_targetPlatform.gate != null)
			{
				HitPlatform(_targetPlatform);
			}
			else
			{
				_game.player.moveTo(_targetPlatform);
				_game.cameraMovement.setTarget(_targetPlatform.transform.position);
			}
		}
	}
	
	void HitPlatform(RoadBlock block)
	{
		_tapSound = 0;
		MySoundManager.instance.playCollect();
		_game.player.collectGate(block);
	}
	
	/// <summary>
	/// States in play order. Closing is reached from Finish by a tap.
	/// </summary>
	private enum TutorialState
	{
		Entry,
		InitialMovement,
		WaitingForInitialTaps,
		GettingFirstGate,
		WaitingForAdditioanlTaps,
		GettingAdditionalGate,
		GettingCoins,
		Finish,
		Closing
	}
}
