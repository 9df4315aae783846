/*
 * Makes four projector objects flicker by switching pairs: A and B on with C and D off, then the
 * reverse. Start launches the coroutine, and it loops for as long as the component runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class PiscaProjector : MonoBehaviour
{
    public GameObject projectorA;
    public GameObject projectorB;
    public GameObject projectorC;
    public GameObject projectorD;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Piscar());
    }

    IEnumerator Piscar()
    {
        while (true)
        {
            projectorA.SetActive(true);
            projectorB.SetActive(true);
            projectorC.SetActive(false);
            projectorD.SetActive(false);
            // Two end-of-frame waits keep each pair visible for two rendered frames, so the
            // flicker speed follows the frame rate rather than clock time.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            projectorA.SetActive(false);
            projectorB.SetActive(false);
            projectorC.SetActive(true);
            projectorD.SetActive(true);
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
        }
    }
}
