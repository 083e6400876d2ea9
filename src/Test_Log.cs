/*
 * Test behaviour that, from Start, logs four levels through a logger named "TestLogger" once a
 * second without end, tagging each message with a rising counter.
 */
using GALMEZA.Log;
using System.Collections;
using UnityEngine;

public class Test_Log : MonoBehaviour
{
    private int _count = 0;
    GALMEZA.Log.Logger _logger = LoggerFactory.GetLogger("TestLogger", LogLevel.Unassigned);
    // Use this for initialization
    void Start()
    {
        StartCoroutine(TestLogWithDefaultProfile());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator TestLogWithDefaultProfile()
    {
        _logger.Trace("Trace:" + _count);
        _logger.Debug("Debug:" + _count);
        _logger.Warn("Warning:" + _count);
        _logger.Error("Error:" + _count);
        yield return new WaitForSeconds(1);
        _count++;
        // Each pass starts a fresh coroutine instead of looping, so the current one ends here;
        // _count reads 0, 1, 2 on successive seconds.
        StartCoroutine(TestLogWithDefaultProfile());
    }
}
