/*
 * On start it logs and, when CitySC.get() returns an object, calls that object's startGame after a
 * delay of 5 through onPostStart.
 */
using System;
using Random = UnityEngine.Random;
using UnityEngine;

public class StartGameScript : MonoBehaviour
{
    private void Start()
    {
        TORVOROBaseAbstract.i("StartGameScript");

        if (CitySC.get() == null)
            return;

        this.onPostStart(5, () =>
        {
            CitySC.get().startGame();
        });
    }
}
