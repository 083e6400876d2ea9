/*
 * Moves the object onto distinationPos once it is within 2 units of it. The move is made at end of
 * frame, not at the time of the check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotList : MonoBehaviour
{
    public Vector3 distinationPos { get; set; }

    public void CheckDestination()
    {
        if (transform.localPosition.DistanceTo(distinationPos) <= 2f)
            StartCoroutine(_MoveToDestination());
    }

    IEnumerator _MoveToDestination()
    {
        yield return new WaitForEndOfFrame();
        transform.localPosition = distinationPos;
    }
}
