/*
 * Slides a panel between local position (0,60,0) and the origin. Show(true) starts a slide down.
 * Show(false) waits delayBeforeHide seconds in a coroutine and then slides the panel up. Update
 * moves the panel at speed units per second until it arrives.
 */
using UnityEngine;
using System.Collections;

public class TranslatingPanel : MonoBehaviour {

    public bool movingImmediatly;
    public float delayBeforeHide;

    Transform myTrans;
    bool isMoving;
    float startTime;
    public float speed = 100;
    Vector3 start = new Vector3(0, 60,0);
    Vector3 end =  Vector3.zero;
    float journeyLength;
  
	void OnEnable ()
    {
        // Show reads myTrans, so it works only after the object has been enabled at least once.
        myTrans = transform;
        if (movingImmediatly)
            Show(true);
	}
	
	// Update is called once per frame
	void Update () {

        if (isMoving)
        {
            // The 60-unit path at the default speed of 100 takes 0.6 seconds. Lerp clamps the
            // fraction at 1, so the position lands exactly on end and the move stops.
            float distCovered = (Time.time - startTime) * speed;
            float fracJourney = distCovered / journeyLength;

            myTrans.localPosition = Vector3.Lerp(start, end, fracJourney);
            if (myTrans.localPosition == end)
                isMoving = false;
           
        }
	}

    public void Show(bool show)
    {
        if (show)
        {
            start = myTrans.localPosition;
            startTime = Time.time;
            start = new Vector3(0, 60,0);
            end =  Vector3.zero;
            journeyLength = Vector3.Distance(start, end);
            isMoving = true;
        }

        else
        {
            StartCoroutine("HideAfterDelay");
        }
    }

    IEnumerator HideAfterDelay()
    {
        yield return new WaitForSeconds(delayBeforeHide);
        start = myTrans.localPosition;
        startTime = Time.time;
        end = new Vector3(0, 60,0);
        start =  Vector3.zero;
        journeyLength = Vector3.Distance(start, end);
        isMoving = true;
    }
}
