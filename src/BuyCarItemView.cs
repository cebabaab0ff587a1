/*
 * Shows one car in a scrolling list: SetData stores the record and redraws a lock overlay while
 * the car is locked, its purchase icon, and a gift marker when its unlock type allows a gift
 * unlock. A tap scrolls the parent scroller, and when the 0.2 s tween ends, JumpOver passes the
 * cell's number to the Garage.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using bravonia;

public class BuyCarItemView: EnhancedScrollerCellView
{
    GDECarData _data = null;
    public Image view;
    public GameObject lockObj;
    public GameObject giftImage;
  
    public Garage garage;
    public int number;

    private int _number;

    /// <summary>
    /// set this cell data
    /// </summary>
    /// <param name="data"></param>
    public void SetData(GDECarData data)
    {
        _data = data;

        RefreshCellView();
    }

    public override void RefreshCellView()
    {
       
        SetLock(!_data.isunlock);
        view.sprite = UnlockTypePanel.GetIcon(_data.unLockItem.firstPurchaseIcon);
        if(UnlockTypePanel.GiftUnlockAvailable(_data.unLockItem.unlockType))
        {
            giftImage.SetActive(true);
        }
        else
        {
            giftImage.SetActive(false);
        }
 
    }

    public void SetLock(bool isLock = true)
    {
        lockObj.SetActive(isLock);
    }

    public void OnClick()
    {
        MasterAudio.PlaySound("motostart");
        //move to that position
        int moveNumber = dataIndex - parentEnhancedScroller.centerNumber;

        if(moveNumber < 0)
        {
            moveNumber = dataIndex - parentEnhancedScroller.centerNumber + parentEnhancedScroller.NumberOfCells;
        }
        // Taken at click time so that JumpOver reports the number the cell had when it was tapped.
        _number = number;
        parentEnhancedScroller.JumpToDataIndex(moveNumber, 0, 0, true, EnhancedScroller.TweenType.linear, 0.2f, JumpOver );
    }

    public void JumpOver()
    {
        garage.BuyCarDragEnd(_number);
    }
}
