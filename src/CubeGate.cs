/*
 * Holds a gate's number and color and pushes each to its Text label and renderer; collectAnim
 * plays the Bounce state.
 */
using UnityEngine;
using UnityEngine.UI;

public class CubeGate : MonoBehaviour {

	public Text numberText;

	[HideInInspector]
	public GameScene game;

	[HideInInspector]
	public int index;

	private int _number;
	private Color _color;

	public int number {
		get { return _number; }
		set {
			_number = value;
            if (numberText != null) {
				numberText.text = "" + value;
			}
		}
	}

	public Color color {
		get { return _color; }
		set { 
			_color = value;
	        // Reading Renderer.material gives this renderer its own material instance, so the
	        // color change affects only this cube.
	        cubeRenderer.material.color = value;
		}
	}

	public Renderer cubeRenderer;

	public Animator anim;

	public void collectAnim() {
		anim.Play("Bounce");
	}
}
