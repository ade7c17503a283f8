/*
 * Drives a coroutine step by step for Unity and reports how it ended through one callback carrying
 * a CoroutineResult. The result is empty on normal completion, is the yielded result if the
 * routine yields one, and holds the exception message if a step throws.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineWrapper<resultType>
{

    public class CoroutineResult
    {
        public resultType result;
        public string strErrMsg;
    }

    public delegate void CoroutineFinProc(CoroutineResult result);

    static public IEnumerator wrapperCoroutine(IEnumerator co, CoroutineFinProc finishDelegate)
    {

        object yieldObj = null;
        while (true)
        {
            yieldObj = null;
            // MoveNext sits inside try/catch while the yield stays outside, because C# forbids
            // yield return in a try block that has a catch; yieldObj carries the value across.
            try
            {
                if (!co.MoveNext())
                {
                    if (finishDelegate != null)
                    {
                        CoroutineResult emptyResult = new CoroutineResult();
                        finishDelegate(emptyResult);
                    }
                    break;
                }
                yieldObj = co.Current;
                if (yieldObj != null)
                {
                    // The type check is exact: a yielded CoroutineResult ends the run without
                    // resuming the inner routine, while a subclass would be passed on to Unity.
                    if (yieldObj.GetType() == typeof(CoroutineResult))
                    {
                        CoroutineResult result = (CoroutineResult)yieldObj;
                        if (finishDelegate != null)
                        {
                            finishDelegate(result);
                        }
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Logged in any case; with no finishDelegate nothing else reports it.
                Debug.LogError("Coroutine Exceprion:" + ex);
                if (finishDelegate != null)
                {
                    CoroutineResult result = new CoroutineResult();
                    result.strErrMsg = ex.Message;
                    finishDelegate(result);
                }
                break;
            }
            yield return yieldObj;
        }
    }
}
