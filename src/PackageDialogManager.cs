/*
 * Purchase dialog for one in-app package. Buying hands the package index and a reward callback to
 * IapManager, then closes the dialog. Closing plays the tween in reverse and hides the dialog 0.2
 * seconds later.
 */
using UnityEngine;

public class PackageDialogManager : MonoBehaviour
{
    public int indexOfIap;
    public UILabel packageName;
    public UILabel packageTag;
    public UILabel inappPrice;

    public UISprite icon;
    public DialogManager dialogManager;

    public TweenReseter tweenReseter;

    public EventDelegate onReward;


    /// <summary>
    /// 재화 구매
    /// </summary>
    public virtual void buyMagic()
    {
        IapManager.Instance.buy(indexOfIap, onReward);

        // Closes right after the request, without waiting for the purchase to finish.
        cancel();
    }

    // 버튼 스프라이트 크기 변경
    public void setIconSpriteSize(int width, int height)
    {
        icon.width = width;
        icon.height = height;
    }

    #region 인터페이스 호출 함수 - 등록용 함수

    public void cancel()
    {
        tweenReseter.playReverse();
        // hide is called by name, so it must keep this name.
        Invoke("hide", 0.2f);
    }

    public void show()
    {
        dialogManager.show();
    }

    public void hide()
    {
        dialogManager.hide();
    }
    #endregion
}
