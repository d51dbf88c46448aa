/*
 * Runs the start scene. On Awake it takes a fresh controller id, registers itself as the static
 * instance and runs its UI and awake hooks, all of which are empty here. Its start hook then stops
 * the loading screen and loads the city scene with ads requested.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

using UnityEngine;

public class StartSceneController : TORVOROGameSceneController
{
	private static StartSceneController instance = null;


	protected override void onAwake()
	{		
	}

	protected override void enableAllUIForCreate()
	{
	}

	public override void hideAllUI()
	{
	}

	protected override void start()
    {
        GC.get().stopLoadingScreen();

        // The request is stored before the scene load is started.
        GC.get().needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
        GC.get().onLoadScene(RSceneIds.CITY, true);
    }

	protected override void pause()
	{
	}

	protected override void restart()
	{
	}

	protected override void resume()
	{
	}

	protected override void end()
	{
	}

	void Awake()
	{
        CtrlID = System.Guid.NewGuid().ToString();
        instance = this;
		
		TORVOROBaseAbstract.d("====== Creating " + this.GetType().Name + " instance =====");        
		
		enableAllUIForCreate();
		hideAllUI();
		
		onAwake();
		
	}

	/* STATIC METHODS */
	public static StartSceneController get()
	{
		// Holds null until an instance's Awake has run; the last instance to wake replaces any
		// earlier one.
		return instance;
	}
}
