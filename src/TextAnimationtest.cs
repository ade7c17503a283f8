/*
 * Rolls one digit from 0 to 9 toward a target digit. PlayNumberAni starts NumberAniRoutine, which
 * calls SwitchText every mJumpDelay seconds. SwitchText puts the current digit in mCurText and the
 * next one in mTargetText, set textHeigh above or below, and JumpAni slides both so the next digit
 * takes the centre. curNum then steps with wrap-around, and the roll ends once it equals
 * targetNum, so targetNum must be 0 to 9 or the coroutine runs until it is stopped.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字变化效果
/// </summary>
public class TextAnimationtest : MonoBehaviour
{


    //参照物
    [SerializeField]
    private List<Text> mCenterText;
    [SerializeField]
    private List<Text> mOtherText;
    //当前值
    [SerializeField]
    private Text mCurText;
    //目标值
    [SerializeField]
    private Text mTargetText;

    private int curNum;
    private int targetNum;
    public void SetTargetNum(int num)
    {
        targetNum = num;
    }
    /// <summary>
	/// 切换效果
	/// </summary>
	private void SwitchText(int num, bool isAdd)
    {
        //切换中间显示的数值
        mCurText.text = num.ToString();
        // Wraps at the ends: 9 going up shows 0 next, and 0 going down shows 9.
        if (isAdd)
        {
            //叠加数值
            if (num + 1 > 9)
            {
                num = 0;
            }
            else
            {
                num += 1;
            }
        }
        else
        {
            if (num - 1 < 0)
            {
                num = 9;
            }
            else
            {
                num -= 1;
            }
        }
        //切换正在显示数据文本
        mTargetText.text = num.ToString();

        //上下位置复位
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 0);
        //上下位置设置  加/减
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isAdd ? 1 : -1) * textHeigh);

        //跳动动画
        JumpAni(mCurText, (isAdd ? -1 : 1) * textHeigh, mJumpDelay);
        JumpAni(mTargetText, 0, mJumpDelay);
    }
    //单行跳动动画
    private Tween JumpAni(Text target, float toY, float toTime)
    {
        var tweener = DG.Tweening.DOTween.To(() =>
        {
            return target.rectTransform.anchoredPosition;
        }, (x) =>
        {
            target.rectTransform.anchoredPosition = x;
        }, new Vector2(target.rectTransform.anchoredPosition.x, toY), toTime).SetEase(Ease.Linear);
        // Kept so the coroutine can complete the tween before the next step.
        mJumpTweenerLst.Add(tweener);
        return tweener;
    }


    Coroutine coroutine;
    private List<Tweener> mJumpTweenerLst = new List<Tweener>();
    private float mJumpDelay = 0.1f;
    private int textHeigh = 40;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnAniStart()
    {

    }

    void OnAniEnd()
    {

    }

    private IEnumerator NumberAniRoutine(bool isAdd)
    {
        while (true)
        {
            // Leftover tweens are completed first, so both texts sit at their end positions before
            // SwitchText resets them.
            while (mJumpTweenerLst.Count>0)
            {
                mJumpTweenerLst[0].Complete();
                mJumpTweenerLst.RemoveAt(0);
            } 
            SwitchText(curNum,isAdd);
            //自增自减
            if (isAdd)
            {
                curNum++;
            }
            else
            {
                curNum--;
            }
            //越界限制
            if (curNum < 0)
            {
                curNum = 9;
            }
            else if (curNum > 9)
            {
                curNum = 0;
            }
            yield return new WaitForSeconds(mJumpDelay);
            // Checked after the step, so start 7, target 9, going up rolls 7→8, then 8→9, and
            // stops. A start equal to the target rolls a full ten steps.
            if (curNum == targetNum)
            {
                yield break;
            }
        }
    }

    public void PlayNumberAni(int startNum, int targetNum, bool isAdd, bool isCoin = true)
    {
        // With isCoin false, curNum is kept, so the roll goes on from the digit where the last one
        // stopped.
        if (isCoin)
        {
            curNum = startNum;
        }
        this.targetNum = targetNum;
        // A roll still running is stopped, so only the new one steps the texts.
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        coroutine = StartCoroutine(NumberAniRoutine(isAdd));
    }

}
