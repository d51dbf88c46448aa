/*
 * Combines four on-screen arrow buttons into X and Y axis values for player input. The manager is
 * reached through a static instance set in Awake, so the last instance to wake is the one
 * returned.
 */
using UnityEngine;

public class DiggerInputManager : MonoBehaviour {
	public ArrowMoveController leftArrow;
	public ArrowMoveController rightArrow;
	public ArrowMoveController topArrow;
	public ArrowMoveController bottomArrow;

	private static DiggerInputManager _input;

	void Awake(){
		_input = this;
		reset ();
	}

	public void	setVisibility(bool areVisible){
		setActiveArrows (areVisible);
		if (!areVisible) {
			// Hiding the arrows also releases them, so no press stays held while they are
			// invisible.
			reset ();
		}
	}

	public bool	areActive(){
		return leftArrow.gameObject.activeSelf;
	}

	public void	reset(){
		resetArrows ();
	}

	public float getXAxis(){
		return getValue (rightArrow, leftArrow);
	}

	public float getYAxis(){
		return getValue (topArrow, bottomArrow);
	}

	private float getValue(ArrowMoveController addMove, ArrowMoveController subMove){
		// Opposite arrows pressed together cancel to 0; otherwise on the X axis right alone gives
		// 1, left alone gives -1 and neither gives 0.
		if (addMove.isPressed && subMove.isPressed) {
			return 0;
		}else if (addMove.isPressed) {
			return addMove.isPressedValue ();
		} else if (subMove.isPressed) {
			return -subMove.isPressedValue ();
		}
		return 0;
	}

	private void setActiveArrows(bool areActive){
		leftArrow.gameObject.SetActive (areActive);
		rightArrow.gameObject.SetActive (areActive);
		topArrow.gameObject.SetActive (areActive);
		bottomArrow.gameObject.SetActive (areActive);
	}

	private void resetArrows(){
		leftArrow.onReleaseMove ();
		rightArrow.onReleaseMove ();
		topArrow.onReleaseMove ();
		bottomArrow.onReleaseMove ();
	}
	

	public static DiggerInputManager input(){
		return _input;
	}
}
