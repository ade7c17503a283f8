/*
 * Shows a jackpot win by counting the displayed amount up from zero to the won sum, zero-padded to
 * the sum's digit count. showLottery sets the count window, starts the ribbon particles and a
 * coroutine that closes the top page after delayTime. Update then redraws the text every frame. A
 * tap on the close mask jumps the count to its end and hides the animator object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;


namespace IxlaRio
{
    public class UIPointWinJackpotPage : MonoBehaviour {

        [SerializeField]
        private Text mContentText;

        [SerializeField]
        private GameObject mAnimatorGameObject;

        [SerializeField]
        private Button mCloseMask;

        [SerializeField]
        private ParticleSystem mPiaodaiPS;

        private float mShowNumberEndTime;
        private float mShowNumberStartTime;
        private int mShowMoney;
        private int mCloseTouchTime;


        void Start(){
            mCloseMask.onClick.AddListener (CloseSelf);
        }

        void Update(){
            showChange ();
        }

        public void showLottery(int money, float delayTime){
            // Counting ends two seconds before the page closes: delayTime 5 at time 100 counts
            // from 100 to 103 and closes at 105.
            mShowNumberEndTime = delayTime - 2f + Time.realtimeSinceStartup;
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = money;
            showChange ();

            if (mPiaodaiPS != null) {
                mPiaodaiPS.Play ();
            }
            StartCoroutine (close (delayTime));
        }


        void OnEnable () {
        }

        private void CloseSelf(){
            // Taps are honoured only while counting or within 0.2 seconds after; mCloseTouchTime
            // is never changed here, so it stays 0.
            if (mCloseTouchTime == 0 && Time.realtimeSinceStartup < mShowNumberEndTime + 0.2f) {
                // An end time a second in the past makes showChange print the full amount, and
                // later taps fail the 0.2 second window.
                mShowNumberEndTime = Time.realtimeSinceStartup - 1f;
                showChange ();
                mAnimatorGameObject.SetActive (false);
            }
        }

        void OnDisable () {
        }

        void showChange(){
            // Lerp clamps the fraction to 0..1, so 1500 halfway through shows 750, padded to
            // "0750".
            int showMoneyTemp = (int)Mathf.Lerp (0, mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
            if (Time.realtimeSinceStartup >= mShowNumberEndTime) {
                showMoneyTemp = mShowMoney;
            }

            int lengthTemp = mShowMoney.ToString ().Length;
            mContentText.text = showMoneyTemp.ToString ().PadLeft(lengthTemp, '0');


        }

        IEnumerator close (float delayTime) {
            // WaitForSeconds runs on scaled game time, while the count uses real time.
            yield return new WaitForSeconds (delayTime);
            PageManager.ClosePage (PageManager.GetTopPageName ());
        }

        void OnDestroy(){
                mContentText = null;
                mAnimatorGameObject = null;
                mPiaodaiPS = null;
        }
    }
}
