/*
 * Numeric keypad panel that builds a positive bet amount one digit at a time and reports it
 * through callbacks. Init must run once to wire the close, OK, delete and digit buttons, and
 * OpenPage resets the amount to zero before each use. Digit presses append to mNowNum, delete
 * drops its last digit, and SetNumShow rewrites the label after each change. OK hides the panel
 * and passes the amount to onInputOk only when it is above zero, while close hides it and passes 0
 * to onInputClose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Game7
{
    public class UIGame7TableInputChips : MonoBehaviour
    {
        public delegate void InputOk_Delegate( long num );
        public InputOk_Delegate onInputOk;
        public InputOk_Delegate onInputClose;
        // 放置玩家数字的UI区域
        [SerializeField]
        private Button mCloseBtn;
        [SerializeField]
        private Button mOkBtn;
        [SerializeField]
        private Button mDeleteBtn;
        [SerializeField]
        private Button[] mNumberButton;
        [SerializeField]
        private Text mNumText;

        /// <summary>
        /// Amount being typed; zero means nothing has been entered yet and shows as an empty label.
        /// </summary>
        private long mNowNum;

        private void HandOKEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));

            // A zero amount is rejected with a two-second tip, and the panel stays open so the
            // player can keep typing.
            if ( mNowNum > 0 )
            {
                gameObject.SetActive( false );

                if ( onInputOk != null )
                    onInputOk( mNowNum );
            }
            else
            {
                UIGame7Root.Instance.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(KEY.KEY_GAME7_INPUT_ERROR), 2.0f);
            }
        }

        private void HandNumberEvent( GameObject _go, PointerEventData _eventData )
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));
            // The limit checks the shown text, not the number; if ToMoneyString adds
            // separators, fewer than 18 digits fit.
            if (mNumText.text.Length < 18)//限制可下注數字的長度
            {
                // Each digit button's GameObject name must be a plain digit string, since
                // int.Parse throws on anything else.
                int num = int.Parse(_go.name);
                // Shifts the existing digits left, so 12 followed by button "3" gives 120 + 3 =
                // 123; pressing 0 while empty keeps the amount at zero.
                mNowNum = (mNowNum * 10) + num;
                SetNumShow();
            }
           
        }

        private void OnDestroy()
        {
            mCloseBtn.onClick.RemoveAllListeners();
            mOkBtn.onClick.RemoveAllListeners();
            mDeleteBtn.onClick.RemoveAllListeners();

            for( int i = 0; i < mNumberButton.Length; ++i)
                EventTriggerListener.GetListener( mNumberButton[i].gameObject ).onClick = null;


            onInputOk = null;
            onInputClose = null;

            mCloseBtn = null;
            mOkBtn = null;
            mDeleteBtn = null;
            mNumberButton = null;
            mNumText = null;
        }

        // Update is called once per frame
        void Update()
        {

        }

        #region unity mono 程式碼

        void Start()
        {

        }

        #endregion

        #region instance func


        void SetNumShow()
        {
            // Blank rather than "0" so an empty entry looks empty.
            if (mNowNum == 0)
            {
                mNumText.text = string.Empty;
            }
            else
            {
                mNumText.text = UtilityMethodCollection.ToMoneyString((double)mNowNum);
            }   
        }

        public void Init()
        {
            for( int i = 0; i < mNumberButton.Length; ++i)
                EventTriggerListener.GetListener( mNumberButton[i].gameObject ).onClick += HandNumberEvent;
            
            mCloseBtn.onClick.AddListener(HandCloseEvent);
            mOkBtn.onClick.AddListener(HandOKEvent);
            mDeleteBtn.onClick.AddListener(HandDeleteEvent);
            mNumText.text = string.Empty;
        }

        void HandDeleteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));

            // Integer division drops the last digit, so 123 becomes 12, and 0 stays 0.
            mNowNum = mNowNum / 10;
            SetNumShow();
        }

        void HandCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().getSoundName(SoundManager.Game7Sounds.ROULETTE_CLICK2));

            this.gameObject.SetActive(false);
            if (onInputClose != null)
                onInputClose(0);//for close event
        }
        public void OpenPage()
        {
            // Clears any amount left over from a previous opening.
            mNowNum = 0;
            SetNumShow();
        }
        #endregion
    }
}
