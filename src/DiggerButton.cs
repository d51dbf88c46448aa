/*
 * Caches the object's UIButton, BoxCollider and transform on wake, then makes default, pressed and
 * hover colors white so the button shows no color change.
 */
using System;
using UnityEngine;

public class DiggerButton : RapidButton
{
    private void Awake()
    {
        try
        {
            btnAction = GetComponent<UIButton>();
            boxColider = GetComponent<BoxCollider>();
            tweenTarget = gameObject.transform;
        }    
        catch(Exception) {
        }
		
		btnAction.defaultColor = Color.white;
		btnAction.pressed = Color.white;
		btnAction.hover = Color.white;
	}
   
}
