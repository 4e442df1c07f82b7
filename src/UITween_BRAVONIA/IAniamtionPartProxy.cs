/*
 * Contract for an animated part that reports whether it is open, changes its status, and sets or
 * reads its animation duration.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UITween_BRAVONIA
{
    /// <summary>
    /// 活动对象解析器生承对象Proxy接口
    /// </summary>
    public  interface IAniamtionPartProxy
    {
        //对象是否已打开
        bool IsObjectOpened();

        void ChangeStatus();

        void SetAniamtioDuration(float duration);

        float GetAnimationDuration();
    }

}
