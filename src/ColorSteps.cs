/*
 * Plain pair of a color and an integer step count.
 */
using UnityEngine;

public class ColorSteps {

	public Color color;
	public int steps;

	public ColorSteps(Color color, int steps) {
		this.color = color;
		this.steps = steps;
	}
}
