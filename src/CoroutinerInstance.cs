/*
 * Hosts coroutines for Coroutiner and wraps each one, so Unity runs it as a nested coroutine
 * inside an outer one.
 */
using UnityEngine;
using System.Collections;
using Coroutines;

public class CoroutinerInstance : MonoBehaviour
{

    /// <summary>
    /// This hides rather than overrides the base method, so only calls through a CoroutinerInstance
    /// reference get the wrapper; the returned handle is the outer coroutine's.
    /// </summary>
    public new Coroutine StartCoroutine(IEnumerator _coroutine)
    {
        return base.StartCoroutine(CoroutineWrapper(_coroutine));
    }

    public void StartEX(IEnumerator _coroutine)
    {
        StartCoroutine(_coroutine);
    }

    public IEnumerator CoroutineWrapper(IEnumerator c)
    {
        yield return base.StartCoroutine(c);
    }

    void OnDisable()
    {

    }

    void OnDestroy()
    {

    }

    public void StopEX(IEnumerator _coroutine)
    {
        base.StopCoroutine(_coroutine);
    }
}
