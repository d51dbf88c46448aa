/*
 * Turns touch events on an arrow button into a pressed flag and swaps the button's sprite between
 * normal and selected art.
 */
using UnityEngine;

public class ArrowMoveController : MonoBehaviour {
	public Sprite normalArrow;
	public Sprite selectedArrow;
	private UI2DSprite arrowRenderer;

	public volatile bool isPressed;

	void Awake(){
		arrowRenderer = GetComponent<UI2DSprite>();
		UIEventTrigger trigger = GetComponent<UIEventTrigger>();

		// Handlers are bound by method name, so renaming onPressMove or onReleaseMove breaks these
		// bindings. Dragging out of the button counts as a release.
		trigger.onPress.Add(new EventDelegate(this, "onPressMove"));
		trigger.onDragStart.Add(new EventDelegate(this, "onPressMove"));
		trigger.onDragOver.Add(new EventDelegate(this, "onPressMove"));

		trigger.onRelease.Add(new EventDelegate(this, "onReleaseMove"));
		trigger.onDragEnd.Add(new EventDelegate(this, "onReleaseMove"));
		trigger.onDragOut.Add(new EventDelegate(this, "onReleaseMove"));
		// The button starts unpressed, showing the normal sprite.
		onReleaseMove();
	}


	public void onPressMove(){
		isPressed = true;
		if (arrowRenderer != null) {
			arrowRenderer.sprite2D = selectedArrow;
		}
	}

	public void onReleaseMove(){
		isPressed = false;
		if (arrowRenderer != null) {
			arrowRenderer.sprite2D = normalArrow;
		}
	}

	public float isPressedValue(){
		if (!isPressed) {
			return -1f;
		}
		return 1f;
	}
}
