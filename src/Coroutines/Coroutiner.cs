/*
 * Lets code start coroutines without its own MonoBehaviour. On first use it creates one persistent
 * "Coroutiner" GameObject, parented under MonoSingletonRoot when that exists, and runs every
 * coroutine on that object's CoroutinerInstance; StopAndDestroy tears the host down.
 */
using System.Collections;
using UnityEngine;

namespace Coroutines {
    public class Coroutiner {

        private static GameObject _coroutinerGameObject = null;
        private static CoroutinerInstance _instance;

        public static Coroutine Start(IEnumerator _coroutine) {
            // Unity's null check also treats a destroyed object as null, so a host destroyed
            // elsewhere is rebuilt here.
            if (_coroutinerGameObject == null) {
                _coroutinerGameObject = new GameObject("Coroutiner");
                GameObject monosingle = GameObject.Find("MonoSingletonRoot");
                if (monosingle != null)
                {
                    _coroutinerGameObject.transform.parent = monosingle.transform;
                }
                Object.DontDestroyOnLoad(_coroutinerGameObject);
                _instance = _coroutinerGameObject.AddComponent(typeof (CoroutinerInstance)) as CoroutinerInstance;
            }
            // The coroutine runs on the shared host, so it stops when StopAndDestroy
            // destroys that object, and a later Start makes a new one.
            return _instance.StartCoroutine(_coroutine);
        }

        public static void StartEX(IEnumerator _coroutine)
        {
            Start(_coroutine);
        }

        public static void StopEX(IEnumerator _coroutine)
        {
            // Calls the base StopCoroutine and needs an earlier Start, because before one
            // _instance is null and this throws.
            _instance.StopCoroutine(_coroutine);
        }

        public static void StopAndDestroy()
        {
            if (_coroutinerGameObject != null)
            {
                Object.Destroy(_coroutinerGameObject);
                _coroutinerGameObject = null;
            }
        }
    }
}
