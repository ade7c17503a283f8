/*
 * Drives a circular countdown mask on a player head. StartCountdown backdates a start time so the
 * fill resumes partway through. Update then recomputes the fill each frame from real time and
 * passes it to the material through UpdateMask. The object hides itself once the total time has
 * passed. A timeout sound plays once when three seconds or less remain, and StopCountdown halts
 * the loop and hides the object.
 */
using UnityEngine;

namespace IxlaRio
{
    public class Point3DPlayerHeadMask : MonoBehaviour
    {
		[SerializeField]
		private Material m_HeadMaskMaterial;
        private float _curFillAmount = 1;
		private float mStartChangeTime;
		private float mTotalTime;
		private bool mIsStartFillAmount;
		private bool mIsPlayrLastThreeSound;
		private Coroutine mNoticCor;

        public void StartCountdown(int remainingMs, int totalMs)
        {
            // Backdates the start so the elapsed time already includes totalMs - remainingMs; e.g.
            // 10000 total with 4000 remaining puts the start 6 seconds ago.
            mStartChangeTime = Time.realtimeSinceStartup - (float)(totalMs - remainingMs) / 1000f;
            mTotalTime = (float)totalMs / 1000f;
            this.gameObject.SetActive(true);
			gameObject.SetActive(true);
			// Matches the elapsed fraction Update computes; the example above gives 1 - 0.4 = 0.6.
			this._curFillAmount = 1 - (float)remainingMs / (float)totalMs * 1;
			UpdateMask();
            mIsStartFillAmount = true;
            mIsPlayrLastThreeSound = false;
        }

        void Update()
        {
            if (mIsStartFillAmount)
            {
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    this.gameObject.SetActive(false);
					gameObject.SetActive(false);
                }
                else
                {
					// Fill rises from 0 toward 1 using real time, so Time.timeScale does not
					// affect it.
					_curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
					UpdateMask();
                    if (!mIsPlayrLastThreeSound && (this.mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime)) <= 3f)
                    {
						SoundManager.GetInstance()
							.PlaySound(LocManager.GetInstance().getSoundName(SoundManager.PointSoundRes.DOMINO_TIME_OUT));
                        mIsPlayrLastThreeSound = true;
                    }
                }
            }
        }

        public void StopCountdown()
        {
            mIsStartFillAmount = false;
            // Marking the sound as played keeps it from firing after a stop.
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1;
        }
        void OnDestroy()
        {
        }

        #region Mask color

        private static Color redColor = new Color(229f/255, 77f/255, 77f/255, 1);
        private static Color yellowColor = new Color(234f/255, 222f/255, 62f/255, 1);
        private static Color blueColor = new Color(97f/255, 236f/255, 110f/255, 1);

        public void UpdateMask()
		{
			if (m_HeadMaskMaterial == null)
			{
				return;
			}
			// Fill becomes the sweep angle, so 0.5 gives 180 degrees.
			m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360);

		    if (_curFillAmount >= 0.75f)
		    {
		        m_HeadMaskMaterial.color = redColor;
		    }
		    else if (_curFillAmount >= 0.5f)
		    {
		        m_HeadMaskMaterial.color = yellowColor;
		        // Yellow holds until 0.625, then blends toward red at 0.75; e.g. 0.6875 gives a
		        // blend factor of 0.5.
		        m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0 : (_curFillAmount - 0.625f)*8);
		    }
		    else
		    {
		        m_HeadMaskMaterial.color = blueColor;
		        // Same pattern: blue until 0.25, then blending to reach yellow at 0.5.
		        m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0 : (_curFillAmount - 0.25f)*4);
		    }
		}

		void Start()
		{
        }

        #endregion
	}

}
