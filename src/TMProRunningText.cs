/*
 * Types out a TextMeshPro text one character at a time over totalDuration seconds of real time,
 * optionally repeating after a pause. Enabling hides the text and may auto-run it; Run restarts
 * any reveal in progress, and disabling stops it.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

public class TMProRunningText : MonoBehaviour
{
    public TextMeshProUGUI textMesh;
    public float totalDuration = 1;
    public float delayForLoop = 1;
    public bool isLooping = false;
    public bool isAutoRun = true;

    Coroutine coroutine;

    void OnEnable()
    {
        textMesh.maxVisibleCharacters = 0;
        if(isAutoRun)
            Run();
    }

    void OnDisable()
    {
        if(coroutine != null)
            StopCoroutine(coroutine);
    }

    public void Run(Action callback = null)
    {
        if(coroutine != null)
            StopCoroutine(coroutine);

        coroutine = StartCoroutine(_Run(callback));
    }

    IEnumerator _Run(Action callback)
    {
        int totalVisible = textMesh.text.Length;
        var ctr = 0;
        // Example: 20 characters over 1 second tick every 0.05 s.
        float tickDelay = totalDuration/totalVisible;

        while (true)
        {
            // Wraps after the full length; e.g. 3 characters show 0, 1, 2, 3 and then 0 again.
            int visibleCount = ctr % (totalVisible + 1);
            textMesh.maxVisibleCharacters = visibleCount;

            if (visibleCount >= totalVisible)
            {
                if(!isLooping)
                    break;

                yield return new WaitForSecondsRealtime(delayForLoop);
            }

            ctr++;
            yield return new WaitForSecondsRealtime(tickDelay);
        }

        // Reached only after a full reveal with isLooping off; a looping run never calls back.
        callback?.Invoke();
    }
}
